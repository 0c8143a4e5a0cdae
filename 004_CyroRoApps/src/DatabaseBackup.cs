/*
 * Shows the open database's location, GUID and identifier read-only, lets the user pick a backup
 * file, and writes a backup to it. The constructor builds the controls and fills the database
 * fields. Choosing a file in the save dialog copies its path into the location box and re-checks
 * whether Backup may be pressed. Pressing Backup runs the backup through OpExecutor, which reports
 * progress to the bar through SetProgress, and then closes the dialog.
 */
using System;
using System.Windows.Forms;

using Soldetix.Auriga.Db.Inter;
using Soldetix.Builder.Framework;
using Soldetix.Builder.Framework.Components;
using Soldetix.Builder.Framework.DvExpress;
using Soldetix.Builder.Framework.Forms;
using Soldetix.Builder.ServicesUI.WinTools;
using Soldetix.Auriga.Bs.Core.Extensions;
using CyroRo.Server;
using CyroRo.Server.DbManager;

namespace CyroRo.Apps
{
    public partial class DatabaseBackup : DialogBoxEx
    {
        public DatabaseBackup()
        {
            InitializeComponent();

            // Runs after InitializeComponent because it writes into the text boxes that call
            // creates.
            InitFields();
        }

        void InitFields()
        {
            IDtoDatabase dtoDatabase = StandardOperations.Database.GetInfo();

            tbDbLocation.Text = ClientCtx.SLink.DbLocation;
            tbDbGuid.Text = dtoDatabase.DbGuid.ToString();
            tbDbIdent.Text = dtoDatabase.DbSid;

            // The backup location is still empty here, so this starts the dialog with Backup
            // disabled.
            onFileChanged();
        }

        private void btnSaveDbFile_Click(object sender, EventArgs e)
        {
            string edited_loc;

            // If the save dialog does not return true, the current location and the button state
            // stay as they were.
            if (!DialogBoxCenter.StandardDialog(new SaveBackupFile(), out edited_loc))
                return;

            tbBackupLocation.Text = edited_loc;

            onFileChanged();
        }

        void onFileChanged()
        {
            // Backup is enabled only while the location text passes IsRegular.
            btnOk.Enabled = tbBackupLocation.Text.IsRegular();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(tbBackupLocation.Text))
            {
                PerformBackup(tbBackupLocation.Text);
            }
        }

        /// <summary>
        /// Passed to BkpBackup.Backup as its progress callback.
        /// </summary>
        void SetProgress(int value)
        {
            backupProgressBar.EditValue = value;
            // Update repaints the bar right away instead of waiting for a later paint message, so
            // each value shows during the backup.
            backupProgressBar.Update();
        }

        void PerformBackup(string strBackupLocation)
        {
            backupProgressBar.EditValue = 0;

            // The success message appears only once Backup has returned and the BkpBackup has been
            // disposed; the failure text is handed to ExecuteAny.
            OpExecutor.ExecuteAny(() =>
            {
                using (var backup = new BkpBackup())
                {
                    backup.Backup(ClientCtx.SLink.GetDatabase(), strBackupLocation, SetProgress);

                    SetProgress(100);
                }

                DialogBoxUI.TextInfo(ttSuccess.ResText);
            }, ttFailure.ResText);

            // Runs once ExecuteAny has returned, on success or on failure.
            Close();
        }

        protected override Belsavo.Help.BelsavoHelpId HelpContextId() { return Belsavo.Help.BelsavoHelpId.UMI18_DbBackup; }

