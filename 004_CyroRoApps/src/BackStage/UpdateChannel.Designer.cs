using System;

namespace CyroRo.Apps.BackStage
{
    partial class UpdateChannel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblBuild = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.soldetixLine1 = new Soldetix.Builder.Framework.Controls.SoldetixLine();
            this.label1 = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.txtInfoRelease = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txtInfoBeta = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txtInfoAlfa = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txtInfoTest = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.btnRunInstalled = new System.Windows.Forms.Button();
            this.btnInstalled = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.btnNotInstalled = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.lblWebLink = new System.Windows.Forms.LinkLabel();
            this.lblWebVersion = new System.Windows.Forms.Label();
            this.txtVersion = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txtInstalling = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txtFromWeb = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBuild
            // 
            this.lblBuild.AutoSize = true;
            this.lblBuild.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblBuild.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lblBuild.Location = new System.Drawing.Point(46, 27);
            this.lblBuild.Name = "lblBuild";
            this.lblBuild.Size = new System.Drawing.Size(57, 13);
            this.lblBuild.TabIndex = 0;
            this.lblBuild.Text = "(build id)";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::CyroRo.Apps.Properties.Resources.belsavo32;
            this.pictureBox1.Location = new System.Drawing.Point(8, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // soldetixLine1
            // 
            this.soldetixLine1.BackColor = System.Drawing.Color.Transparent;
            this.soldetixLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.soldetixLine1.LineColor = System.Drawing.Color.Silver;
            this.soldetixLine1.LineDash = System.Drawing.Drawing2D.DashStyle.Dot;
            this.soldetixLine1.Location = new System.Drawing.Point(0, 55);
            this.soldetixLine1.Name = "soldetixLine1";
            this.soldetixLine1.Size = new System.Drawing.Size(603, 1);
            this.soldetixLine1.TabIndex = 2;
            this.soldetixLine1.Text = "soldetixLine1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(46, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Channel";
            // 
            // lblInfo
            // 
            this.lblInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lblInfo.Location = new System.Drawing.Point(115, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(185, 32);
            this.lblInfo.TabIndex = 4;
            this.lblInfo.Text = "...";
            // 
            // txtInfoRelease
            // 
            this.txtInfoRelease.ResText = "Stable, well tested versions.\r\nComplete documentation.";
            // 
            // txtInfoBeta
            // 
            this.txtInfoBeta.ResText = "Contains most recent features.\r\nMay not be fully documented.\r\n";
            // 
            // txtInfoAlfa
            // 
            this.txtInfoAlfa.ResText = "Contains preview of new features.\r\nVersions for early adopters.";
            // 
            // txtInfoTest
            // 
            this.txtInfoTest.ResText = "Test/Debug";
            // 
            // btnRunInstalled
            // 
            this.btnRunInstalled.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRunInstalled.Location = new System.Drawing.Point(310, 15);
            this.btnRunInstalled.Name = "btnRunInstalled";
            this.btnRunInstalled.Size = new System.Drawing.Size(120, 26);
            this.btnRunInstalled.TabIndex = 5;
            this.btnRunInstalled.Text = "...";
            this.btnRunInstalled.UseVisualStyleBackColor = true;
            this.btnRunInstalled.Click += new System.EventHandler(this.btnRunInstalled_Click);
            // 
            // btnInstalled
            // 
            this.btnInstalled.ResText = "Run installed";
            // 
            // btnNotInstalled
            // 
            this.btnNotInstalled.ResText = "Not installed";
            // 
            // lblWebLink
            // 
            this.lblWebLink.AutoSize = true;
            this.lblWebLink.Location = new System.Drawing.Point(455, 12);
            this.lblWebLink.Name = "lblWebLink";
            this.lblWebLink.Size = new System.Drawing.Size(84, 13);
            this.lblWebLink.TabIndex = 6;
            this.lblWebLink.TabStop = true;
            this.lblWebLink.Text = "Install from web";
            this.lblWebLink.Visible = false;
            this.lblWebLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblWebLink_LinkClicked);
            // 
            // lblWebVersion
            // 
            this.lblWebVersion.AutoSize = true;
            this.lblWebVersion.Location = new System.Drawing.Point(455, 28);
            this.lblWebVersion.Name = "lblWebVersion";
            this.lblWebVersion.Size = new System.Drawing.Size(42, 13);
            this.lblWebVersion.TabIndex = 7;
            this.lblWebVersion.Text = "Version";
            this.lblWebVersion.Visible = false;
            // 
            // txtVersion
            // 
            this.txtVersion.ResText = "Version: ";
            // 
            // txtInstalling
            // 
            this.txtInstalling.ResText = "now installing ...";
            // 
            // txtFromWeb
            // 
            this.txtFromWeb.ResText = "Install from web";
            // 
            // UpdateChannel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblWebVersion);
            this.Controls.Add(this.lblWebLink);
            this.Controls.Add(this.btnRunInstalled);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.soldetixLine1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblBuild);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "UpdateChannel";
            this.Size = new System.Drawing.Size(603, 56);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblBuild;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Soldetix.Builder.Framework.Controls.SoldetixLine soldetixLine1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblInfo;
        private Soldetix.Builder.Framework.Components.TextTranslator txtInfoRelease;
        private Soldetix.Builder.Framework.Components.TextTranslator txtInfoBeta;
        private Soldetix.Builder.Framework.Components.TextTranslator txtInfoAlfa;
        private Soldetix.Builder.Framework.Components.TextTranslator txtInfoTest;
        private System.Windows.Forms.Button btnRunInstalled;
        private Soldetix.Builder.Framework.Components.TextTranslator btnInstalled;
        private Soldetix.Builder.Framework.Components.TextTranslator btnNotInstalled;
        private System.Windows.Forms.LinkLabel lblWebLink;
        private System.Windows.Forms.Label lblWebVersion;
        private Soldetix.Builder.Framework.Components.TextTranslator txtVersion;
        private Soldetix.Builder.Framework.Components.TextTranslator txtInstalling;
        private Soldetix.Builder.Framework.Components.TextTranslator txtFromWeb;
    }
}
