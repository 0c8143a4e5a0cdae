/*
 * Builds a modal message dialog with an icon, a body text, a two-column list of label and value
 * pairs, caller-defined buttons and an optional help button, and reports which button was pressed.
 * Callers create it through MakeInstance, add exactly one button set, add at least one details
 * pair and optionally a help id, and then call ExecuteDialog. ExecuteDialog loads the system icon,
 * fills and shrinks the list, creates one button per entry, shows the dialog centred and returns
 * the result that the clicked button recorded.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using CyroRo.Apps;
using Belsavo.Help;

using DevExpress.XtraEditors;

using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Win32.Library;
using Soldetix.Builder.ServicesUI.WinTools;

using Icon = System.Drawing.Icon;
using ICON_IDI = Soldetix.Auriga.Bs.Win32.Enum.ICON_IDI;

namespace Soldetix.Builder.Framework.Forms
{
	public class InformationDialog : DialogBox
	{
		/// <summary>
		/// Holds each button's result and caption in display order. Only one Add...Buttons or
		/// AddOkButton call is accepted, because each one throws once the list is non-empty.
		/// </summary>
		private readonly List<KeyValuePair<ResButton, String>> buttonList = new List<KeyValuePair<ResButton, String>>();
		/// <summary>
		/// Label and value rows for the details list; ExecuteDialog refuses to run while this is
		/// empty.
		/// </summary>
		private readonly List<KeyValuePair<String, String>> infoList = new List<KeyValuePair<String, String>>();
		
		private ICON_IDI idiIcon;
		/// <summary>
		/// Starts as ResButton.Nothing, the enum default, and only btn_Click changes it.
		/// </summary>
		private ResButton retResult;
		/// <summary>
		/// None means no help. AddHelpButton stores a single id, and LoadButtons shows the help
		/// button only when this is above None.
		/// </summary>
		private BelsavoHelpId helpContextId;
		
		#region Instantiate
		
		private InformationDialog()
		{
			this.InitializeComponent();
		}
		
		public static InformationDialog MakeInstance(
			String caption,
			String message,
			ICON_IDI icon)
		{
			if ( caption.IsEmpty() )
				throw CheckPoint.ParameterStrIsNullOrEmpty("caption");
			
			if ( message.IsEmpty() )
				throw CheckPoint.ParameterStrIsNullOrEmpty("message");
			
			// A zero icon value is treated as missing.
			if ( icon == 0 )
				throw CheckPoint.ParameterOtherIsNull("icon");
			
			InformationDialog obj = new InformationDialog();
			obj.Text = caption;
			obj.lblBodyText.Text = message;
			obj.idiIcon = icon;
			obj.CloseBox = false;
			
			return obj;
		}
		
		#endregion //Instantiate
		
		#region Add Buttons
		
		public void AddYesNoButtons(string yesButtonStr, string noButtonStr)
		{
			if (yesButtonStr.IsEmpty())
				throw CheckPoint.ParameterStrIsNullOrEmpty("yesButtonStr");
			
			if (noButtonStr.IsEmpty())
				throw CheckPoint.ParameterStrIsNullOrEmpty("noButtonStr");
			
			if ( buttonList.Count > 0 )
				throw ExceptionFactory.InfoDialog_ButtonsAdded("InformationDialog.AddYesNoButtons.2");
			
			buttonList.Add(new KeyValuePair<ResButton, String>(ResButton.ResButtonYes, yesButtonStr));
			buttonList.Add(new KeyValuePair<ResButton, String>(ResButton.ResButtonNo, noButtonStr));
		}
		
		public void AddButtons(string btn1, string btn2)
		{
			if (btn1.IsEmpty())
				throw CheckPoint.ParameterStrIsNullOrEmpty("btn1");
			
			if (btn2.IsEmpty())
				throw CheckPoint.ParameterStrIsNullOrEmpty("btn2");
			
			if ( buttonList.Count > 0 )
				throw ExceptionFactory.InfoDialog_ButtonsAdded("InformationDialog.AddButtons.2");
			
			buttonList.Add(new KeyValuePair<ResButton, String>(ResButton.ResButton1, btn1));
			buttonList.Add(new KeyValuePair<ResButton, String>(ResButton.ResButton2, btn2));
		}
		
		public void AddButtons(string btn1, string btn2, string btn3)
		{
			if (btn1.IsEmpty())
				throw CheckPoint.ParameterStrIsNullOrEmpty("btn1");
			
			if (btn2.IsEmpty())
				throw CheckPoint.ParameterStrIsNullOrEmpty("btn2");
			
			if (btn3.IsEmpty())
				throw CheckPoint.ParameterStrIsNullOrEmpty("btn3");
			
			if ( buttonList.Count > 0 )
				throw ExceptionFactory.InfoDialog_ButtonsAdded("InformationDialog.AddButtons.3");
			
			buttonList.Add(new KeyValuePair<ResButton, String>(ResButton.ResButton1, btn1));
			buttonList.Add(new KeyValuePair<ResButton, String>(ResButton.ResButton2, btn2));
			buttonList.Add(new KeyValuePair<ResButton, String>(ResButton.ResButton3, btn3));
		}
		
		public void AddButtons(string btn1, string btn2, string btn3, string btn4)
		{
			if (btn1.IsEmpty())
				throw CheckPoint.ParameterStrIsNullOrEmpty("btn1");
			
			if (btn2.IsEmpty())
				throw CheckPoint.ParameterStrIsNullOrEmpty("btn2");
			
			if (btn3.IsEmpty())
				throw CheckPoint.ParameterStrIsNullOrEmpty("btn3");
			
			if (btn4.IsEmpty())
				throw CheckPoint.ParameterStrIsNullOrEmpty("btn4");
			
			if ( buttonList.Count > 0 )
				throw ExceptionFactory.InfoDialog_ButtonsAdded("InformationDialog.AddButtons.4");
			
			buttonList.Add(new KeyValuePair<ResButton, String>(ResButton.ResButton1, btn1));
			buttonList.Add(new KeyValuePair<ResButton, String>(ResButton.ResButton2, btn2));
			buttonList.Add(new KeyValuePair<ResButton, String>(ResButton.ResButton3, btn3));
			buttonList.Add(new KeyValuePair<ResButton, String>(ResButton.ResButton4, btn4));
		}
		
		public void AddOkButton()
		{
			if ( buttonList.Count > 0 )
				throw ExceptionFactory.InfoDialog_ButtonsAdded("InformationDialog.AddOkButton");
			
			// The OK caption comes from the okTextTranslator resource instead of a caller string.
			buttonList.Add(new KeyValuePair<ResButton, String>(ResButton.ResButtonOk, this.okTextTranslator.ResText));
		}
		
		#endregion //Add Buttons

		#region Help

		public void AddHelpButton( BelsavoHelpId helpId )
		{
			if ( helpId == BelsavoHelpId.None )
				throw CheckPoint.ParameterOtherIsNull("helpId");
			
			// A second help id is rejected, because a value above None means one is already
			// stored.
			if ( this.helpContextId > BelsavoHelpId.None )
				throw ExceptionFactory.InfoDialog_HelpAdded("InformationDialog.AddButtons");
			
			this.helpContextId = helpId;
		}

		#endregion

		#region MultiInfo

		public void AddDetailsPair( String label, String text )
		{
			if ( label.IsEmpty() )
				throw CheckPoint.ParameterStrIsNullOrEmpty("label");

			if ( text.IsEmpty() )
				throw CheckPoint.ParameterStrIsNullOrEmpty("text");

			infoList.Add( new KeyValuePair<string, string>( label, text ) );
		}
		#endregion

		#region Execute Dialog

		public ResButton ExecuteDialog()
		{
			if ( infoList.Count == 0 )
				throw ExceptionFactory.InfoDialog_NoInformation("InformationDialog.ExecuteDialog");
			
			if ( buttonList.Count == 0 )
				throw ExceptionFactory.InfoDialog_NoButtons("InformationDialog.ExecuteDialog");
			
			// The icon is loaded by its ICON_IDI value through LoadIcon and converted to a bitmap
			// for the picture box.
			this.iconBox.Image = Icon.FromHandle(LibUser32.LoadIcon(idiIcon)).ToBitmap();
			
			// Info
			this.LoadInformation();
			
			// Buttons
			this.LoadButtons();
			
			// ShowDialog
			DialogBoxUI.CenteredDialog(this);
			
			return this.retResult;
		}

		private void LoadInformation()
		{
			foreach ( KeyValuePair<String, String> kvp in infoList ) {
				this.lvDetails.Items.Add(new ListViewItem(new String[]{kvp.Key, kvp.Value}));
			}

			// The value column takes the width left after the label column, so the two columns
			// together span the list's client width.
			columnValue.Width = lvDetails.ClientSize.Width - columnTag.Width;

			// This is the space below the last row: client height minus row count times the first
			// row's height. For example, a 200 pixel list with 3 rows of 17 pixels leaves 149, and
			// the form shrinks by that much. Items[0] exists because ExecuteDialog has already
			// rejected an empty infoList.
			int freeSpace = lvDetails.ClientSize.Height - (infoList.Count * lvDetails.Items[0].Bounds.Height);
			
			// Schrumpfe die Info-Box. Wäre dumm nach unten ein solcher Aufwand setzen!
			this.Height -= freeSpace;
		}

		private void LoadButtons()
		{
			// Buttons are added in list order, and each one carries its ResButton in Tag so that
			// btn_Click can report it.
			foreach(KeyValuePair<ResButton, String> kvp in buttonList) {
				SimpleButton btn = new SimpleButton() {
					Text = kvp.Value,
					Tag = kvp.Key
				};
				btn.Click += new EventHandler(btn_Click);
				
				this.buttonCartridge.Controls.Add(btn);
			}

			// The designer turns HelpButton on; it is switched off here unless AddHelpButton
			// stored an id.
			base.HelpButton = this.helpContextId > BelsavoHelpId.None;
		}
		
		private void btn_Click(object sender, EventArgs e)
		{
			// Records the result before closing, so ExecuteDialog can return it once
			// CenteredDialog returns.
			this.retResult = (ResButton)((SimpleButton)sender).Tag;
			
			this.Close();
		}
		
		/// <summary>
		/// Supplies the stored id to the base form's help handling, which passes it to the help
		/// service.
		/// </summary>
		protected override BelsavoHelpId HelpContextId()
		{
			return this.helpContextId;
		}
		
		#region Constants
		
		/// <summary>
		/// Nothing is what ExecuteDialog returns when no generated button was clicked; the other
		/// members name the buttons of the sets added above.
		/// </summary>
		public enum ResButton
		{
			Nothing = 0,
			ResButton1,
			ResButton2,
			ResButton3,
			ResButton4,
			ResButtonYes,
			ResButtonNo,
			ResButtonOk
		};
		
		#endregion
		
		#endregion //Execute Dialog
		
		protected override void Dispose(bool disposing)
		{
			if ( disposing && components != null)
				components.Dispose();
			
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InformationDialog));
			this.gbDetails = new System.Windows.Forms.GroupBox();
			this.lvDetails = new Soldetix.Builder.Framework.Controls.ListViewLockedColumns();
			this.columnTag = new System.Windows.Forms.ColumnHeader();
			this.columnValue = new System.Windows.Forms.ColumnHeader();
			this.iconBox = new System.Windows.Forms.PictureBox();
			this.lblBodyText = new System.Windows.Forms.Label();
			this.buttonCartridge = new Soldetix.Builder.Framework.Components.ButtonPanel();
			this.helpTextTranslator = new Soldetix.Builder.Framework.Components.TextTranslator();
			this.okTextTranslator = new Soldetix.Builder.Framework.Components.TextTranslator();
			this.gbDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.iconBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonCartridge)).BeginInit();
			this.SuspendLayout();
			// 
			// gbDetails
			// 
			resources.ApplyResources(this.gbDetails, "gbDetails");
			this.gbDetails.Controls.Add(this.lvDetails);
			this.gbDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbDetails.Name = "gbDetails";
			this.gbDetails.TabStop = false;
			// 
			// lvDetails
			// 
			resources.ApplyResources(this.lvDetails, "lvDetails");
            this.lvDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnTag,
            this.columnValue});
			this.lvDetails.FullRowSelect = true;
			this.lvDetails.GridLines = true;
			this.lvDetails.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvDetails.MultiSelect = false;
			this.lvDetails.Name = "lvDetails";
			this.lvDetails.Scrollable = false;
			this.lvDetails.ShowItemToolTips = true;
			this.lvDetails.UseCompatibleStateImageBehavior = false;
			this.lvDetails.View = System.Windows.Forms.View.Details;
			// 
			// columnTag
			// 
			resources.ApplyResources(this.columnTag, "columnTag");
			// 
			// columnValue
			// 
			resources.ApplyResources(this.columnValue, "columnValue");
			// 
			// iconBox
			// 
			resources.ApplyResources(this.iconBox, "iconBox");
			this.iconBox.Name = "iconBox";
			this.iconBox.TabStop = false;
			// 
			// lblBodyText
			// 
			resources.ApplyResources(this.lblBodyText, "lblBodyText");
			this.lblBodyText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblBodyText.Name = "lblBodyText";
			// 
			// buttonCartridge
			// 
			this.buttonCartridge.AutoExpandButtons = true;
			this.buttonCartridge.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			resources.ApplyResources(this.buttonCartridge, "buttonCartridge");
			this.buttonCartridge.Name = "buttonCartridge";
			// 
			// helpTextTranslator
			// 
			resources.ApplyResources(this.helpTextTranslator, "helpTextTranslator");
			// 
			// okTextTranslator
			// 
			resources.ApplyResources(this.okTextTranslator, "okTextTranslator");
			// 
			// InformationDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbDetails);
			this.Controls.Add(this.iconBox);
			this.Controls.Add(this.lblBodyText);
			this.Controls.Add(this.buttonCartridge);
			this.HelpButton = true;
			this.Name = "InformationDialog";
			this.gbDetails.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.iconBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonCartridge)).EndInit();
			this.ResumeLayout(false);

		}
		
		#region Controls & Components
		
		private IContainer components;
		private GroupBox gbDetails;
		private Controls.ListViewLockedColumns lvDetails;
		private System.Windows.Forms.ColumnHeader columnTag;
		private System.Windows.Forms.ColumnHeader columnValue;
		private System.Windows.Forms.PictureBox iconBox;
		private Components.ButtonPanel buttonCartridge;
		private Components.TextTranslator helpTextTranslator;
		private Label lblBodyText;
		private Components.TextTranslator okTextTranslator;
		#endregion
	}
}