        #region WinFormsAutoCode

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbGeneral = new System.Windows.Forms.GroupBox();
            this.tbDbIdent = new DevExpress.XtraEditors.TextEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.tbDbGuid = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.tbDbLocation = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.gbPassword = new System.Windows.Forms.GroupBox();
            this.backupProgressBar = new DevExpress.XtraEditors.ProgressBarControl();
            this.btnSaveDbFile = new System.Windows.Forms.Button();
            this.tbBackupLocation = new DevExpress.XtraEditors.TextEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.ttFailure = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.ttSuccess = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.gbGeneral.SuspendLayout();
            this.gbPassword.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOk.Text = "Backup";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gbGeneral
            // 
            this.gbGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.gbGeneral.Controls.Add(this.tbDbIdent);
            this.gbGeneral.Controls.Add(this.label3);
            this.gbGeneral.Controls.Add(this.tbDbGuid);
            this.gbGeneral.Controls.Add(this.label2);
            this.gbGeneral.Controls.Add(this.tbDbLocation);
            this.gbGeneral.Controls.Add(this.label1);
            this.gbGeneral.Location = new System.Drawing.Point(12, 12);
            this.gbGeneral.Name = "gbGeneral";
            this.gbGeneral.Size = new System.Drawing.Size(442, 116);
            this.gbGeneral.TabIndex = 0;
            this.gbGeneral.TabStop = false;
            this.gbGeneral.Text = "Database Properties";
            // 
            // tbDbIdent
            // 
            this.tbDbIdent.Location = new System.Drawing.Point(137, 80);
            this.tbDbIdent.Name = "tbDbIdent";
            this.tbDbIdent.Properties.ReadOnly = true;
            this.tbDbIdent.Size = new System.Drawing.Size(293, 21);
            this.tbDbIdent.TabIndex = 5;
            this.tbDbIdent.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 83);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(102, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Database identifier:";
            // 
            // tbDbGuid
            // 
            this.tbDbGuid.Location = new System.Drawing.Point(137, 55);
            this.tbDbGuid.Name = "tbDbGuid";
            this.tbDbGuid.Properties.ReadOnly = true;
            this.tbDbGuid.Size = new System.Drawing.Size(293, 21);
            this.tbDbGuid.TabIndex = 3;
            this.tbDbGuid.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Database GUID:";
            // 
            // tbDbLocation
            // 
            this.tbDbLocation.Location = new System.Drawing.Point(137, 30);
            this.tbDbLocation.Name = "tbDbLocation";
            this.tbDbLocation.Properties.ReadOnly = true;
            this.tbDbLocation.Size = new System.Drawing.Size(293, 21);
            this.tbDbLocation.TabIndex = 1;
            this.tbDbLocation.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Database location:";
            // 
            // gbPassword
            // 
            this.gbPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.gbPassword.Controls.Add(this.backupProgressBar);
            this.gbPassword.Controls.Add(this.btnSaveDbFile);
            this.gbPassword.Controls.Add(this.tbBackupLocation);
            this.gbPassword.Controls.Add(this.label4);
            this.gbPassword.Location = new System.Drawing.Point(12, 134);
            this.gbPassword.Name = "gbPassword";
            this.gbPassword.Size = new System.Drawing.Size(442, 105);
            this.gbPassword.TabIndex = 1;
            this.gbPassword.TabStop = false;
            this.gbPassword.Text = "Database Backup";
            // 
            // backupProgressBar
            // 
            this.backupProgressBar.Location = new System.Drawing.Point(15, 63);
            this.backupProgressBar.Name = "backupProgressBar";
            this.backupProgressBar.Size = new System.Drawing.Size(413, 23);
            this.backupProgressBar.Properties.Step = 5;
            this.backupProgressBar.TabIndex = 6;
            // 
            // btnSaveDbFile
            // 
            this.btnSaveDbFile.Image = global::CyroRo.Apps.Properties.Resources.FolderOpen;
            this.btnSaveDbFile.Location = new System.Drawing.Point(393, 30);
            this.btnSaveDbFile.Name = "btnSaveDbFile";
            this.btnSaveDbFile.Size = new System.Drawing.Size(35, 23);
            this.btnSaveDbFile.TabIndex = 5;
            this.btnSaveDbFile.UseVisualStyleBackColor = true;
            this.btnSaveDbFile.Click += new System.EventHandler(this.btnSaveDbFile_Click);
            // 
            // tbBackupLocation
            // 
            this.tbBackupLocation.Location = new System.Drawing.Point(103, 32);
            this.tbBackupLocation.Name = "tbBackupLocation";
            this.tbBackupLocation.Properties.ReadOnly = true;
            this.tbBackupLocation.Size = new System.Drawing.Size(284, 21);
            this.tbBackupLocation.TabIndex = 4;
            this.tbBackupLocation.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(85, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Backup location:";
            // 
            // ttFailure
            // 
            this.ttFailure.ResText = "Backup of database failed.";
            // 
            // ttSuccess
            // 
            this.ttSuccess.ResText = "The database has been successfully backed up.";
            // 
            // DatabaseBackup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(466, 298);
            this.Controls.Add(this.gbPassword);
            this.Controls.Add(this.gbGeneral);
            this.Name = "DatabaseBackup";
            this.Text = "Database Backup";
            this.Controls.SetChildIndex(this.gbGeneral, 0);
            this.Controls.SetChildIndex(this.gbPassword, 0);
            this.gbGeneral.ResumeLayout(false);
            this.gbGeneral.PerformLayout();
            this.gbPassword.ResumeLayout(false);
            this.gbPassword.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbGeneral;
        private DevExpress.XtraEditors.TextEdit tbDbIdent;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.TextEdit tbDbGuid;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.TextEdit tbDbLocation;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// In this form the group holds the backup location, the browse button and the progress
        /// bar.
        /// </summary>
        private System.Windows.Forms.GroupBox gbPassword;
        private System.Windows.Forms.Button btnSaveDbFile;
        private DevExpress.XtraEditors.TextEdit tbBackupLocation;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.ProgressBarControl backupProgressBar;
        private Soldetix.Builder.Framework.Components.TextTranslator ttFailure;
        private Soldetix.Builder.Framework.Components.TextTranslator ttSuccess;
        #endregion
    }
}
