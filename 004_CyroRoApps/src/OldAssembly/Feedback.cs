/*
 * Dialog that collects a title, an optional email and a message, then on Send checks the title and
 * message, copies the trimmed text into a FeedbackRecord and posts it as JSON to a service address
 * under a wait cursor. The dialog closes with OK only when that send succeeds; otherwise it stays
 * open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Belsavo.Help;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Soldetix.Builder.Framework.DvExpress;
using Soldetix.Builder.Framework.Forms;
using Soldetix.Builder.ServicesUI;
using Soldetix.Builder.ServicesUI.WinTools;

namespace CyroRo.Apps.OldAssembly
{
	public class Feedback : DialogBoxEx
	{
		/// <summary>
		/// Base endpoint, resolved through InternetCenter.ServiceAddress before each post.
		/// </summary>
		private const string FeedbackEndpoint = "https://feedback.example/";

		private System.ComponentModel.IContainer components;
		private GroupBox groupBox1;
		private TextEdit tbEmail;
		private LabelControl labelControl3;
		private TextEdit tbTitle;
		private LabelControl labelControl1;
		private MemoEdit tbMessage;
		private LabelControl labelControl4;
		private ErrorProvider feedbackErrorProvider;
		private LabelControl labelControl2;

		public Feedback()
		{
			InitializeComponent();
		}

		void QueryData(FeedbackRecord feedback)
		{
			// Trimming means a whitespace-only title or message arrives empty, which
			// SendFeedbackCore rejects.
			feedback.Title = tbTitle.Text.Trim();
			feedback.Email = tbEmail.Text.Trim();
			feedback.Body = tbMessage.Text.Trim();
		}

		void btnOk_Click(object sender, EventArgs e)
		{
			// The non-short-circuit | runs both checks on every click, even when the title check
			// already failed.
			if (!UiValidator.FeedbackTitle(feedbackErrorProvider, tbTitle) | !UiValidator.FeedbackMessage(feedbackErrorProvider, tbMessage))
				return;

			var feedback = new FeedbackRecord();
			QueryData(feedback);

			using (Soldetix.Auriga.App.WinForms.WinTools.WaitCursor.MakeInstance(this))
			{
				// A false result keeps the dialog open so the user can retry; leaving the using
				// block restores the cursor on both paths.
				if (!OpExecutor.ExecuteAny(() => SendFeedbackCore(feedback), TextResx.FeedbackError))
					return;
			}
			// btnOk's own DialogResult is None, so only this line closes the form with OK.
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

		static void SendFeedbackCore(FeedbackRecord feedback)
		{
			if (string.IsNullOrEmpty(feedback.Title))
				throw new Exception("Feedback; no title.");
			if (string.IsNullOrEmpty(feedback.Body))
				throw new Exception("Feedback; no feedback body.");
			// The checksum is computed after the fields are filled and before posting.
			feedback.CalcChecksum();
			var exch = new WebServiceProxy();
			exch.PostJson(InternetCenter.ServiceAddress(FeedbackEndpoint), feedback);
			DialogBoxUI.TextInfo(TextResx.FeedbackOk);
		}

		protected override BelsavoHelpId HelpContextId()
		{
			return BelsavoHelpId.Feedback;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			groupBox1 = new GroupBox();
			tbMessage = new MemoEdit();
			tbEmail = new TextEdit();
			labelControl3 = new LabelControl();
			tbTitle = new TextEdit();
			labelControl1 = new LabelControl();
			labelControl4 = new LabelControl();
			feedbackErrorProvider = new ErrorProvider(components);
			labelControl2 = new LabelControl();
			groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)tbMessage.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)tbEmail.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)tbTitle.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)feedbackErrorProvider).BeginInit();
			SuspendLayout();
			// 
			// btnOk
			// 
			btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
			btnOk.Location = new Point(185, 12);
			btnOk.Text = "Send";
			btnOk.Click += new EventHandler(btnOk_Click);
			// 
			// btnCancel
			// 
			btnCancel.Location = new Point(270, 12);
			// 
			// groupBox1
			// 
			groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			groupBox1.Controls.Add(labelControl2);
			groupBox1.Controls.Add(tbMessage);
			groupBox1.Controls.Add(tbEmail);
			groupBox1.Controls.Add(labelControl3);
			groupBox1.Controls.Add(tbTitle);
			groupBox1.Controls.Add(labelControl1);
			groupBox1.Location = new Point(12, 90);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(506, 298);
			groupBox1.TabIndex = 1002;
			groupBox1.TabStop = false;
			groupBox1.Text = "Feedback info";
			// 
			// tbMessage
			// 
			tbMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tbMessage.Location = new Point(6, 109);
			tbMessage.Name = "tbMessage";
			tbMessage.Size = new Size(474, 183);
			tbMessage.TabIndex = 12;
			// 
			// tbEmail
			// 
			tbEmail.Location = new Point(61, 57);
			tbEmail.Name = "tbEmail";
			tbEmail.Size = new Size(419, 20);
			tbEmail.TabIndex = 11;
			// 
			// labelControl3
			// 
			labelControl3.ImeMode = ImeMode.NoControl;
			labelControl3.Location = new Point(20, 59);
			labelControl3.Name = "labelControl3";
			labelControl3.Size = new Size(28, 13);
			labelControl3.TabIndex = 10;
			labelControl3.Text = "Email:";
			// 
			// tbTitle
			// 
			tbTitle.Location = new Point(61, 31);
			tbTitle.Name = "tbTitle";
			tbTitle.Size = new Size(419, 20);
			tbTitle.TabIndex = 7;
			// 
			// labelControl1
			// 
			labelControl1.ImeMode = ImeMode.NoControl;
			labelControl1.Location = new Point(20, 33);
			labelControl1.Name = "labelControl1";
			labelControl1.Size = new Size(24, 13);
			labelControl1.TabIndex = 6;
			labelControl1.Text = "Title:";
			// 
			// labelControl4
			// 
			labelControl4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			labelControl4.Appearance.BackColor = Color.Transparent;
			labelControl4.Appearance.BorderColor = Color.FromArgb(224, 224, 224);
			labelControl4.Appearance.Font = new Font("Tahoma", 8F, FontStyle.Bold);
			labelControl4.Appearance.ForeColor = Color.DimGray;
			labelControl4.AutoSizeMode = LabelAutoSizeMode.None;
			labelControl4.BorderStyle = BorderStyles.Simple;
			labelControl4.ImeMode = ImeMode.NoControl;
			labelControl4.Location = new Point(12, 12);
			labelControl4.Name = "labelControl4";
			labelControl4.Padding = new Padding(10);
			labelControl4.Size = new Size(506, 72);
			labelControl4.TabIndex = 13;
			labelControl4.Text = "You can use this feedback from to directly send a message to ObvaVia team.\r\n\r\nIt can be an opinion, suggestion, idea, error report or any other thought\r\nyou want to share with us.";
			// 
			// feedbackErrorProvider
			// 
			feedbackErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			feedbackErrorProvider.ContainerControl = this;
			// 
			// labelControl2
			// 
			labelControl2.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Italic);
			labelControl2.ImeMode = ImeMode.NoControl;
			labelControl2.Location = new Point(61, 80);
			labelControl2.Name = "labelControl2";
			labelControl2.Size = new Size(316, 13);
			labelControl2.TabIndex = 13;
			labelControl2.Text = "(email is optional - do not fill in if you do not wish to be contacted)";
			// 
			// Feedback
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(530, 442);
			Controls.Add(labelControl4);
			Controls.Add(groupBox1);
			Name = "Feedback";
			Text = "Feedback form";
			Controls.SetChildIndex(groupBox1, 0);
			Controls.SetChildIndex(labelControl4, 0);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)tbMessage.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)tbEmail.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)tbTitle.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)feedbackErrorProvider).EndInit();
			ResumeLayout(false);
		}
	}
}
