/*
 * Shows the database's location and GUID read-only and lets the user edit its identifier and enter
 * a password change. Each field is checked through UiValidator when focus leaves it, and the
 * instruction label is refreshed after a password field is left. OK validates the identifier and
 * the password fields together. Only when both pass does the dialog close with DialogResult.OK.
 * Callers then read the trimmed results from the internal properties.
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

namespace CyroRo.Apps
{
    public partial class DatabasePropertiesSqlCe : DialogBoxEx
    {
        /// <summary>
        /// Holds the identifier loaded in InitFields, so callers can compare it with IdentNew.
        /// </summary>
        internal string IdentOryginal { get; private set; }
        /// <summary>
        /// IdentNew and both password properties trim surrounding whitespace. For example, " abc "
        /// comes back as "abc".
        /// </summary>
        internal string IdentNew { get { return tbDbIdent.Text.Trim(); } }
        internal string PasswordOld { get { return tbPasswordOld.Text.Trim(); } }
        internal string PasswordNew { get { return tbPasswordNew.Text.Trim(); } }

        public DatabasePropertiesSqlCe()
        {
            InitializeComponent();

            // Caps the identifier box at the limit in MaxFieldLengths before InitFields loads the
            // current value.
            tbDbIdent.Properties.MaxLength = Belsavo.Apps.Defs.MaxFieldLengths.DatabaseSid;

            InitFields();
            setInstructionText();
        }

        void InitFields()
        {
            IDtoDatabase dtoDatabase = StandardOperations.Database.GetInfo();
            tbDbLocation.Text = ClientCtx.SLink.DbLocation;
            tbDbGuid.Text = dtoDatabase.DbGuid.ToString();
            // The chained assignment gives the text box and IdentOryginal the same loaded
            // identifier.
            IdentOryginal = tbDbIdent.Text = dtoDatabase.DbSid;
        }

        private void tbDbIdent_Leave(object sender, EventArgs e)
        {
            // On leaving the box the result is ignored. This call differs from validateDbIdent
            // only in passing false as the last argument.
            UiValidator.ValidateDbIdent(tbDbIdent, errorProvider, false);
        }

        bool validateDbIdent()
        {
            return UiValidator.ValidateDbIdent(tbDbIdent, errorProvider, true);
        }

        bool validateDbPassword()
        {
            return UiValidator.ValidateDbPassword(tbPasswordOld, tbPasswordNew, tbPasswordNew2, errorProvider);
        }

        private void setInstructionText()
        {
            // The change notice shows once either the current or the new password field passes
            // IsRegular. The retype field is not checked.
            lblInstruction.Text =
                tbPasswordOld.Text.IsRegular() || tbPasswordNew.Text.IsRegular()
                    ? ttInfoPasswordChange.ResText
                    : ttInfoNoPasswordChange.ResText
                    ;
        }

        /// <summary>
        /// All three password boxes use this handler. The sender is wrapped so the single-field
        /// ValidateDbPassword overload can check whichever box lost focus.
        /// </summary>
        private void tbPassword_Leave(object sender, EventArgs e)
        {
            UiValidator.ValidateDbPassword(TextBoxWrapper.FromObject(sender), errorProvider);
            setInstructionText();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!validateDialog())
                return;

            // btnOk has DialogResult.None in the designer, so the dialog closes with OK only on
            // this path.
            DialogResult = DialogResult.OK;

            Close();
        }

        bool validateDialog()
        {
            // The single & makes both validators run. With && an invalid identifier would skip the
            // password check, and its fields would get no error marks.
            return validateDbIdent() &
                validateDbPassword()
                ;
        }

        protected override Belsavo.Help.BelsavoHelpId HelpContextId() { return Belsavo.Help.BelsavoHelpId.UMI16_DbProperties; }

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
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.gbPassword = new System.Windows.Forms.GroupBox();
            this.tbPasswordNew2 = new DevExpress.XtraEditors.TextEdit();
            this.label6 = new System.Windows.Forms.Label();
            this.tbPasswordNew = new DevExpress.XtraEditors.TextEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.tbPasswordOld = new DevExpress.XtraEditors.TextEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.lblInstruction = new System.Windows.Forms.Label();
            this.ttInfoNoPasswordChange = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.ttInfoPasswordChange = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.gbGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.gbPassword.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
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
            this.tbDbIdent.Size = new System.Drawing.Size(121, 21);
            this.tbDbIdent.TabIndex = 5;
            this.tbDbIdent.Leave += new System.EventHandler(this.tbDbIdent_Leave);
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
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // gbPassword
            // 
            this.gbPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.gbPassword.Controls.Add(this.lblInstruction);
            this.gbPassword.Controls.Add(this.tbPasswordNew2);
            this.gbPassword.Controls.Add(this.label6);
            this.gbPassword.Controls.Add(this.tbPasswordNew);
            this.gbPassword.Controls.Add(this.label5);
            this.gbPassword.Controls.Add(this.tbPasswordOld);
            this.gbPassword.Controls.Add(this.label4);
            this.gbPassword.Location = new System.Drawing.Point(12, 134);
            this.gbPassword.Name = "gbPassword";
            this.gbPassword.Size = new System.Drawing.Size(442, 134);
            this.gbPassword.TabIndex = 1;
            this.gbPassword.TabStop = false;
            this.gbPassword.Text = "Database password";
            // 
            // tbPasswordNew2
            // 
            this.tbPasswordNew2.Location = new System.Drawing.Point(137, 76);
            this.tbPasswordNew2.Name = "tbPasswordNew2";
            this.tbPasswordNew2.Properties.PasswordChar = '*';
            this.tbPasswordNew2.Size = new System.Drawing.Size(163, 21);
            this.tbPasswordNew2.TabIndex = 5;
            this.tbPasswordNew2.Leave += new System.EventHandler(this.tbPassword_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(17, 79);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(95, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Retype password:";
            // 
            // tbPasswordNew
            // 
            this.tbPasswordNew.Location = new System.Drawing.Point(137, 51);
            this.tbPasswordNew.Name = "tbPasswordNew";
            this.tbPasswordNew.Properties.PasswordChar = '*';
            this.tbPasswordNew.Size = new System.Drawing.Size(163, 21);
            this.tbPasswordNew.TabIndex = 3;
            this.tbPasswordNew.Leave += new System.EventHandler(this.tbPassword_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(17, 54);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(81, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "New password:";
            // 
            // tbPasswordOld
            // 
            this.tbPasswordOld.Location = new System.Drawing.Point(137, 26);
            this.tbPasswordOld.Name = "tbPasswordOld";
            this.tbPasswordOld.Properties.PasswordChar = '*';
            this.tbPasswordOld.Size = new System.Drawing.Size(163, 21);
            this.tbPasswordOld.TabIndex = 1;
            this.tbPasswordOld.Leave += new System.EventHandler(this.tbPassword_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 29);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(97, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Current password:";
            // 
            // lblInstruction
            // 
            this.lblInstruction.AutoSize = true;
            this.lblInstruction.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblInstruction.Location = new System.Drawing.Point(17, 106);
            this.lblInstruction.Name = "lblInstruction";
            this.lblInstruction.Size = new System.Drawing.Size(19, 13);
            this.lblInstruction.TabIndex = 6;
            this.lblInstruction.Text = "...";
            // 
            // ttInfoNoPasswordChange
            // 
            this.ttInfoNoPasswordChange.ResText = "Password will not be changed.";
            // 
            // ttInfoPasswordChange
            // 
            this.ttInfoPasswordChange.ResText = "The database will be closed to allow the password to be changed.";
            // 
            // DatabasePropertiesSqlCe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(466, 319);
            this.Controls.Add(this.gbPassword);
            this.Controls.Add(this.gbGeneral);
            this.Name = "DatabasePropertiesSqlCe";
            this.Text = "Database Properties";
            this.Controls.SetChildIndex(this.gbGeneral, 0);
            this.Controls.SetChildIndex(this.gbPassword, 0);
            this.gbGeneral.ResumeLayout(false);
            this.gbGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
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
        /// Shared by the identifier and password validators to mark the fields that fail.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.GroupBox gbPassword;
        private DevExpress.XtraEditors.TextEdit tbPasswordNew2;
        private System.Windows.Forms.Label label6;
        private DevExpress.XtraEditors.TextEdit tbPasswordNew;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.TextEdit tbPasswordOld;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblInstruction;
        private Soldetix.Builder.Framework.Components.TextTranslator ttInfoNoPasswordChange;
        private Soldetix.Builder.Framework.Components.TextTranslator ttInfoPasswordChange;
        #endregion
    }
}
