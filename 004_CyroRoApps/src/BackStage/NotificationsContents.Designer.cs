namespace CyroRo.Apps.BackStage
{
    partial class NotificationsContents 
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationsContents));
            this.listNotifications = new Soldetix.Builder.Framework.DvExpress.ReportListView();
            this.tcIcon1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemPicture = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.tcIcon2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcInfo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemAdvancedText = new Soldetix.Builder.Framework.DvExpress.RepositoryItemAdvancedTextEdit();
            this.imagesType = new DevExpress.Utils.ImageCollection();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnDismissAll = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.imagesAck = new DevExpress.Utils.ImageCollection();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.popupExceptionInfo = new DevExpress.XtraEditors.PopupContainerControl();
            this.labelExceptionInfo = new DevExpress.XtraEditors.LabelControl();
            this.lblLongInfo = new DevExpress.XtraEditors.LabelControl();
            this.lblShortInfo = new DevExpress.XtraEditors.LabelControl();
            this.lblOccurred = new DevExpress.XtraEditors.LabelControl();
            this.labelLongInfo = new DevExpress.XtraEditors.LabelControl();
            this.labelShortInfo = new DevExpress.XtraEditors.LabelControl();
            this.labelOccurred = new DevExpress.XtraEditors.LabelControl();
            this.btnShowException = new DevExpress.XtraEditors.PopupContainerEdit();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.listNotifications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemAdvancedText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesType)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesAck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupExceptionInfo)).BeginInit();
            this.popupExceptionInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnShowException.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // listNotifications
            // 
            this.listNotifications.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tcIcon1,
            this.tcIcon2,
            this.tcInfo});
            this.listNotifications.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listNotifications.Location = new System.Drawing.Point(0, 40);
            this.listNotifications.Name = "listNotifications";
            this.listNotifications.OptionsView.AutoWidth = false;
            this.listNotifications.OptionsView.ShowIndicator = false;
            this.listNotifications.OptionsView.ShowRoot = false;
            this.listNotifications.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemAdvancedText,
            this.repositoryItemPicture});
            this.listNotifications.Size = new System.Drawing.Size(700, 221);
            this.listNotifications.TabIndex = 1;
            this.listNotifications.OpenRecord += new System.EventHandler<Soldetix.Builder.Framework.DvExpress.OpenRecordEventArgs>(this.listNotifications_OpenRecord);
            this.listNotifications.DeleteRecord += new System.EventHandler(this.listNotifications_DeleteRecord);
            this.listNotifications.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.listNotifications_FocusedNodeChanged);
            // 
            // tcIcon1
            // 
            this.tcIcon1.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.tcIcon1.ColumnEdit = this.repositoryItemPicture;
            this.tcIcon1.Name = "tcIcon1";
            this.tcIcon1.OptionsColumn.AllowFocus = false;
            this.tcIcon1.OptionsColumn.AllowMove = false;
            this.tcIcon1.OptionsColumn.AllowSize = false;
            this.tcIcon1.OptionsColumn.AllowSort = false;
            this.tcIcon1.OptionsColumn.FixedWidth = true;
            this.tcIcon1.Visible = true;
            this.tcIcon1.VisibleIndex = 0;
            this.tcIcon1.Width = 1000;
            // 
            // repositoryItemPicture
            // 
            this.repositoryItemPicture.Name = "repositoryItemPicture";
            // 
            // tcIcon2
            // 
            this.tcIcon2.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.tcIcon2.ColumnEdit = this.repositoryItemPicture;
            this.tcIcon2.Name = "tcIcon2";
            this.tcIcon2.OptionsColumn.AllowFocus = false;
            this.tcIcon2.OptionsColumn.AllowMove = false;
            this.tcIcon2.OptionsColumn.AllowSize = false;
            this.tcIcon2.OptionsColumn.AllowSort = false;
            this.tcIcon2.OptionsColumn.FixedWidth = true;
            this.tcIcon2.Visible = true;
            this.tcIcon2.VisibleIndex = 1;
            // 
            // tcInfo
            // 
            this.tcInfo.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.tcInfo.Caption = "Notification";
            this.tcInfo.ColumnEdit = this.repositoryItemAdvancedText;
            this.tcInfo.FieldName = "Notification";
            this.tcInfo.MinWidth = 16;
            this.tcInfo.Name = "tcInfo";
            this.tcInfo.OptionsColumn.AllowFocus = false;
            this.tcInfo.OptionsColumn.AllowMove = false;
            this.tcInfo.OptionsColumn.AllowSize = false;
            this.tcInfo.OptionsColumn.AllowSort = false;
            this.tcInfo.OptionsColumn.FixedWidth = true;
            this.tcInfo.Tag = 1;
            this.tcInfo.Visible = true;
            this.tcInfo.VisibleIndex = 2;
            this.tcInfo.Width = 1000;
            // 
            // repositoryItemAdvancedText
            // 
            this.repositoryItemAdvancedText.AutoHeight = false;
            this.repositoryItemAdvancedText.Name = "repositoryItemAdvancedText";
            // 
            // imagesType
            // 
            this.imagesType.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imagesType.ImageStream")));
            this.imagesType.InsertImage(Properties.Resources.StatusAnnotationsInformation12, "StatusAnnotationsInformation12", typeof(CyroRo.Apps.Properties.Resources), 0);
            this.imagesType.Images.SetKeyName(0, "StatusAnnotationsInformation12");
            this.imagesType.InsertImage(Properties.Resources.StatusAnnotationsWarning12, "StatusAnnotationsWarning12", typeof(CyroRo.Apps.Properties.Resources), 1);
            this.imagesType.Images.SetKeyName(1, "StatusAnnotationsWarning12");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnDismissAll);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(700, 40);
            this.panel1.TabIndex = 0;
            // 
            // btnDismissAll
            // 
            this.btnDismissAll.Location = new System.Drawing.Point(240, 0);
            this.btnDismissAll.Name = "btnDismissAll";
            this.btnDismissAll.Size = new System.Drawing.Size(140, 23);
            this.btnDismissAll.TabIndex = 3;
            this.btnDismissAll.Text = "Dismiss All Notifications";
            this.btnDismissAll.Click += new System.EventHandler(this.btnDismissAll_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(30, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(171, 24);
            this.label1.TabIndex = 2;
            this.label1.Text = "Del - delete individual notfications\r\nDouble click - mark notification read ";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::CyroRo.Apps.Properties.Resources.info12;
            this.pictureBox1.Location = new System.Drawing.Point(12, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(12, 12);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // imagesAck
            // 
            this.imagesAck.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imagesAck.ImageStream")));
            this.imagesAck.InsertImage(Properties.Resources.MessagesNone12, "MessagesNone12", typeof(CyroRo.Apps.Properties.Resources), 0);
            this.imagesAck.Images.SetKeyName(0, "MessagesNone12");
            this.imagesAck.InsertImage(Properties.Resources.MessagesYes12, "MessagesYes12", typeof(CyroRo.Apps.Properties.Resources), 1);
            this.imagesAck.Images.SetKeyName(1, "MessagesYes12");
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.popupExceptionInfo);
            this.groupControl1.Controls.Add(this.lblLongInfo);
            this.groupControl1.Controls.Add(this.lblShortInfo);
            this.groupControl1.Controls.Add(this.lblOccurred);
            this.groupControl1.Controls.Add(this.labelLongInfo);
            this.groupControl1.Controls.Add(this.labelShortInfo);
            this.groupControl1.Controls.Add(this.labelOccurred);
            this.groupControl1.Controls.Add(this.btnShowException);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupControl1.Location = new System.Drawing.Point(0, 271);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(700, 135);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "Notification details";
            // 
            // popupExceptionInfo
            // 
            this.popupExceptionInfo.Controls.Add(this.labelExceptionInfo);
            this.popupExceptionInfo.Location = new System.Drawing.Point(228, 29);
            this.popupExceptionInfo.Name = "popupExceptionInfo";
            this.popupExceptionInfo.Size = new System.Drawing.Size(450, 100);
            this.popupExceptionInfo.TabIndex = 8;
            // 
            // labelExceptionInfo
            // 
            this.labelExceptionInfo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelExceptionInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelExceptionInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelExceptionInfo.Location = new System.Drawing.Point(0, 0);
            this.labelExceptionInfo.Name = "labelExceptionInfo";
            this.labelExceptionInfo.Padding = new System.Windows.Forms.Padding(5);
            this.labelExceptionInfo.Size = new System.Drawing.Size(450, 100);
            this.labelExceptionInfo.TabIndex = 0;
            this.labelExceptionInfo.Text = "...";
            this.labelExceptionInfo.UseMnemonic = false;
            // 
            // lblLongInfo
            // 
            this.lblLongInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLongInfo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblLongInfo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblLongInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLongInfo.Location = new System.Drawing.Point(86, 68);
            this.lblLongInfo.Name = "lblLongInfo";
            this.lblLongInfo.Size = new System.Drawing.Size(592, 29);
            this.lblLongInfo.TabIndex = 5;
            this.lblLongInfo.Text = "...";
            // 
            // lblShortInfo
            // 
            this.lblShortInfo.Location = new System.Drawing.Point(86, 49);
            this.lblShortInfo.Name = "lblShortInfo";
            this.lblShortInfo.Size = new System.Drawing.Size(12, 13);
            this.lblShortInfo.TabIndex = 4;
            this.lblShortInfo.Text = "...";
            // 
            // lblOccurred
            // 
            this.lblOccurred.Location = new System.Drawing.Point(86, 29);
            this.lblOccurred.Name = "lblOccurred";
            this.lblOccurred.Size = new System.Drawing.Size(12, 13);
            this.lblOccurred.TabIndex = 3;
            this.lblOccurred.Text = "...";
            // 
            // labelLongInfo
            // 
            this.labelLongInfo.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelLongInfo.Location = new System.Drawing.Point(15, 68);
            this.labelLongInfo.Name = "labelLongInfo";
            this.labelLongInfo.Size = new System.Drawing.Size(54, 13);
            this.labelLongInfo.TabIndex = 2;
            this.labelLongInfo.Text = "Long info:";
            // 
            // labelShortInfo
            // 
            this.labelShortInfo.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelShortInfo.Location = new System.Drawing.Point(15, 49);
            this.labelShortInfo.Name = "labelShortInfo";
            this.labelShortInfo.Size = new System.Drawing.Size(58, 13);
            this.labelShortInfo.TabIndex = 1;
            this.labelShortInfo.Text = "Short info:";
            // 
            // labelOccurred
            // 
            this.labelOccurred.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelOccurred.Location = new System.Drawing.Point(15, 29);
            this.labelOccurred.Name = "labelOccurred";
            this.labelOccurred.Size = new System.Drawing.Size(54, 13);
            this.labelOccurred.TabIndex = 0;
            this.labelOccurred.Text = "Occurred:";
            // 
            // btnShowException
            // 
            this.btnShowException.EditValue = "Show Exception";
            this.btnShowException.Location = new System.Drawing.Point(12, 105);
            this.btnShowException.Name = "btnShowException";
            this.btnShowException.Properties.Appearance.Options.UseTextOptions = true;
            this.btnShowException.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.btnShowException.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.btnShowException.Size = new System.Drawing.Size(128, 20);
            this.btnShowException.TabIndex = 7;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 261);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(700, 10);
            this.panel2.TabIndex = 0;
            // 
            // NotificationsContents
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.listNotifications);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.panel1);
            this.Name = "NotificationsContents";
            this.Size = new System.Drawing.Size(700, 406);
            ((System.ComponentModel.ISupportInitialize)(this.listNotifications)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemAdvancedText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesType)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesAck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupExceptionInfo)).EndInit();
            this.popupExceptionInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnShowException.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Soldetix.Builder.Framework.DvExpress.ReportListView listNotifications;
		private System.Windows.Forms.Panel panel1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tcInfo;
		private DevExpress.Utils.ImageCollection imagesType;
		private Soldetix.Builder.Framework.DvExpress.RepositoryItemAdvancedTextEdit repositoryItemAdvancedText;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tcIcon1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tcIcon2;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPicture;
		private DevExpress.Utils.ImageCollection imagesAck;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.SimpleButton btnDismissAll;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraEditors.LabelControl labelLongInfo;
		private DevExpress.XtraEditors.LabelControl labelShortInfo;
		private DevExpress.XtraEditors.LabelControl labelOccurred;
		private DevExpress.XtraEditors.LabelControl lblLongInfo;
		private DevExpress.XtraEditors.LabelControl lblShortInfo;
		private DevExpress.XtraEditors.LabelControl lblOccurred;
		private DevExpress.XtraEditors.PopupContainerEdit btnShowException;
		private DevExpress.XtraEditors.PopupContainerControl popupExceptionInfo;
		private DevExpress.XtraEditors.LabelControl labelExceptionInfo;
	}
}
