namespace CyroRo.Apps.BackStage
{
    partial class Updates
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
            this.updatesContents1 = new CyroRo.Apps.BackStage.UpdatesContents();
            this.contentsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentsPanel
            // 
            this.contentsPanel.Controls.Add(this.updatesContents1);
            // 
            // backStageTitle
            // 
            this.backStageTitle.Text = "Updates";
            // 
            // updatesContents1
            // 
            this.updatesContents1.BackColor = System.Drawing.Color.Transparent;
            this.updatesContents1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.updatesContents1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.updatesContents1.Location = new System.Drawing.Point(0, 0);
            this.updatesContents1.Name = "updatesContents1";
            this.updatesContents1.Size = new System.Drawing.Size(690, 231);
            this.updatesContents1.TabIndex = 0;
            // 
            // Updates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "Updates";
            this.contentsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private UpdatesContents updatesContents1;
    }
}
