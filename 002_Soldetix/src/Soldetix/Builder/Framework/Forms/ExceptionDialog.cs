/*
 * Shows an exception report dialog with a message body, a collapsible tab area holding the
 * exception chain and stack trace, and a button that copies a plain-text report to the clipboard.
 * Notify builds the dialog, fills it through SetNotification, hands it to
 * DialogBoxUI.CenteredDialog and disposes it afterwards. The form starts expanded, and
 * ExpandDetails keeps isExpanded, the form height and the toggle caption in step.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Media;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Builder.ServicesUI.WinTools;

using CyroRo.Apps.Properties;

namespace Soldetix.Builder.Framework.Forms
{
	internal class ExceptionDialog : DialogBox
	{
		private bool isExpanded;
		
		/// <summary>
		/// This is the height added or removed on each toggle: the tab area height plus a 10 pixel
		/// margin, measured once while the designer layout is still expanded.
		/// </summary>
		private readonly int heightChange;
		private IContainer components;
		private GroupBox errorGroupBox;
		private SimpleButton btnClose;
		private SimpleButton btnShowHideDetails;
		private PictureBox errorIcon;
		private TabControl tabControl;
		private TabPage tabException;
		private TabPage tabStack;
		private DevExpress.XtraEditors.LabelControl lblBody;
		private Controls.ErrorExceptionStack exceptionStack;
		private Controls.ErrorStackTrace stackTrace;
		private Components.TextTranslator txtShowDetails;
		private Components.TextTranslator txtHideDetails;
		private DevExpress.XtraEditors.SimpleButton btnCopyToClipboard;
		
		internal ExceptionDialog()
		{
			this.InitializeComponent();
			
			this.heightChange = this.tabControl.Height + 10;
			// Matches the designer layout, in which the tab area is visible; SetNotification
			// collapses it when the caller asks.
			isExpanded = true;
			btnShowHideDetails.Text = txtHideDetails.ResText;
		}
		
		internal static void Notify(string body, Exception ex, bool preOpenWindow)
		{
			using(ExceptionDialog dialog = new ExceptionDialog()) {
				dialog.SetNotification(AppInfo.Ptr.Name, body, ex, preOpenWindow);
				DialogBoxUI.CenteredDialog(dialog);
			}
		}
		
		private void SetNotification(string caption, string body, Exception ex, bool preOpenWindow)
		{
			this.Text = caption;
			this.lblBody.Text = body;
			this.exceptionStack.ExceptionObject = ex;
			this.stackTrace.ExceptionObject = ex;
			
			// Collapsing subtracts heightChange once, and isExpanded is cleared first so that the
			// next toggle click expands again.
			if(!preOpenWindow) {
				isExpanded = false;
				this.ExpandDetails(false);
			}
			
			// With no exception the toggle is disabled, so the detail area keeps the state that
			// preOpenWindow gave it.
			if(ex == null) {
				btnShowHideDetails.Enabled = false;
			}
		}
		
		private void btnShowHideDetails_Click(object sender, EventArgs e)
		{
			isExpanded = !isExpanded;
			ExpandDetails(isExpanded);
		}
		
		private void ExpandDetails(bool pExpand)
		{
			if(pExpand) {
				Height += heightChange;
				btnShowHideDetails.Text = txtHideDetails.ResText;
			} else {
				Height -= heightChange;
				btnShowHideDetails.Text = txtShowDetails.ResText;
			}
			
			tabControl.Visible = pExpand;
		}
		
		/// <summary>
		/// Builds the report in fixed sections. It holds a heading, the title and the outermost
		/// exception's stack trace. Then comes one line per exception from outermost to innermost,
		/// such as "[---] System.IO.IOException /// Disk full". Last come the loaded assemblies,
		/// sorted by full name, each as name; version; code base.
		/// </summary>
		private string getClipboardData(string title, Exception exception)
		{
			StringBuilder sb = new StringBuilder();
			
			sb.AppendLine( AppInfo.Ptr.Name + " - EXCEPTION INFO");
			sb.AppendLine();
			sb.AppendLine("TITLE");
			sb.AppendLine(title);
			sb.AppendLine();
			sb.AppendLine("EXCEPTION TRACE:");
			if(exception != null && exception.StackTrace != null) {
				sb.AppendLine(exception.StackTrace);
			}
			sb.AppendLine();
			sb.AppendLine( "EXCEPTION STACK:");
			for(; exception != null; exception = exception.InnerException) {
				sb.AppendFormat("[---] {0} /// {1}", exception.GetType().FullName, exception.Message);
				sb.AppendLine();
			}
			
			sb.AppendLine();
			sb.AppendLine("LOADED MODULES:");
			foreach(Assembly asm in AppDomainExtender.LoadedAssemblies().OrderBy(a => a.FullName)) {
				AssemblyName n = asm.GetName();
				sb.Append(n.Name);
				sb.Append("; ");
				// The culture field is written only when its name passes IsRegular; otherwise the
				// line goes straight to the version.
				if(n.CultureInfo.Name.IsRegular()) {
					sb.Append(n.CultureInfo.Name);
					sb.Append("; ");
				}
				sb.Append(n.Version.ToString());
				sb.Append("; ");
				sb.AppendLine(n.CodeBase);
			}
			
			return sb.ToString();
		}

		
		private void btnCopyToClipboard_Click(object sender, EventArgs e)
		{
			SystemSounds.Beep.Play();
			// The report takes the label text as its title and uses the exception held by the
			// stack control.
			Clipboard.SetText(getClipboardData(this.lblBody.Text, exceptionStack.ExceptionObject), TextDataFormat.UnicodeText);
		}
		
		protected override void Dispose(bool disposing)
		{
			// The components container owns the two TextTranslator instances created with it in
			// InitializeComponent.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionDialog));
			this.errorGroupBox = new System.Windows.Forms.GroupBox();
			this.lblBody = new DevExpress.XtraEditors.LabelControl();
			this.errorIcon = new System.Windows.Forms.PictureBox();
			this.btnClose = new DevExpress.XtraEditors.SimpleButton();
			this.btnShowHideDetails = new DevExpress.XtraEditors.SimpleButton();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabException = new System.Windows.Forms.TabPage();
			this.tabStack = new System.Windows.Forms.TabPage();
			this.exceptionStack = new Soldetix.Builder.Framework.Controls.ErrorExceptionStack();
			this.stackTrace = new Soldetix.Builder.Framework.Controls.ErrorStackTrace();
			this.txtShowDetails = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
			this.txtHideDetails = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
			this.btnCopyToClipboard = new DevExpress.XtraEditors.SimpleButton();
			this.errorGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorIcon)).BeginInit();
			this.tabControl.SuspendLayout();
			this.tabException.SuspendLayout();
			this.tabStack.SuspendLayout();
			this.SuspendLayout();
			// 
			// errorGroupBox
			// 
			resources.ApplyResources(this.errorGroupBox, "errorGroupBox");
			this.errorGroupBox.Controls.Add(this.lblBody);
			this.errorGroupBox.Controls.Add(this.errorIcon);
			this.errorGroupBox.Name = "errorGroupBox";
			this.errorGroupBox.TabStop = false;
			// 
			// lblBody
			// 
			resources.ApplyResources(this.lblBody, "lblBody");
			this.lblBody.Name = "lblBody";
			// 
			// errorIcon
			// 
			this.errorIcon.BackColor = System.Drawing.Color.Transparent;
			this.errorIcon.Image = global::CyroRo.Apps.Properties.Resources.ErrorIcon_32x32;
			resources.ApplyResources(this.errorIcon, "errorIcon");
			this.errorIcon.Name = "errorIcon";
			this.errorIcon.TabStop = false;
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.Name = "btnClose";
			// 
			// btnShowHideDetails
			// 
			resources.ApplyResources(this.btnShowHideDetails, "btnShowHideDetails");
			this.btnShowHideDetails.Name = "btnShowHideDetails";
			this.btnShowHideDetails.Click += new System.EventHandler(this.btnShowHideDetails_Click);
			// 
			// tabControl
			// 
			resources.ApplyResources(this.tabControl, "tabControl");
			this.tabControl.Controls.Add(this.tabException);
			this.tabControl.Controls.Add(this.tabStack);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			// 
			// tabException
			// 
			this.tabException.Controls.Add(this.exceptionStack);
			resources.ApplyResources(this.tabException, "tabException");
			this.tabException.Name = "tabException";
			// 
			// exceptionStack
			// 
			resources.ApplyResources(this.exceptionStack, "exceptionStack");
			this.exceptionStack.Name = "exceptionStack";
			// 
			// tabStack
			// 
			this.tabStack.Controls.Add(this.stackTrace);
			resources.ApplyResources(this.tabStack, "tabStack");
			this.tabStack.Name = "tabStack";
			// 
			// stackTrace
			// 
			resources.ApplyResources(this.stackTrace, "stackTrace");
			this.stackTrace.Name = "stackTrace";
			// 
			// txtShowDetails
			// 
			resources.ApplyResources(this.txtShowDetails, "txtShowDetails");
			// 
			// txtHideDetails
			// 
			resources.ApplyResources(this.txtHideDetails, "txtHideDetails");
			// 
			// btnCopyToClipboard
			// 
			resources.ApplyResources(this.btnCopyToClipboard, "btnCopyToClipboard");
			this.btnCopyToClipboard.Name = "btnCopyToClipboard";
			this.btnCopyToClipboard.Click += new System.EventHandler(this.btnCopyToClipboard_Click);
			// 
			// ExceptionDialog
			// 
			this.AcceptButton = this.btnClose;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.Controls.Add(this.btnCopyToClipboard);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.btnShowHideDetails);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.errorGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExceptionDialog";
			this.ShowInTaskbar = false;
			this.errorGroupBox.ResumeLayout(false);
			this.errorGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorIcon)).EndInit();
			this.tabControl.ResumeLayout(false);
			this.tabException.ResumeLayout(false);
			this.tabStack.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
