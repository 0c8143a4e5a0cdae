using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soldetix.Builder.Framework.Components;
using Soldetix.Builder.Framework.Controls;

namespace CyroRo.Apps.BackStage {
    partial class AboutContents {
        private IContainer components;
        private Label lblCopyright;
        private Label lblVersion;
        private Label lblProductName;
        private TextTranslator txtVersionText;
        private SoldetixSepLine soldetixLine1;
        private PictureBox picLinkHome;
        private Label label1;
        private ToolTip toolTipAbout;
        private TextTranslator visitHome;
        private PictureBox picLinkTwitter;
        private TextTranslator visitTwitter;
        private PictureBox picLinkSoldetix;
        private TextTranslator visitSoldetix;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblProductName = new System.Windows.Forms.Label();
            this.txtVersionText = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.soldetixLine1 = new Soldetix.Builder.Framework.Controls.SoldetixSepLine();
            this.picLinkHome = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTipAbout = new System.Windows.Forms.ToolTip(this.components);
            this.picLinkTwitter = new System.Windows.Forms.PictureBox();
            this.visitHome = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.visitTwitter = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.picLinkSoldetix = new System.Windows.Forms.PictureBox();
            this.visitSoldetix = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picLinkHome)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLinkTwitter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLinkSoldetix)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.BackColor = System.Drawing.Color.Transparent;
            this.lblCopyright.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCopyright.Location = new System.Drawing.Point(7, 35);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(19, 13);
            this.lblCopyright.TabIndex = 5;
            this.lblCopyright.Text = "...";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblVersion.Location = new System.Drawing.Point(7, 18);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(19, 13);
            this.lblVersion.TabIndex = 4;
            this.lblVersion.Text = "...";
            // 
            // lblProductName
            // 
            this.lblProductName.AutoSize = true;
            this.lblProductName.BackColor = System.Drawing.Color.Transparent;
            this.lblProductName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblProductName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProductName.Location = new System.Drawing.Point(0, 0);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(16, 13);
            this.lblProductName.TabIndex = 3;
            this.lblProductName.Text = "...";
            // 
            // txtVersionText
            // 
            this.txtVersionText.ResText = "version";
            // 
            // soldetixLine1
            // 
            this.soldetixLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.soldetixLine1.BackColor = System.Drawing.Color.Transparent;
            this.soldetixLine1.Location = new System.Drawing.Point(0, 77);
            this.soldetixLine1.Name = "soldetixLine1";
            this.soldetixLine1.Size = new System.Drawing.Size(613, 1);
            this.soldetixLine1.TabIndex = 11;
            this.soldetixLine1.Text = "soldetixLine1";
            // 
            // picLinkHome
            // 
            this.picLinkHome.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picLinkHome.Image = global::CyroRo.Apps.Properties.Resources.belsavo32;
            this.picLinkHome.Location = new System.Drawing.Point(312, 28);
            this.picLinkHome.Name = "picLinkHome";
            this.picLinkHome.Size = new System.Drawing.Size(32, 32);
            this.picLinkHome.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLinkHome.TabIndex = 13;
            this.picLinkHome.TabStop = false;
            this.picLinkHome.Click += new System.EventHandler(this.picLinkHome_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(253, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(158, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "You can visit us on the Internet";
            // 
            // picLinkTwitter
            // 
            this.picLinkTwitter.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picLinkTwitter.Image = global::CyroRo.Apps.Properties.Resources.twitter32;
            this.picLinkTwitter.Location = new System.Drawing.Point(355, 28);
            this.picLinkTwitter.Name = "picLinkTwitter";
            this.picLinkTwitter.Size = new System.Drawing.Size(32, 32);
            this.picLinkTwitter.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLinkTwitter.TabIndex = 16;
            this.picLinkTwitter.TabStop = false;
            this.picLinkTwitter.Click += new System.EventHandler(this.picLinkTwitter_Click);
            // 
            // visitHome
            // 
            this.visitHome.ResText = "ObvaVia home page";
            // 
            // visitTwitter
            // 
            this.visitTwitter.ResText = "Soldetix on twitter";
            // 
            // picLinkSoldetix
            // 
            this.picLinkSoldetix.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picLinkSoldetix.Image = global::CyroRo.Apps.Properties.Resources.Soldetix32;
            this.picLinkSoldetix.Location = new System.Drawing.Point(269, 28);
            this.picLinkSoldetix.Name = "picLinkSoldetix";
            this.picLinkSoldetix.Size = new System.Drawing.Size(32, 32);
            this.picLinkSoldetix.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLinkSoldetix.TabIndex = 17;
            this.picLinkSoldetix.TabStop = false;
            this.picLinkSoldetix.Click += new System.EventHandler(this.picLinkSoldetix_Click);
            // 
            // visitSoldetix
            // 
            this.visitSoldetix.ResText = "Soldetix home page";
            // 
            // AboutContents
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.picLinkSoldetix);
            this.Controls.Add(this.picLinkTwitter);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.picLinkHome);
            this.Controls.Add(this.soldetixLine1);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblProductName);
            this.Name = "AboutContents";
            this.Size = new System.Drawing.Size(613, 113);
            ((System.ComponentModel.ISupportInitialize)(this.picLinkHome)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLinkTwitter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLinkSoldetix)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
