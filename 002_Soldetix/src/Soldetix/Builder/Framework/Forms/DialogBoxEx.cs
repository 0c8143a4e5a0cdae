/*
 * Gives dialogs an OK and Cancel button pair inside a transparent button panel, with text and
 * layout taken from the form's resources. OK returns DialogResult.OK and is the form's
 * AcceptButton, and Cancel returns DialogResult.Cancel and is its CancelButton.
 * CancelButtonVisible shows or hides the Cancel button.
 */
namespace Soldetix.Builder.Framework.Forms {
    using System.Windows.Forms;
    using System.Drawing;
    using Soldetix.Builder.Framework;
    using Soldetix.Auriga.Bs.Core;
    using System.ComponentModel;
    using Soldetix.Builder.Framework.Components;
    using Soldetix.Auriga.Bs.Win32;

    public class DialogBoxEx : DialogBox {
        /// <summary>
        /// Kept apart from btnCancel.Visible because a WinForms control reports Visible as false
        /// while its form is not shown, so the property returns the value last set.
        /// </summary>
        private bool btnCancelVisible = true;

        private IContainer components;

        private ButtonPanel panelGridOk;

        protected DevExpress.XtraEditors.SimpleButton btnOk;

        protected DevExpress.XtraEditors.SimpleButton btnCancel;

        public DialogBoxEx() {
            InitializeComponent();
        }

        [DefaultValue(true)]
        [Browsable(true)]
        [Description("Cancel button visibility flag")]
        public bool CancelButtonVisible {
            get {
                return this.btnCancelVisible;
            }
            set {
                this.btnCancelVisible = value;
                this.btnCancel.Visible = value;
            }
        }

        protected override void Dispose(bool disposing) {
            if(disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

#pragma warning disable CS1591

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogBoxEx));
            this.panelGridOk = new Soldetix.Builder.Framework.Components.ButtonPanel(this.components);
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.panelGridOk)).BeginInit();
            this.panelGridOk.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelGridOk
            // 
            this.panelGridOk.BackColor = System.Drawing.Color.Transparent;
            this.panelGridOk.Controls.Add(this.btnOk);
            this.panelGridOk.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.panelGridOk, "panelGridOk");
            this.panelGridOk.Name = "panelGridOk";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // DialogBoxEx
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panelGridOk);
            this.HelpButton = true;
            this.Name = "DialogBoxEx";
            ((System.ComponentModel.ISupportInitialize)(this.panelGridOk)).EndInit();
            this.panelGridOk.ResumeLayout(false);
            this.ResumeLayout(false);

        }

#pragma warning restore CS1591
    }
}
