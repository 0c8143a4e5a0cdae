namespace CyroRo.Apps.OldAssembly
{
	partial class PasteStructureParamsForm
	{
		private System.ComponentModel.IContainer components;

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
			this.label1 = new DevExpress.XtraEditors.LabelControl();
			this.tbSourceTask = new DevExpress.XtraEditors.TextEdit();
			this.tbTargetTask = new DevExpress.XtraEditors.TextEdit();
			this.label2 = new DevExpress.XtraEditors.LabelControl();
			this.ttRootName = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbSourceRename = new DevExpress.XtraEditors.TextEdit();
			this.radioSourceSkip = new System.Windows.Forms.RadioButton();
			this.radioSourceCopy = new System.Windows.Forms.RadioButton();
			this.gbPolicyDuplicate = new System.Windows.Forms.GroupBox();
			this.tbDuplicateSuffix = new DevExpress.XtraEditors.TextEdit();
			this.radioDuplicatesSkip = new System.Windows.Forms.RadioButton();
			this.radioDuplicatesRename = new System.Windows.Forms.RadioButton();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.tbSourceTask.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbTargetTask.Properties)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbSourceRename.Properties)).BeginInit();
			this.gbPolicyDuplicate.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbDuplicateSuffix.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnOk.Location = new System.Drawing.Point(108, 12);
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(193, 12);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(11, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(74, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Source project:";
			// 
			// tbSourceTask
			// 
			this.tbSourceTask.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSourceTask.Location = new System.Drawing.Point(91, 12);
			this.tbSourceTask.Name = "tbSourceTask";
			this.tbSourceTask.Properties.ReadOnly = true;
			this.tbSourceTask.Size = new System.Drawing.Size(274, 20);
			this.tbSourceTask.TabIndex = 1;
			this.tbSourceTask.TabStop = false;
			// 
			// tbTargetTask
			// 
			this.tbTargetTask.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbTargetTask.Location = new System.Drawing.Point(91, 39);
			this.tbTargetTask.Name = "tbTargetTask";
			this.tbTargetTask.Properties.ReadOnly = true;
			this.tbTargetTask.Size = new System.Drawing.Size(274, 20);
			this.tbTargetTask.TabIndex = 3;
			this.tbTargetTask.TabStop = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(73, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Target project:";
			// 
			// ttRootName
			// 
			this.ttRootName.ResText = "<root>";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.tbSourceRename);
			this.groupBox1.Controls.Add(this.radioSourceSkip);
			this.groupBox1.Controls.Add(this.radioSourceCopy);
			this.groupBox1.Location = new System.Drawing.Point(12, 66);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(353, 117);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Policy for source project";
			// 
			// tbSourceRename
			// 
			this.tbSourceRename.Location = new System.Drawing.Point(45, 50);
			this.tbSourceRename.Name = "tbSourceRename";
			this.tbSourceRename.Size = new System.Drawing.Size(215, 20);
			this.tbSourceRename.TabIndex = 1;
			// 
			// radioSourceSkip
			// 
			this.radioSourceSkip.AutoSize = true;
			this.radioSourceSkip.Location = new System.Drawing.Point(30, 80);
			this.radioSourceSkip.Name = "radioSourceSkip";
			this.radioSourceSkip.Size = new System.Drawing.Size(236, 17);
			this.radioSourceSkip.TabIndex = 2;
			this.radioSourceSkip.TabStop = true;
			this.radioSourceSkip.Text = "Co&py only subprojects of the source project";
			this.radioSourceSkip.UseVisualStyleBackColor = true;
			this.radioSourceSkip.CheckedChanged += new System.EventHandler(this.radioChanged_CheckedChanged);
			// 
			// radioSourceCopy
			// 
			this.radioSourceCopy.AutoSize = true;
			this.radioSourceCopy.Location = new System.Drawing.Point(30, 26);
			this.radioSourceCopy.Name = "radioSourceCopy";
			this.radioSourceCopy.Size = new System.Drawing.Size(268, 17);
			this.radioSourceCopy.TabIndex = 0;
			this.radioSourceCopy.TabStop = true;
			this.radioSourceCopy.Text = "&Copy source project and give it the following name";
			this.radioSourceCopy.UseVisualStyleBackColor = true;
			this.radioSourceCopy.CheckedChanged += new System.EventHandler(this.radioChanged_CheckedChanged);
			// 
			// gbPolicyDuplicate
			// 
			this.gbPolicyDuplicate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbPolicyDuplicate.Controls.Add(this.tbDuplicateSuffix);
			this.gbPolicyDuplicate.Controls.Add(this.radioDuplicatesSkip);
			this.gbPolicyDuplicate.Controls.Add(this.radioDuplicatesRename);
			this.gbPolicyDuplicate.Location = new System.Drawing.Point(15, 189);
			this.gbPolicyDuplicate.Name = "gbPolicyDuplicate";
			this.gbPolicyDuplicate.Size = new System.Drawing.Size(350, 117);
			this.gbPolicyDuplicate.TabIndex = 5;
			this.gbPolicyDuplicate.TabStop = false;
			this.gbPolicyDuplicate.Text = "Policy for duplicate project names";
			// 
			// tbDuplicateSuffix
			// 
			this.tbDuplicateSuffix.Location = new System.Drawing.Point(45, 50);
			this.tbDuplicateSuffix.Name = "tbDuplicateSuffix";
			this.tbDuplicateSuffix.Size = new System.Drawing.Size(212, 20);
			this.tbDuplicateSuffix.TabIndex = 1;
			// 
			// radioDuplicatesSkip
			// 
			this.radioDuplicatesSkip.AutoSize = true;
			this.radioDuplicatesSkip.Location = new System.Drawing.Point(30, 80);
			this.radioDuplicatesSkip.Name = "radioDuplicatesSkip";
			this.radioDuplicatesSkip.Size = new System.Drawing.Size(132, 17);
			this.radioDuplicatesSkip.TabIndex = 2;
			this.radioDuplicatesSkip.TabStop = true;
			this.radioDuplicatesSkip.Text = "&Skip duplicate projects";
			this.radioDuplicatesSkip.UseVisualStyleBackColor = true;
			this.radioDuplicatesSkip.CheckedChanged += new System.EventHandler(this.radioChanged_CheckedChanged);
			// 
			// radioDuplicatesRename
			// 
			this.radioDuplicatesRename.AutoSize = true;
			this.radioDuplicatesRename.Location = new System.Drawing.Point(30, 26);
			this.radioDuplicatesRename.Name = "radioDuplicatesRename";
			this.radioDuplicatesRename.Size = new System.Drawing.Size(289, 17);
			this.radioDuplicatesRename.TabIndex = 0;
			this.radioDuplicatesRename.TabStop = true;
			this.radioDuplicatesRename.Text = "&Rename duplicate projects by using the following suffix";
			this.radioDuplicatesRename.UseVisualStyleBackColor = true;
			this.radioDuplicatesRename.CheckedChanged += new System.EventHandler(this.radioChanged_CheckedChanged);
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// PasteStructureParamsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(377, 364);
			this.Controls.Add(this.gbPolicyDuplicate);
			this.Controls.Add(this.tbTargetTask);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbSourceTask);
			this.Controls.Add(this.label1);
			this.Name = "PasteStructureParamsForm";
			this.Text = "Paste Projects Structure";
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.tbSourceTask, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.tbTargetTask, 0);
			this.Controls.SetChildIndex(this.gbPolicyDuplicate, 0);
			((System.ComponentModel.ISupportInitialize)(this.tbSourceTask.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbTargetTask.Properties)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbSourceRename.Properties)).EndInit();
			this.gbPolicyDuplicate.ResumeLayout(false);
			this.gbPolicyDuplicate.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbDuplicateSuffix.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private DevExpress.XtraEditors.LabelControl label1;
		private DevExpress.XtraEditors.TextEdit tbSourceTask;
		private DevExpress.XtraEditors.TextEdit tbTargetTask;
		private DevExpress.XtraEditors.LabelControl label2;
		private Soldetix.Builder.Framework.Components.TextTranslator ttRootName;
		private System.Windows.Forms.GroupBox groupBox1;
		private DevExpress.XtraEditors.TextEdit tbSourceRename;
		private System.Windows.Forms.RadioButton radioSourceSkip;
		private System.Windows.Forms.RadioButton radioSourceCopy;
		private System.Windows.Forms.GroupBox gbPolicyDuplicate;
		private DevExpress.XtraEditors.TextEdit tbDuplicateSuffix;
		private System.Windows.Forms.RadioButton radioDuplicatesSkip;
		private System.Windows.Forms.RadioButton radioDuplicatesRename;
		private System.Windows.Forms.ErrorProvider errorProvider;
	}
}
