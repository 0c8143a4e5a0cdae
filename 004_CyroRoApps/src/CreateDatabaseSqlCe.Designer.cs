namespace CyroRo.Apps
{
    partial class CreateDatabaseSqlCe
    {
        private System.ComponentModel.IContainer components = null;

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
            this.label1 = new System.Windows.Forms.Label();
            this.tbDbLocation = new DevExpress.XtraEditors.TextEdit();
            this.btnSaveDbFile = new DevExpress.XtraEditors.SimpleButton();
            this.label2 = new System.Windows.Forms.Label();
            this.tbDbIdent = new DevExpress.XtraEditors.TextEdit();
            this.chkPassword = new DevExpress.XtraEditors.CheckEdit();
            this.tbDbPassword = new DevExpress.XtraEditors.TextEdit();
            this.tbDbPasswordRp = new DevExpress.XtraEditors.TextEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.chkRestoreBackup = new DevExpress.XtraEditors.CheckEdit();
            this.btnRestoreBackup = new DevExpress.XtraEditors.SimpleButton();
            this.tbBackupLocation = new DevExpress.XtraEditors.TextEdit();
            this.panelRestore = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.tbDbLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDbIdent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDbPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDbPasswordRp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRestoreBackup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbBackupLocation.Properties)).BeginInit();
            this.panelRestore.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOk.Location = new System.Drawing.Point(159, 12);
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(244, 12);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Database location:";
            // 
            // tbDbLocation
            // 
            this.tbDbLocation.Location = new System.Drawing.Point(139, 18);
            this.tbDbLocation.Name = "tbDbLocation";
            this.tbDbLocation.Properties.ReadOnly = true;
            this.tbDbLocation.Size = new System.Drawing.Size(274, 20);
            this.tbDbLocation.TabIndex = 1;
            this.tbDbLocation.TabStop = false;
            // 
            // btnSaveDbFile
            // 
            this.btnSaveDbFile.Image = global::CyroRo.Apps.Properties.Resources.FolderOpen;
            this.btnSaveDbFile.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnSaveDbFile.Location = new System.Drawing.Point(419, 16);
            this.btnSaveDbFile.Name = "btnSaveDbFile";
            this.btnSaveDbFile.Size = new System.Drawing.Size(35, 23);
            this.btnSaveDbFile.TabIndex = 2;
            this.btnSaveDbFile.Click += new System.EventHandler(this.btnSaveDbFile_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(102, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Database identifier:";
            // 
            // tbDbIdent
            // 
            this.tbDbIdent.Location = new System.Drawing.Point(139, 42);
            this.tbDbIdent.Name = "tbDbIdent";
            this.tbDbIdent.Properties.MaxLength = 30000;
            this.tbDbIdent.Size = new System.Drawing.Size(160, 20);
            this.tbDbIdent.TabIndex = 4;
            this.tbDbIdent.Leave += new System.EventHandler(this.tbDbIdent_Leave);
            // 
            // chkPassword
            // 
            this.chkPassword.Location = new System.Drawing.Point(24, 80);
            this.chkPassword.Name = "chkPassword";
            this.chkPassword.Properties.Caption = "Protect database with password and encryption";
            this.chkPassword.Size = new System.Drawing.Size(256, 19);
            this.chkPassword.TabIndex = 5;
            this.chkPassword.CheckedChanged += new System.EventHandler(this.chkPassword_CheckedChanged);
            // 
            // tbDbPassword
            // 
            this.tbDbPassword.Enabled = false;
            this.tbDbPassword.Location = new System.Drawing.Point(139, 103);
            this.tbDbPassword.Name = "tbDbPassword";
            this.tbDbPassword.Properties.MaxLength = 30000;
            this.tbDbPassword.Properties.PasswordChar = '*';
            this.tbDbPassword.Size = new System.Drawing.Size(158, 20);
            this.tbDbPassword.TabIndex = 7;
            this.tbDbPassword.Leave += new System.EventHandler(this.tbDbPassword_Leave);
            // 
            // tbDbPasswordRp
            // 
            this.tbDbPasswordRp.Enabled = false;
            this.tbDbPasswordRp.Location = new System.Drawing.Point(139, 127);
            this.tbDbPasswordRp.Name = "tbDbPasswordRp";
            this.tbDbPasswordRp.Properties.MaxLength = 30000;
            this.tbDbPasswordRp.Properties.PasswordChar = '*';
            this.tbDbPasswordRp.Size = new System.Drawing.Size(158, 20);
            this.tbDbPasswordRp.TabIndex = 9;
            this.tbDbPasswordRp.Leave += new System.EventHandler(this.tbDbPasswordRp_Leave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 106);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(106, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Database password:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 130);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(95, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Repeat password:";
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // chkRestoreBackup
            // 
            this.chkRestoreBackup.Location = new System.Drawing.Point(23, 24);
            this.chkRestoreBackup.Name = "chkRestoreBackup";
            this.chkRestoreBackup.Properties.Caption = "After the database has been created restore data from the following backup file";
            this.chkRestoreBackup.Size = new System.Drawing.Size(411, 19);
            this.chkRestoreBackup.TabIndex = 10;
            this.chkRestoreBackup.CheckedChanged += new System.EventHandler(this.chkRestoreBackup_CheckedChanged);
            // 
            // btnRestoreBackup
            // 
            this.btnRestoreBackup.Image = global::CyroRo.Apps.Properties.Resources.FolderOpen;
            this.btnRestoreBackup.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnRestoreBackup.Location = new System.Drawing.Point(418, 45);
            this.btnRestoreBackup.Name = "btnRestoreBackup";
            this.btnRestoreBackup.Size = new System.Drawing.Size(35, 23);
            this.btnRestoreBackup.TabIndex = 12;
            this.btnRestoreBackup.Click += new System.EventHandler(this.btnRestoreBackup_Click);
            // 
            // tbBackupLocation
            // 
            this.tbBackupLocation.Location = new System.Drawing.Point(26, 47);
            this.tbBackupLocation.Name = "tbBackupLocation";
            this.tbBackupLocation.Properties.ReadOnly = true;
            this.tbBackupLocation.Size = new System.Drawing.Size(367, 20);
            this.tbBackupLocation.TabIndex = 11;
            this.tbBackupLocation.TabStop = false;
            // 
            // panelRestore
            // 
            this.panelRestore.Controls.Add(this.tbBackupLocation);
            this.panelRestore.Controls.Add(this.btnRestoreBackup);
            this.panelRestore.Controls.Add(this.chkRestoreBackup);
            this.panelRestore.Location = new System.Drawing.Point(0, 153);
            this.panelRestore.Name = "panelRestore";
            this.panelRestore.Size = new System.Drawing.Size(478, 80);
            this.panelRestore.TabIndex = 1002;
            // 
            // CreateDatabaseSqlCe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(478, 294);
            this.Controls.Add(this.panelRestore);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbDbPasswordRp);
            this.Controls.Add(this.tbDbPassword);
            this.Controls.Add(this.chkPassword);
            this.Controls.Add(this.tbDbIdent);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnSaveDbFile);
            this.Controls.Add(this.tbDbLocation);
            this.Controls.Add(this.label1);
            this.Name = "CreateDatabaseSqlCe";
            this.Text = "Create a new database";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.tbDbLocation, 0);
            this.Controls.SetChildIndex(this.btnSaveDbFile, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.tbDbIdent, 0);
            this.Controls.SetChildIndex(this.chkPassword, 0);
            this.Controls.SetChildIndex(this.tbDbPassword, 0);
            this.Controls.SetChildIndex(this.tbDbPasswordRp, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.panelRestore, 0);
            ((System.ComponentModel.ISupportInitialize)(this.tbDbLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDbIdent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDbPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDbPasswordRp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRestoreBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbBackupLocation.Properties)).EndInit();
            this.panelRestore.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.TextEdit tbDbLocation;
        private DevExpress.XtraEditors.SimpleButton btnSaveDbFile;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.TextEdit tbDbIdent;
        private DevExpress.XtraEditors.CheckEdit chkPassword;
        private DevExpress.XtraEditors.TextEdit tbDbPassword;
        private DevExpress.XtraEditors.TextEdit tbDbPasswordRp;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private DevExpress.XtraEditors.SimpleButton btnRestoreBackup;
        private DevExpress.XtraEditors.TextEdit tbBackupLocation;
        private DevExpress.XtraEditors.CheckEdit chkRestoreBackup;
        private System.Windows.Forms.Panel panelRestore;
    }
}
