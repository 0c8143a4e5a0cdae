/*
 * Shows a fixed notice, with an error icon and a bold heading, saying that automatic updates are
 * not available.
 */
using Belsavo.Apps;
using CyroRo.Apps.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CyroRo.Apps.BackStage
{
  public class UpdatesNonePart : UserControl
  {
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraEditors.LabelControl lblDisabledExplanation;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private PictureBox pictureBox1;

    public UpdatesNonePart( )
    {
      InitializeComponent();

      // Set after InitializeComponent so the resource text replaces the designer's "..."
      // placeholder.
      lblDisabledExplanation.Text = TextResx.Version_NoUpdates;
    }
    /// <summary>
    /// The designer code here never assigns components, so the guard skips it and only base
    /// disposal runs.
    /// </summary>
    protected override void Dispose( Boolean disposing )
    {
      if( disposing && (components != null) )
        components.Dispose();

      base.Dispose( disposing );
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.lblDisabledExplanation = new DevExpress.XtraEditors.LabelControl();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // lblDisabledExplanation
      // 
      this.lblDisabledExplanation.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      this.lblDisabledExplanation.Location = new System.Drawing.Point(47, 16);
      this.lblDisabledExplanation.Name = "lblDisabledExplanation";
      this.lblDisabledExplanation.Size = new System.Drawing.Size(12, 13);
      this.lblDisabledExplanation.TabIndex = 12;
      this.lblDisabledExplanation.Text = "...";
      // 
      // labelControl1
      // 
      this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.labelControl1.Location = new System.Drawing.Point(47, 1);
      this.labelControl1.Name = "labelControl1";
      this.labelControl1.Size = new System.Drawing.Size(209, 13);
      this.labelControl1.TabIndex = 11;
      this.labelControl1.Text = "Automatic updates are not available.";
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = global::CyroRo.Apps.Properties.Resources.Error32;
      this.pictureBox1.Location = new System.Drawing.Point(0, 0);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(32, 32);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
      this.pictureBox1.TabIndex = 10;
      this.pictureBox1.TabStop = false;
      // 
      // UpdatesNonePart
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.lblDisabledExplanation);
      this.Controls.Add(this.labelControl1);
      this.Controls.Add(this.pictureBox1);
      this.Name = "UpdatesNonePart";
      this.Size = new System.Drawing.Size(425, 46);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
