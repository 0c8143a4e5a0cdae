/*
 * A two-step dialog that restores a backup into a database. Initialize shows the target database
 * path and the backup file. The first Continue click opens the database for restore, reads the
 * backup header into the preview panel and switches to that panel. The second click reads the data
 * with progress feedback, reports success and closes with OK. The restore and database handles
 * from the first click stay in fields until the form is disposed.
 */
namespace CyroRo.Apps
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using Soldetix.Auriga.Bs.Tools;
    using Soldetix.Auriga.Db.Inter;
    using Soldetix.Builder.Framework.Forms;
    using Soldetix.Builder.ServicesUI.WinTools;
    using Belsavo.Help;
    using CyroRo.Server.DbManager;

    public class DatabaseRestore : DialogBoxEx
    {
        /// <summary>
        /// Set by Initialize. prefetchHeader reads Location, PasswordTxt and RestoreFile from it,
        /// so Initialize must run before the first Continue click.
        /// </summary>
        private DatabaseCreatorInfo dcInfo;
        /// <summary>
        /// Null until the first Continue click. performContinue checks whether it is null to choose
        /// between the header step and the data step.
        /// </summary>
        private BkpRestore restore;
        private IDbaDatabase database;

        public DatabaseRestore()
        {
            this.InitializeComponent();
            // The Disposed handler releases the restore and database handles, which are not held
            // in the designer's components container.
            this.Disposed += this.DatabaseRestore_Disposed;
        }

        private void DatabaseRestore_Disposed(object sender, EventArgs e)
        {
            Disposer.Dispose(ref this.restore);
            Disposer.Dispose(ref this.database);
        }

        internal void Initialize(DatabaseCreatorInfo pDcInfo)
        {
            this.dcInfo = pDcInfo;

            this.tbDatabaseLocation.Text = pDcInfo.Location;
            this.tbBackupLocation.Text = pDcInfo.RestoreFile;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.performContinue();
        }

        private void performContinue()
        {
            // On the first click restore is null, so only the header is read. The button's
            // DialogResult is None, so the dialog stays open for a second click.
            if (this.restore == null)
            {
                this.prefetchHeader();
                return;
            }

            this.performRestore();
        }

        private void performRestore()
        {
            // Each progress value is written to the bar, and Update repaints it at once so
            // progress shows while this click handler keeps the UI thread busy.
            this.restore.ReadData(p =>
                                  {
                                      this.progressRestore.EditValue = p;
                                      this.progressRestore.Update();
                                  });

            DialogBoxUI.TextInfo(TextResx.RestoreFromBackupOk);

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void prefetchHeader()
        {
            // The database is opened first because Init needs that open handle together with the
            // backup file path.
            this.database = ClientCtx.SLink.OpenForRestore(this.dcInfo.Location, this.dcInfo.PasswordTxt);

            this.restore = new BkpRestore();
            this.restore.Init(this.database, this.dcInfo.RestoreFile);
            BkpRestore.Header header = this.restore.ReadHeader();

            this.headerDateTaken.Text = FormattingCenter.Date.Format(header.Time);
            this.headerLocation.Text = header.Location;
            this.headerGuid.Text = header.Guid;
            this.headerLicense.Text = header.Level;
            this.headerSid.Text = header.SID;
            this.headerTasks.Text = header.NoTasks.ToString();
            this.headerVersion.Text = header.Version;
            this.headerWorkItems.Text = header.NoWorkItems.ToString();

            // Both panels fill the same area, so hiding one and showing the other swaps the
            // visible step.
            this.panelWelcome.Visible = false;
            this.panelPreview.Visible = true;
        }

        /// <summary>
        /// Links the dialog's help button to the database restore maintenance topic.
        /// </summary>
        protected override BelsavoHelpId HelpContextId() => BelsavoHelpId.ProjMaintenanceDbRestore;

        #region Dispose

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseRestore));
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.tbDatabaseLocation = new DevExpress.XtraEditors.TextEdit();
            this.panelWelcome = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbBackupLocation = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new DevExpress.XtraEditors.LabelControl();
            this.label3 = new DevExpress.XtraEditors.LabelControl();
            this.panelPreview = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.headerDateTaken = new DevExpress.XtraEditors.TextEdit();
            this.label12 = new DevExpress.XtraEditors.LabelControl();
            this.label11 = new DevExpress.XtraEditors.LabelControl();
            this.progressRestore = new DevExpress.XtraEditors.ProgressBarControl();
            this.headerWorkItems = new DevExpress.XtraEditors.TextEdit();
            this.label10 = new DevExpress.XtraEditors.LabelControl();
            this.headerTasks = new DevExpress.XtraEditors.TextEdit();
            this.label9 = new DevExpress.XtraEditors.LabelControl();
            this.headerLicense = new DevExpress.XtraEditors.TextEdit();
            this.label8 = new DevExpress.XtraEditors.LabelControl();
            this.headerVersion = new DevExpress.XtraEditors.TextEdit();
            this.label7 = new DevExpress.XtraEditors.LabelControl();
            this.headerSid = new DevExpress.XtraEditors.TextEdit();
            this.label6 = new DevExpress.XtraEditors.LabelControl();
            this.headerGuid = new DevExpress.XtraEditors.TextEdit();
            this.label5 = new DevExpress.XtraEditors.LabelControl();
            this.headerLocation = new DevExpress.XtraEditors.TextEdit();
            this.label4 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.tbDatabaseLocation.Properties)).BeginInit();
            this.panelWelcome.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbBackupLocation.Properties)).BeginInit();
            this.panelPreview.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.headerDateTaken.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressRestore.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerWorkItems.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerTasks.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerLicense.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerVersion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerSid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerGuid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerLocation.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOk.Location = new System.Drawing.Point(153, 12);
            this.btnOk.Text = "Continue";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(238, 12);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(21, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(301, 13);
            this.label1.TabIndex = 1002;
            this.label1.Text = "A database has been created for you at the following location:";
            // 
            // tbDatabaseLocation
            // 
            this.tbDatabaseLocation.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.tbDatabaseLocation.Location = new System.Drawing.Point(21, 48);
            this.tbDatabaseLocation.Name = "tbDatabaseLocation";
            this.tbDatabaseLocation.Properties.ReadOnly = true;
            this.tbDatabaseLocation.Size = new System.Drawing.Size(407, 20);
            this.tbDatabaseLocation.TabIndex = 1003;
            this.tbDatabaseLocation.TabStop = false;
            // 
            // panelWelcome
            // 
            this.panelWelcome.Controls.Add(this.groupBox1);
            this.panelWelcome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWelcome.Location = new System.Drawing.Point(0, 0);
            this.panelWelcome.Name = "panelWelcome";
            this.panelWelcome.Padding = new System.Windows.Forms.Padding(7);
            this.panelWelcome.Size = new System.Drawing.Size(466, 224);
            this.panelWelcome.TabIndex = 1004;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbDatabaseLocation);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbBackupLocation);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(7, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(452, 210);
            this.groupBox1.TabIndex = 1007;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Restore overview";
            // 
            // tbBackupLocation
            // 
            this.tbBackupLocation.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.tbBackupLocation.Location = new System.Drawing.Point(21, 95);
            this.tbBackupLocation.Name = "tbBackupLocation";
            this.tbBackupLocation.Properties.ReadOnly = true;
            this.tbBackupLocation.Size = new System.Drawing.Size(407, 20);
            this.tbBackupLocation.TabIndex = 1005;
            this.tbBackupLocation.TabStop = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(21, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(379, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Now it is going to be populated with data coming from the following backup file:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(21, 132);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(360, 52);
            this.label3.TabIndex = 1006;
            this.label3.Text = resources.GetString("label3.Text");
            // 
            // panelPreview
            // 
            this.panelPreview.Controls.Add(this.groupBox2);
            this.panelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPreview.Location = new System.Drawing.Point(0, 0);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.Padding = new System.Windows.Forms.Padding(7);
            this.panelPreview.Size = new System.Drawing.Size(466, 224);
            this.panelPreview.TabIndex = 1007;
            this.panelPreview.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.headerDateTaken);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.progressRestore);
            this.groupBox2.Controls.Add(this.headerWorkItems);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.headerTasks);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.headerLicense);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.headerVersion);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.headerSid);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.headerGuid);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.headerLocation);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(7, 7);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(452, 210);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Oryginal database details";
            // 
            // headerDateTaken
            // 
            this.headerDateTaken.Location = new System.Drawing.Point(325, 79);
            this.headerDateTaken.Name = "headerDateTaken";
            this.headerDateTaken.Properties.Appearance.Options.UseTextOptions = true;
            this.headerDateTaken.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.headerDateTaken.Properties.ReadOnly = true;
            this.headerDateTaken.Size = new System.Drawing.Size(121, 20);
            this.headerDateTaken.TabIndex = 10;
            this.headerDateTaken.TabStop = false;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(205, 82);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(81, 13);
            this.label12.TabIndex = 9;
            this.label12.Text = "Backup taken at:";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(7, 164);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(212, 13);
            this.label11.TabIndex = 15;
            this.label11.Text = "Click Continue to proceed with data restore.";
            // 
            // progressRestore
            // 
            this.progressRestore.Location = new System.Drawing.Point(6, 181);
            this.progressRestore.Name = "progressRestore";
            this.progressRestore.Size = new System.Drawing.Size(440, 23);
            this.progressRestore.TabIndex = 16;
            // 
            // headerWorkItems
            // 
            this.headerWorkItems.Location = new System.Drawing.Point(325, 129);
            this.headerWorkItems.Name = "headerWorkItems";
            this.headerWorkItems.Properties.Appearance.Options.UseTextOptions = true;
            this.headerWorkItems.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.headerWorkItems.Properties.ReadOnly = true;
            this.headerWorkItems.Size = new System.Drawing.Size(121, 20);
            this.headerWorkItems.TabIndex = 14;
            this.headerWorkItems.TabStop = false;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(205, 132);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(82, 13);
            this.label10.TabIndex = 13;
            this.label10.Text = "Number of tasks:";
            // 
            // headerTasks
            // 
            this.headerTasks.Location = new System.Drawing.Point(325, 104);
            this.headerTasks.Name = "headerTasks";
            this.headerTasks.Properties.Appearance.Options.UseTextOptions = true;
            this.headerTasks.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.headerTasks.Properties.ReadOnly = true;
            this.headerTasks.Size = new System.Drawing.Size(121, 20);
            this.headerTasks.TabIndex = 12;
            this.headerTasks.TabStop = false;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(205, 107);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(96, 13);
            this.label9.TabIndex = 11;
            this.label9.Text = "Number of projects:";
            // 
            // headerLicense
            // 
            this.headerLicense.Location = new System.Drawing.Point(88, 129);
            this.headerLicense.Name = "headerLicense";
            this.headerLicense.Properties.ReadOnly = true;
            this.headerLicense.Size = new System.Drawing.Size(90, 20);
            this.headerLicense.TabIndex = 8;
            this.headerLicense.TabStop = false;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(18, 132);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(39, 13);
            this.label8.TabIndex = 7;
            this.label8.Text = "License:";
            // 
            // headerVersion
            // 
            this.headerVersion.Location = new System.Drawing.Point(88, 104);
            this.headerVersion.Name = "headerVersion";
            this.headerVersion.Properties.ReadOnly = true;
            this.headerVersion.Size = new System.Drawing.Size(90, 20);
            this.headerVersion.TabIndex = 6;
            this.headerVersion.TabStop = false;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(18, 107);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(39, 13);
            this.label7.TabIndex = 5;
            this.label7.Text = "Version:";
            // 
            // headerSid
            // 
            this.headerSid.Location = new System.Drawing.Point(88, 79);
            this.headerSid.Name = "headerSid";
            this.headerSid.Properties.ReadOnly = true;
            this.headerSid.Size = new System.Drawing.Size(90, 20);
            this.headerSid.TabIndex = 4;
            this.headerSid.TabStop = false;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(18, 82);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(21, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "SID:";
            // 
            // headerGuid
            // 
            this.headerGuid.Location = new System.Drawing.Point(88, 54);
            this.headerGuid.Name = "headerGuid";
            this.headerGuid.Properties.ReadOnly = true;
            this.headerGuid.Size = new System.Drawing.Size(358, 20);
            this.headerGuid.TabIndex = 3;
            this.headerGuid.TabStop = false;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(18, 57);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "GUID:";
            // 
            // headerLocation
            // 
            this.headerLocation.Location = new System.Drawing.Point(88, 29);
            this.headerLocation.Name = "headerLocation";
            this.headerLocation.Properties.ReadOnly = true;
            this.headerLocation.Size = new System.Drawing.Size(358, 20);
            this.headerLocation.TabIndex = 1;
            this.headerLocation.TabStop = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(18, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Location:";
            // 
            // DatabaseRestore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(466, 272);
            this.Controls.Add(this.panelPreview);
            this.Controls.Add(this.panelWelcome);
            this.Name = "DatabaseRestore";
            this.Text = "Database Restore";
            this.Controls.SetChildIndex(this.panelWelcome, 0);
            this.Controls.SetChildIndex(this.panelPreview, 0);
            ((System.ComponentModel.ISupportInitialize)(this.tbDatabaseLocation.Properties)).EndInit();
            this.panelWelcome.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbBackupLocation.Properties)).EndInit();
            this.panelPreview.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.headerDateTaken.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressRestore.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerWorkItems.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerTasks.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerLicense.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerVersion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerSid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerGuid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerLocation.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #region Field menu

        private IContainer components;
        private LabelControl label1;
        private LabelControl label2;
        private LabelControl label3;
        private LabelControl label4;
        private LabelControl label5;
        private LabelControl label6;
        private LabelControl label7;
        private LabelControl label8;
        private LabelControl label9;
        private LabelControl label10;
        private LabelControl label11;
        private LabelControl label12;
        private TextEdit tbDatabaseLocation;
        private TextEdit tbBackupLocation;
        private TextEdit headerLocation;
        private TextEdit headerGuid;
        private TextEdit headerSid;
        private TextEdit headerVersion;
        private TextEdit headerLicense;
        private TextEdit headerTasks;
        private TextEdit headerWorkItems;
        private Panel panelWelcome;
        private Panel panelPreview;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private TextEdit headerDateTaken;
        private ProgressBarControl progressRestore;
        #endregion

        #endregion
    }
}
