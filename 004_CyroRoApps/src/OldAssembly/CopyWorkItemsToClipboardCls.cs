/*
 * A modal dialog lets the user choose the copy range (selected or all items), whether a header row
 * is included, and which work-item columns are copied, all packed into a WorkItemCopyToClipboard
 * bit mask. The constructor builds the controls and then seeds them from the mask stored in
 * ConfigProxy.Operations.ClipboardCls. GetMask shows the dialog and, on OK, rebuilds the mask from
 * the controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Soldetix.Builder.Framework.Forms;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;

using Belsavo.Help;

using CyroRo.Apps.Config;

namespace CyroRo.Apps.OldAssembly
{
	/// <summary>
	/// The base DialogBoxEx supplies btnOk and btnCancel, which InitializeComponent only
	/// repositions.
	/// </summary>
	public class CopyWorkItemsToClipboardCls : DialogBoxEx
	{
		private System.ComponentModel.IContainer components;
		private GroupBox groupBox1;
		/// <summary>
		/// radioNoHeader and radioHeader both sit in groupBox2, so ticking one clears the other.
		/// </summary>
		private RadioButton radioNoHeader;
		private RadioButton radioHeader;
		/// <summary>
		/// radioSelected and radioAll share groupBox1 and are likewise mutually exclusive.
		/// </summary>
		private RadioButton radioSelected;
		private RadioButton radioAll;
		private GroupBox groupBox2;
		/// <summary>
		/// Holds all twelve column check boxes, one for each Column bit in the mask.
		/// </summary>
		private GroupBox gbColumns;
		private CheckEdit chkStarted;
		private CheckEdit chkRate;
		private CheckEdit chkDescription;
		private CheckEdit chkInvoiced;
		private CheckEdit chkValueQnt;
		private CheckEdit chkValueExact;
		private CheckEdit chkTaskPath;
		private CheckEdit chkDurationQnt;
		private CheckEdit chkDurationExact;
		private CheckEdit chkFinished;
		private CheckEdit chkEvidence;
		private CheckEdit chkTaskNickname;

		/// <summary>
		/// InitializeComponent must run first, because initDefaultParamsClassic writes to controls
		/// that only exist after it.
		/// </summary>
		public CopyWorkItemsToClipboardCls()
		{
			InitializeComponent();

			initDefaultParamsClassic();
		}

		/// <summary>
		/// Translates a mask into control states, the reverse of getCopyToClipboard.
		/// </summary>
		private void initDefaultParamsClassic()
		{
			WorkItemCopyToClipboard wicb = ConfigProxy.Operations.ClipboardCls;
			// A stored mask of zero means nothing has been saved yet, so every column plus
			// SelectedOnly and IncludeHeader is used instead.
			if ( wicb == WorkItemCopyToClipboard.None ) // not yet set -> default values
				wicb = WorkItemCopyToClipboard.SelectedOnly |
					WorkItemCopyToClipboard.IncludeHeader |
					WorkItemCopyToClipboard.ColumnTaskPath |
					WorkItemCopyToClipboard.ColumnStarted |
					WorkItemCopyToClipboard.ColumnFinished |
					WorkItemCopyToClipboard.ColumnDurationExact |
					WorkItemCopyToClipboard.ColumnDurationQnt |
					WorkItemCopyToClipboard.ColumnRate |
					WorkItemCopyToClipboard.ColumnValueExact |
					WorkItemCopyToClipboard.ColumnValueQnt |
					WorkItemCopyToClipboard.ColumnInvoiced |
					WorkItemCopyToClipboard.ColumnEvidence |
					WorkItemCopyToClipboard.ColumnDescription |
					WorkItemCopyToClipboard.ColumnTaskNickname;

			// The column box is enabled whatever the stored mask holds.
			gbColumns.Enabled = true;
			// For example, a mask of SelectedOnly | ColumnRate has no IncludeHeader bit, so
			// radioNoHeader is ticked.
			if ( ( (int) wicb & ( (int) WorkItemCopyToClipboard.IncludeHeader ) ) != 0 )
				radioHeader.Checked = true;
			else
				radioNoHeader.Checked = true;

			// Selected is chosen only when SelectedOnly is set and AllItems is not; a mask with
			// both bits or neither bit falls back to All.
			if ( ( (int) wicb & ( (int) ( WorkItemCopyToClipboard.SelectedOnly | WorkItemCopyToClipboard.AllItems ) ) ) == (int) WorkItemCopyToClipboard.SelectedOnly )
				radioSelected.Checked = true;
			else
				radioAll.Checked = true;

			// Each check box tests only its own bit, so a mask with just ColumnRate ticks chkRate
			// and leaves the other eleven clear.
			chkDescription.Checked = ( ( (int) wicb & ( (int) WorkItemCopyToClipboard.ColumnDescription ) ) != 0 );
			chkDurationExact.Checked = ( ( (int) wicb & ( (int) WorkItemCopyToClipboard.ColumnDurationExact ) ) != 0 );
			chkDurationQnt.Checked = ( ( (int) wicb & ( (int) WorkItemCopyToClipboard.ColumnDurationQnt ) ) != 0 );
			chkFinished.Checked = ( ( (int) wicb & ( (int) WorkItemCopyToClipboard.ColumnFinished ) ) != 0 );
			chkInvoiced.Checked = ( ( (int) wicb & ( (int) WorkItemCopyToClipboard.ColumnInvoiced ) ) != 0 );
			chkRate.Checked = ( ( (int) wicb & ( (int) WorkItemCopyToClipboard.ColumnRate ) ) != 0 );
			chkStarted.Checked = ( ( (int) wicb & ( (int) WorkItemCopyToClipboard.ColumnStarted ) ) != 0 );
			chkTaskPath.Checked = ( ( (int) wicb & ( (int) WorkItemCopyToClipboard.ColumnTaskPath ) ) != 0 );
			chkTaskNickname.Checked = ( ( (int) wicb & ( (int) WorkItemCopyToClipboard.ColumnTaskNickname ) ) != 0 );
			chkValueExact.Checked = ( ( (int) wicb & ( (int) WorkItemCopyToClipboard.ColumnValueExact ) ) != 0 );
			chkValueQnt.Checked = ( ( (int) wicb & ( (int) WorkItemCopyToClipboard.ColumnValueQnt ) ) != 0 );
			chkEvidence.Checked = ( ( ( int) wicb & ( (int) WorkItemCopyToClipboard.ColumnEvidence ) ) != 0 );
		}

		/**************************************************************/
		public static WorkItemCopyToClipboard GetMask()
		{
			// getCopyToClipboard is called inside the using block, so it reads the controls before
			// the dialog is disposed.
			using ( CopyWorkItemsToClipboardCls cp = new CopyWorkItemsToClipboardCls() )
			{
				// The form from IFormManager is used as the owner window of the modal dialog.
				IWin32Window wow = ServiceHub.Ptr.Get<IFormManager>(false).Form;
				// Any result other than OK, such as Cancel or closing the window, yields
				// WorkItemCopyToClipboard.None instead of a mask.
				return ( cp.ShowDialog( wow ) == DialogResult.OK ) ?
					cp.getCopyToClipboard() : WorkItemCopyToClipboard.None;
			}
		}

		/**************************************************************/

		private WorkItemCopyToClipboard getCopyToClipboard()
		{
			// Exactly one of SelectedOnly or AllItems is set, so initDefaultParamsClassic picks
			// the same radio button when it reads this mask back.
			WorkItemCopyToClipboard wicb = ( radioSelected.Checked ) ?
				WorkItemCopyToClipboard.SelectedOnly : WorkItemCopyToClipboard.AllItems;
			// Copy without header has no bit of its own; it simply leaves IncludeHeader clear.
			if ( radioHeader.Checked ) wicb |= WorkItemCopyToClipboard.IncludeHeader;

			// Each ticked box ORs in its column. For example, Selected with header and only Rate
			// and Started ticked gives SelectedOnly | IncludeHeader | ColumnRate | ColumnStarted.
			// With no box ticked, only the range and header bits remain.
			if ( chkDescription.Checked ) wicb |= WorkItemCopyToClipboard.ColumnDescription;
			if ( chkDurationExact.Checked ) wicb |= WorkItemCopyToClipboard.ColumnDurationExact;
			if ( chkDurationQnt.Checked ) wicb |= WorkItemCopyToClipboard.ColumnDurationQnt;
			if ( chkFinished.Checked ) wicb |= WorkItemCopyToClipboard.ColumnFinished;
			if ( chkStarted.Checked ) wicb |= WorkItemCopyToClipboard.ColumnStarted;
			if ( chkTaskPath.Checked ) wicb |= WorkItemCopyToClipboard.ColumnTaskPath;
			if ( chkTaskNickname.Checked ) wicb |= WorkItemCopyToClipboard.ColumnTaskNickname;
			if ( chkValueExact.Checked ) wicb |= WorkItemCopyToClipboard.ColumnValueExact;
			if ( chkValueQnt.Checked ) wicb |= WorkItemCopyToClipboard.ColumnValueQnt;
			if ( chkInvoiced.Checked ) wicb |= WorkItemCopyToClipboard.ColumnInvoiced;
			if ( chkRate.Checked ) wicb |= WorkItemCopyToClipboard.ColumnRate;
			if ( chkEvidence.Checked ) wicb |= WorkItemCopyToClipboard.ColumnEvidence;
			return wicb;
		}

		protected override BelsavoHelpId HelpContextId() { return BelsavoHelpId.CopyToClipboard; }

		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose, not from a finalizer.
			if ( disposing && ( components != null ) )	components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new GroupBox(); this.radioSelected = new RadioButton();
			this.radioAll = new RadioButton(); this.radioNoHeader = new RadioButton();
			this.radioHeader = new RadioButton(); this.groupBox2 = new GroupBox();
			this.gbColumns = new GroupBox(); this.chkEvidence = new CheckEdit();
			this.chkRate = new CheckEdit(); this.chkDescription = new CheckEdit();
			this.chkInvoiced = new CheckEdit(); this.chkValueQnt = new CheckEdit();
			this.chkValueExact = new CheckEdit();
			this.chkTaskPath = new CheckEdit(); this.chkDurationQnt = new CheckEdit();
			this.chkDurationExact = new CheckEdit(); this.chkFinished = new CheckEdit();
			this.chkStarted = new CheckEdit(); this.chkTaskNickname = new CheckEdit(); this.groupBox1.SuspendLayout(); this.groupBox2.SuspendLayout(); this.gbColumns.SuspendLayout();
			(( (System.ComponentModel.ISupportInitialize) (this.chkEvidence.Properties))).BeginInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkRate.Properties))).BeginInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkDescription.Properties))).BeginInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkInvoiced.Properties))).BeginInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkValueQnt.Properties))).BeginInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkValueExact.Properties))).BeginInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkTaskPath.Properties))).BeginInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkDurationQnt.Properties))).BeginInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkDurationExact.Properties))).BeginInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkFinished.Properties))).BeginInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkStarted.Properties))).BeginInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkTaskNickname.Properties))).BeginInit();
			this.SuspendLayout(); // 
			// btnOk
			// 
			this.btnOk.Location = new Point( 107, 12 ); // 
			// btnCancel
			// 
			this.btnCancel.Location = new Point( 192, 12 ); // 
			// groupBox1
			// 
			this.groupBox1.Controls.Add( this.radioSelected ); this.groupBox1.Controls.Add( this.radioAll );
			this.groupBox1.Location = new Point( 12, 12 ); this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size( 162, 83 ); this.groupBox1.TabIndex = 0; this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Range"; // 
			// radioSelected
			// 
			this.radioSelected.AutoSize = true; this.radioSelected.Location = new Point( 17, 47 );
			this.radioSelected.Name = "radioSelected"; this.radioSelected.Size = new Size( 96, 17 );
			this.radioSelected.TabIndex = 1; this.radioSelected.TabStop = true; this.radioSelected.Text = "&Selected Tasks";
			this.radioSelected.UseVisualStyleBackColor = true; // 
			// radioAll
			// 
			this.radioAll.AutoSize = true; this.radioAll.Location = new Point( 17, 26 );
			this.radioAll.Name = "radioAll"; this.radioAll.Size = new Size( 66, 17 );
			this.radioAll.TabIndex = 0; this.radioAll.TabStop = true; this.radioAll.Text = "&All Tasks";
			this.radioAll.UseVisualStyleBackColor = true; // 
			// radioNoHeader
			// 
			this.radioNoHeader.AutoSize = true; this.radioNoHeader.Location = new Point( 17, 47 );
			this.radioNoHeader.Name = "radioNoHeader"; this.radioNoHeader.Size = new Size( 127, 17 );
			this.radioNoHeader.TabIndex = 1; this.radioNoHeader.TabStop = true; this.radioNoHeader.Text = "Copy without H&eader";
			this.radioNoHeader.UseVisualStyleBackColor = true; // 
			// radioHeader
			// 
			this.radioHeader.AutoSize = true; this.radioHeader.Location = new Point( 17, 26 );
			this.radioHeader.Name = "radioHeader"; this.radioHeader.Size = new Size( 111, 17 );
			this.radioHeader.TabIndex = 0; this.radioHeader.TabStop = true; this.radioHeader.Text = "Copy with &Header";
			this.radioHeader.UseVisualStyleBackColor = true; // 
			// groupBox2
			// 
			this.groupBox2.Controls.Add( this.radioHeader ); this.groupBox2.Controls.Add( this.radioNoHeader );
			this.groupBox2.Location = new Point( 180, 13 ); this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size( 182, 82 ); this.groupBox2.TabIndex = 1; this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Header"; // 
			// gbColumns
			// 
			this.gbColumns.Anchor = ( (AnchorStyles) ( ( ( (AnchorStyles.Top | AnchorStyles.Bottom )
				| AnchorStyles.Left ) | AnchorStyles.Right )));
			this.gbColumns.Controls.Add( this.chkTaskNickname ); this.gbColumns.Controls.Add( this.chkEvidence );
			this.gbColumns.Controls.Add( this.chkRate ); this.gbColumns.Controls.Add( this.chkDescription );
			this.gbColumns.Controls.Add( this.chkInvoiced ); this.gbColumns.Controls.Add( this.chkValueQnt );
			this.gbColumns.Controls.Add( this.chkValueExact ); this.gbColumns.Controls.Add( this.chkTaskPath );
			this.gbColumns.Controls.Add( this.chkDurationQnt ); this.gbColumns.Controls.Add( this.chkDurationExact );
			this.gbColumns.Controls.Add( this.chkFinished ); this.gbColumns.Controls.Add( this.chkStarted );
			this.gbColumns.Location = new Point( 12, 101 ); this.gbColumns.Name = "gbColumns";
			this.gbColumns.Size = new Size( 350, 181 ); this.gbColumns.TabIndex = 3; this.gbColumns.TabStop = false;
			this.gbColumns.Text = "&Columns to be copied"; // 
			// chkEvidence
			// 
			this.chkEvidence.Location = new Point( 190, 122 ); this.chkEvidence.Name = "chkEvidence";
			this.chkEvidence.Properties.Caption = "Evidence"; this.chkEvidence.Size = new Size( 79, 19 );
			this.chkEvidence.TabIndex = 10; // 
			// chkRate
			// 
			this.chkRate.Location = new Point( 190, 30 ); this.chkRate.Name = "chkRate";
			this.chkRate.Properties.Caption = "Rate";
			this.chkRate.Size = new Size( 49, 19 ); this.chkRate.TabIndex = 6; // 
			// chkDescription
			// 
			this.chkDescription.Location = new Point( 190, 145 ); this.chkDescription.Name = "chkDescription";
			this.chkDescription.Properties.Caption = "Description"; this.chkDescription.Size = new Size( 79, 19 );
			this.chkDescription.TabIndex = 11; // 
			// chkInvoiced
			// 
			this.chkInvoiced.Location = new Point( 190, 99 ); this.chkInvoiced.Name = "chkInvoiced";
			this.chkInvoiced.Properties.Caption = "Invoiced"; this.chkInvoiced.Size = new Size( 67, 19 );
			this.chkInvoiced.TabIndex = 9; // 
			// chkValueQnt
			// 
			this.chkValueQnt.Location = new Point( 190, 76 ); this.chkValueQnt.Name = "chkValueQnt";
			this.chkValueQnt.Properties.Caption = "Value quantum"; this.chkValueQnt.Size = new Size( 97, 19 );
			this.chkValueQnt.TabIndex = 8; // 
			// chkValueExact
			// 
			this.chkValueExact.Location = new Point( 190, 53 ); this.chkValueExact.Name = "chkValueExact";
			this.chkValueExact.Properties.Caption = "Value exact"; this.chkValueExact.Size = new Size( 82, 19 );
			this.chkValueExact.TabIndex = 7; // 
			// chkTaskPath
			// 
			this.chkTaskPath.Location = new Point( 36, 30 ); this.chkTaskPath.Name = "chkTaskPath";
			this.chkTaskPath.Properties.Caption = "Project path";
			this.chkTaskPath.Size = new Size( 112, 19 ); this.chkTaskPath.TabIndex = 0; // 
			// chkDurationQnt
			// 
			this.chkDurationQnt.Location = new Point( 36, 145 ); this.chkDurationQnt.Name = "chkDurationQnt";
			this.chkDurationQnt.Properties.Caption = "Duration quantum"; this.chkDurationQnt.Size = new Size( 112, 19 );
			this.chkDurationQnt.TabIndex = 5; // 
			// chkDurationExact
			// 
			this.chkDurationExact.Location = new Point( 36, 122 ); this.chkDurationExact.Name = "chkDurationExact";
			this.chkDurationExact.Properties.Caption = "Duration exact"; this.chkDurationExact.Size = new Size( 97, 19 );
			this.chkDurationExact.TabIndex = 4; // 
			// chkFinished
			// 
			this.chkFinished.Location = new Point( 36, 99 ); this.chkFinished.Name = "chkFinished";
			this.chkFinished.Properties.Caption = "Finished"; this.chkFinished.Size = new Size( 65, 19 );
			this.chkFinished.TabIndex = 3; // 
			// chkStarted
			// 
			this.chkStarted.Location = new Point( 36, 76 ); this.chkStarted.Name = "chkStarted";
			this.chkStarted.Properties.Caption = "Started";
			this.chkStarted.Size = new Size( 62, 19 ); this.chkStarted.TabIndex = 2; // 
			// chkTaskNickname
			// 
			this.chkTaskNickname.Location = new Point( 36, 53 ); this.chkTaskNickname.Name = "chkTaskNickname";
			this.chkTaskNickname.Properties.Caption = "Project nickname"; this.chkTaskNickname.Size = new Size( 112, 19 );
			this.chkTaskNickname.TabIndex = 1; // 
			// CopyWorkItemsToClipboardCls
			// 
			this.AutoScaleDimensions = new SizeF( 6F, 13F ); this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size( 374, 336 ); this.Controls.Add( this.gbColumns ); this.Controls.Add( this.groupBox2 );
			this.Controls.Add( this.groupBox1 ); this.Name = "CopyWorkItemsToClipboardCls";
			this.Text = "Copy Tasks to Clipboard"; this.Controls.SetChildIndex( this.groupBox1, 0 );
			this.Controls.SetChildIndex( this.groupBox2, 0 ); this.Controls.SetChildIndex( this.gbColumns, 0 ); this.groupBox1.ResumeLayout( false );
			this.groupBox1.PerformLayout(); this.groupBox2.ResumeLayout( false ); this.groupBox2.PerformLayout(); this.gbColumns.ResumeLayout( false );
			(( (System.ComponentModel.ISupportInitialize) (this.chkEvidence.Properties))).EndInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkRate.Properties))).EndInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkDescription.Properties))).EndInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkInvoiced.Properties))).EndInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkValueQnt.Properties))).EndInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkValueExact.Properties))).EndInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkTaskPath.Properties))).EndInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkDurationQnt.Properties))).EndInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkDurationExact.Properties))).EndInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkFinished.Properties))).EndInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkStarted.Properties))).EndInit();
			(( (System.ComponentModel.ISupportInitialize) (this.chkTaskNickname.Properties))).EndInit();
			this.ResumeLayout( false ); }

		#endregion
	}
}
