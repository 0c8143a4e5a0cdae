using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using CyroRo.Apps.Adapters;

namespace CyroRo.Apps.OldAssembly {
	partial class FrmTaskInfo {
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmTaskInfo));
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.label2 = new DevExpress.XtraEditors.LabelControl();
            this.label3 = new DevExpress.XtraEditors.LabelControl();
            this.tbName = new DevExpress.XtraEditors.TextEdit();
            this.tbDescription = new DevExpress.XtraEditors.MemoEdit();
            this.tbCreated = new DevExpress.XtraEditors.TextEdit();
            this.chkPinned = new DevExpress.XtraEditors.CheckEdit();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.gbInfo = new System.Windows.Forms.GroupBox();
            this.chkFavourite = new DevExpress.XtraEditors.CheckEdit();
            this.tbNickname = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lblPerHour = new DevExpress.XtraEditors.LabelControl();
            this.cmbInvoiced = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label5 = new DevExpress.XtraEditors.LabelControl();
            this.tbRate = new DevExpress.XtraEditors.TextEdit();
            this.chkHidden = new DevExpress.XtraEditors.CheckEdit();
            this.chkContainer = new DevExpress.XtraEditors.CheckEdit();
            this.taskErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.gbTaskRate = new System.Windows.Forms.GroupBox();
            this.rbAllItems = new System.Windows.Forms.RadioButton();
            this.rbNonInvoiced = new System.Windows.Forms.RadioButton();
            this.rbTaskOnly = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.tbName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPinned.Properties)).BeginInit();
            this.gbInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkFavourite.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbNickname.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbInvoiced.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbRate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHidden.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkContainer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskErrorProvider)).BeginInit();
            this.gbTaskRate.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tbName
            // 
            resources.ApplyResources(this.tbName, "tbName");
            this.tbName.Name = "tbName";
            // 
            // tbDescription
            // 
            resources.ApplyResources(this.tbDescription, "tbDescription");
            this.tbDescription.Name = "tbDescription";
            // 
            // tbCreated
            // 
            resources.ApplyResources(this.tbCreated, "tbCreated");
            this.tbCreated.Name = "tbCreated";
            this.tbCreated.Properties.ReadOnly = true;
            this.tbCreated.TabStop = false;
            // 
            // chkPinned
            // 
            resources.ApplyResources(this.chkPinned, "chkPinned");
            this.chkPinned.Name = "chkPinned";
            this.chkPinned.Properties.AutoWidth = true;
            this.chkPinned.Properties.Caption = resources.GetString("chkPinned.Properties.Caption");
            this.chkPinned.CheckedChanged += new System.EventHandler(this.chkPinned_CheckedChanged);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // gbInfo
            // 
            resources.ApplyResources(this.gbInfo, "gbInfo");
            this.gbInfo.Controls.Add(this.chkFavourite);
            this.gbInfo.Controls.Add(this.tbNickname);
            this.gbInfo.Controls.Add(this.labelControl2);
            this.gbInfo.Controls.Add(this.labelControl1);
            this.gbInfo.Controls.Add(this.lblPerHour);
            this.gbInfo.Controls.Add(this.cmbInvoiced);
            this.gbInfo.Controls.Add(this.label5);
            this.gbInfo.Controls.Add(this.tbRate);
            this.gbInfo.Controls.Add(this.chkHidden);
            this.gbInfo.Controls.Add(this.chkContainer);
            this.gbInfo.Controls.Add(this.tbName);
            this.gbInfo.Controls.Add(this.label1);
            this.gbInfo.Controls.Add(this.label3);
            this.gbInfo.Controls.Add(this.label2);
            this.gbInfo.Controls.Add(this.tbDescription);
            this.gbInfo.Controls.Add(this.chkPinned);
            this.gbInfo.Controls.Add(this.tbCreated);
            this.gbInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbInfo.Name = "gbInfo";
            this.gbInfo.TabStop = false;
            // 
            // chkFavourite
            // 
            resources.ApplyResources(this.chkFavourite, "chkFavourite");
            this.chkFavourite.Name = "chkFavourite";
            this.chkFavourite.Properties.AutoWidth = true;
            this.chkFavourite.Properties.Caption = resources.GetString("chkFavourite.Properties.Caption");
            this.chkFavourite.CheckedChanged += new System.EventHandler(this.chkFavourite_CheckedChanged);
            // 
            // tbNickname
            // 
            resources.ApplyResources(this.tbNickname, "tbNickname");
            this.tbNickname.Name = "tbNickname";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // lblPerHour
            // 
            resources.ApplyResources(this.lblPerHour, "lblPerHour");
            this.lblPerHour.Name = "lblPerHour";
            // 
            // cmbInvoiced
            // 
            resources.ApplyResources(this.cmbInvoiced, "cmbInvoiced");
            this.cmbInvoiced.Name = "cmbInvoiced";
            this.cmbInvoiced.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbInvoiced.Properties.Buttons"))))});
            this.cmbInvoiced.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F6);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // tbRate
            // 
            resources.ApplyResources(this.tbRate, "tbRate");
            this.tbRate.Name = "tbRate";
            this.tbRate.Properties.Appearance.Options.UseTextOptions = true;
            this.tbRate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tbRate.TabStop = false;
            this.tbRate.Leave += new System.EventHandler(this.tbRate_Leave);
            // 
            // chkHidden
            // 
            resources.ApplyResources(this.chkHidden, "chkHidden");
            this.chkHidden.Name = "chkHidden";
            this.chkHidden.Properties.AutoWidth = true;
            this.chkHidden.Properties.Caption = resources.GetString("chkHidden.Properties.Caption");
            // 
            // chkContainer
            // 
            resources.ApplyResources(this.chkContainer, "chkContainer");
            this.chkContainer.Name = "chkContainer";
            this.chkContainer.Properties.AutoWidth = true;
            this.chkContainer.Properties.Caption = resources.GetString("chkContainer.Properties.Caption");
            this.chkContainer.CheckedChanged += new System.EventHandler(this.chkContainer_CheckedChanged);
            // 
            // taskErrorProvider
            // 
            this.taskErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.taskErrorProvider.ContainerControl = this;
            resources.ApplyResources(this.taskErrorProvider, "taskErrorProvider");
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // gbTaskRate
            // 
            resources.ApplyResources(this.gbTaskRate, "gbTaskRate");
            this.gbTaskRate.Controls.Add(this.rbAllItems);
            this.gbTaskRate.Controls.Add(this.rbNonInvoiced);
            this.gbTaskRate.Controls.Add(this.rbTaskOnly);
            this.gbTaskRate.Name = "gbTaskRate";
            this.gbTaskRate.TabStop = false;
            // 
            // rbAllItems
            // 
            resources.ApplyResources(this.rbAllItems, "rbAllItems");
            this.rbAllItems.Name = "rbAllItems";
            this.rbAllItems.TabStop = true;
            this.rbAllItems.UseVisualStyleBackColor = true;
            // 
            // rbNonInvoiced
            // 
            resources.ApplyResources(this.rbNonInvoiced, "rbNonInvoiced");
            this.rbNonInvoiced.Name = "rbNonInvoiced";
            this.rbNonInvoiced.TabStop = true;
            this.rbNonInvoiced.UseVisualStyleBackColor = true;
            // 
            // rbTaskOnly
            // 
            resources.ApplyResources(this.rbTaskOnly, "rbTaskOnly");
            this.rbTaskOnly.Name = "rbTaskOnly";
            this.rbTaskOnly.TabStop = true;
            this.rbTaskOnly.UseVisualStyleBackColor = true;
            // 
            // FrmTaskInfo
            // 
            this.AcceptButton = this.btnSave;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.gbTaskRate);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.gbInfo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.HelpButton = true;
            this.Name = "FrmTaskInfo";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.tbName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPinned.Properties)).EndInit();
            this.gbInfo.ResumeLayout(false);
            this.gbInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkFavourite.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbNickname.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbInvoiced.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbRate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHidden.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkContainer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskErrorProvider)).EndInit();
            this.gbTaskRate.ResumeLayout(false);
            this.gbTaskRate.PerformLayout();
            this.ResumeLayout(false);

        }

        #region Windows Form Designer generated code

        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.LabelControl label2;
        private DevExpress.XtraEditors.LabelControl label3;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private GroupBox gbInfo;
        private DevExpress.XtraEditors.TextEdit tbName;
        private DevExpress.XtraEditors.MemoEdit tbDescription;
        private DevExpress.XtraEditors.TextEdit tbCreated;
        private DevExpress.XtraEditors.CheckEdit chkPinned;
        private ErrorProvider taskErrorProvider;
        private CheckEdit chkContainer;
        private DevExpress.XtraEditors.SimpleButton btnDelete;
        private CheckEdit chkHidden;
        private GroupBox gbTaskRate;
        private RadioButton rbAllItems;
        private RadioButton rbNonInvoiced;
        private RadioButton rbTaskOnly;
		#endregion
        private DevExpress.XtraEditors.LabelControl label5;
        private DevExpress.XtraEditors.TextEdit tbRate;
        private DevExpress.XtraEditors.LabelControl lblPerHour;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit cmbInvoiced;
        private DevExpress.XtraEditors.TextEdit tbNickname;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.CheckEdit chkFavourite;
    }
}
