/*
 * Runs a dialog that gathers settings for a new SQL Compact database: the file location, an
 * identifier, an optional password, and an optional backup file to restore afterwards. All
 * checkboxes and browse buttons feed shared state in the controls and one errorProvider. Ok stays
 * disabled until a location is chosen. Clicking it runs every validator and closes with OK only if
 * all pass. After that the caller reads the Rp properties.
 */
using System;
using System.Windows.Forms;

using Soldetix.Builder.Framework.DvExpress;
using Soldetix.Builder.Framework.Forms;
using Soldetix.Builder.Framework;
using Soldetix.Auriga.Db.Types;
using Soldetix.Auriga.Db.Inter;
using Soldetix.Auriga.Db.Core;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;


namespace CyroRo.Apps
{
    public partial class CreateDatabaseSqlCe : DialogBoxEx
    {
        public CreateDatabaseSqlCe()
        {
            InitializeComponent();
            
            // The engine metrics replace the designer's 30000-character limit on both password
            // boxes with the SQL Compact password maximum.
            var mtrcs = DbaMetrics.Instance[DbaEngine.MsSqlCompact];
            this.tbDbIdent.Properties.MaxLength = Belsavo.Apps.Defs.MaxFieldLengths.DatabaseSid;
            this.tbDbPassword.Properties.MaxLength = mtrcs.MaxPasswordLength;
            this.tbDbPasswordRp.Properties.MaxLength = mtrcs.MaxPasswordLength;

            this.chkRestoreBackup.Enabled = true;
            // Running the handlers once brings the controls in line with the unchecked boxes:
            // password boxes are disabled and empty, the restore browse button is disabled, and Ok
            // is disabled because the location is still empty.
            this.onPasswordChecked();
            this.onRestoreChecked();
            this.setDialogReady();
        }

        private void setDialogReady()
        {
            // Only the constructor and the database browse handler call this, since the location
            // is the only input that Ok's enabled state depends on.
            this.btnOk.Enabled = this.isDlgReady();
        }

        private bool isDlgReady()
        {
            return this.tbDbLocation.Text.IsRegular();
        }

        private void chkPassword_CheckedChanged(object sender, EventArgs e)
        {
            this.onPasswordChecked();
        }

        private void chkRestoreBackup_CheckedChanged(object sender, EventArgs e)
        {
            this.onRestoreChecked();
        }

        private void onRestoreChecked()
        {
            // The backup box is read-only, so clearing it here and clearing its error leaves no
            // stale path or marker once restore is turned off.
            this.btnRestoreBackup.Enabled = chkRestoreBackup.Checked;
            if (!chkRestoreBackup.Checked)
            {
                this.tbBackupLocation.Text = String.Empty;
                this.validateRestore();
            }
        }

        private void btnSaveDbFile_Click(object sender, EventArgs e)
        {
            String selFile;
            // Cancelling the save dialog empties any location chosen earlier, so Ok becomes
            // disabled again.
            if (DialogBoxCenter.StandardDialog(new SaveSdfFile(), out selFile))
            {
                this.tbDbLocation.Text = selFile;
            }
            else
            {
                this.tbDbLocation.Text = String.Empty;
            }
            this.setDialogReady();
        }

        private void btnRestoreBackup_Click(object sender, EventArgs e)
        {
            String selFile;
            // Cancelling here keeps the previous backup path.
            if (DialogBoxCenter.StandardDialog(new OpenBackupFile(), out selFile))
            {
                this.tbBackupLocation.Text = selFile;
                this.validateRestore();
            }
        }

        private void onPasswordChecked()
        {
            // Toggling in either direction empties both boxes and their errors, so re-enabling
            // protection always starts blank.
            tbDbPassword.Enabled = tbDbPasswordRp.Enabled = chkPassword.Checked;
            tbDbPassword.Text = tbDbPasswordRp.Text = String.Empty;
            errorProvider.SetError(tbDbPassword, String.Empty);
            errorProvider.SetError(tbDbPasswordRp, String.Empty);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The designer sets btnOk's DialogResult to None, so the form closes only through this
            // path after validation succeeds.
            if (!this.validateDialog())
            {
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private bool validateDialog()
        {
            // Using &= instead of && runs all three validators, so every invalid field gets its
            // error marker even after an earlier one fails.
            bool res = true;
            res &= this.validateDbIdent();
            res &= this.validatePassword();
            res &= this.validateRestore();
            return res;
        }

        private bool validateRestore()
        {
            if (this.chkRestoreBackup.Checked && this.tbBackupLocation.Text.IsEmpty())
            {
                this.errorProvider.SetError(this.tbBackupLocation, TextResx.DatabaseCreateNoRestoreFile);
                return false;
            }
            this.errorProvider.SetError(this.tbBackupLocation, String.Empty);
            return true;
        }

        private bool validatePassword()
        {
            // With protection off, the password boxes are not checked at all.
            return !chkPassword.Checked || UiValidator.ValidateDbPassword(tbDbPassword, tbDbPasswordRp, this.errorProvider);
        }

        private bool validateDbIdent()
        {
            // The Ok path passes true here, while the Leave handler passes false for the same
            // control.
            return UiValidator.ValidateDbIdent(tbDbIdent, this.errorProvider, true);
        }

        private void tbDbIdent_Leave(object sender, EventArgs e)
        {
            UiValidator.ValidateDbIdent(tbDbIdent, this.errorProvider, false);
        }

        private void tbDbPassword_Leave(object sender, EventArgs e)
        {
            // On leaving a box, each password box is checked on its own with the two-argument
            // overload.
            UiValidator.ValidateDbPassword(tbDbPassword, this.errorProvider);
        }

        private void tbDbPasswordRp_Leave(object sender, EventArgs e)
        {
            UiValidator.ValidateDbPassword(tbDbPasswordRp, this.errorProvider);
        }


        internal String RpLocation
        {
            get { return this.tbDbLocation.Text; }
        }

        internal String RpIdent
        {
            get { return this.tbDbIdent.Text; }
        }

        internal String RpPasswordTxt
        {
            get
            {
                // This returns empty whenever protection is off, whatever text the boxes hold.
                if (!chkPassword.Checked)
                {
                    return String.Empty;
                }
                return this.tbDbPassword.Text;
            }
        }


        internal bool RpRestore
        {
            get { return this.chkRestoreBackup.Checked; }
        }

        internal String RpRestoreFile
        {
            // This is empty when RpRestore is false, because onRestoreChecked clears it.
            get { return this.tbBackupLocation.Text; }
        }

        protected override Belsavo.Help.BelsavoHelpId HelpContextId()
        {
            return Belsavo.Help.BelsavoHelpId.TupMngrCreateDatabaseSqlCe;
        }
    }
}
