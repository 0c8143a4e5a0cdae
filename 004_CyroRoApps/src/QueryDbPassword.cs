/*
 * Asks for the password of a protected database. The caller fills the read-only location box
 * through SetDatabaseLocation, shows the dialog, then reads Password. Each edit of the password
 * box re-runs the length check that enables or disables OK, and the constructor runs that check
 * once, so OK starts disabled while the box is empty.
 */
using Soldetix.Auriga.Db.Inter;
using System;
using System.Windows.Forms;
using Soldetix.Auriga.Bs.Tools;
using Belsavo.Help;
using Soldetix.Builder.Framework.Forms;

namespace CyroRo.Apps
{
    /// <summary>
    /// Modal prompt for a protected database's password. OK stays disabled until the trimmed entry
    /// is non-empty and no longer than the SQL Server Compact engine's maximum password length.
    /// </summary>
    public class QueryDbPassword : DialogBoxEx
    {
        #region Privates

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.LabelControl label2;
        private DevExpress.XtraEditors.LabelControl label3;
        private DevExpress.XtraEditors.TextEdit tbLocation;
        private DevExpress.XtraEditors.TextEdit tbPassword;

        #endregion

        #region Public methods

        public string Password
        {
            // Returns the same trimmed text that isPasswordOk measured, so leading and trailing
            // whitespace never reaches the caller.
            get { return tbPassword.Text.Trim(); }
        }

        public QueryDbPassword()
        {
            InitializeComponent();
            setOk();
        }

        #endregion

        #region Overrides

        protected override BelsavoHelpId HelpContextId()
        {
            return BelsavoHelpId.QueryDbPassword;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Only sets the text of the read-only, non-tab-stop location box and has no effect on
        /// whether OK is enabled.
        /// </summary>
        internal void SetDatabaseLocation(string databaseLocation)
        {
            tbLocation.Text = databaseLocation;
        }

        #endregion

        #region Private methods

        private bool isPasswordOk()
        {
            var pw = tbPassword.Text.Trim();

            if (pw.Length == 0) return false;
            // The upper limit comes from the engine metrics for MsSqlCompact and is compared after
            // trimming, so an entry of "  abc  " counts as 3 characters.
            if (pw.Length > DbaMetrics.Instance[DbaEngine.MsSqlCompact].MaxPasswordLength) return false;

            return true;
        }

        private void setOk()
        {
            btnOk.Enabled = isPasswordOk();
        }

        private void tbPassword_TextChanged(object sender, EventArgs e)
        {
            setOk();
        }

        private void InitializeComponent()
        {
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.label2 = new DevExpress.XtraEditors.LabelControl();
            this.label3 = new DevExpress.XtraEditors.LabelControl();
            this.tbLocation = new DevExpress.XtraEditors.TextEdit();
            this.tbPassword = new DevExpress.XtraEditors.TextEdit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(85, 12);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(170, 12);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(288, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "The database you are trying to open requires a password.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Database:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 81);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Password:";
            // 
            // tbLocation
            // 
            this.tbLocation.Location = new System.Drawing.Point(78, 51);
            this.tbLocation.Name = "tbLocation";
            this.tbLocation.Properties.ReadOnly = true;
            this.tbLocation.Size = new System.Drawing.Size(326, 21);
            this.tbLocation.TabIndex = 2;
            this.tbLocation.TabStop = false;
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(78, 78);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Properties.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(326, 21);
            this.tbPassword.TabIndex = 4;
            this.tbPassword.TextChanged += new System.EventHandler(this.tbPassword_TextChanged);
            // 
            // QueryDbPassword
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(416, 168);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbLocation);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Name = "QueryDbPassword";
            this.Text = "Password prompt";
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.tbLocation, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.tbPassword, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
