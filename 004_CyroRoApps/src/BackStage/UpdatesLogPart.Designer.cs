namespace CyroRo.Apps.BackStage
{
	partial class UpdatesLogPart
	{
		private System.ComponentModel.IContainer components = null;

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
			this.logText = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			//
			// logText
			//
			this.logText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.logText.Location = new System.Drawing.Point(0, 0);
			this.logText.Multiline = true;
			this.logText.Name = "logText";
			this.logText.ReadOnly = true;
			this.logText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.logText.Size = new System.Drawing.Size(457, 401);
			this.logText.TabIndex = 1;
			//
			// UpdatesLogPart
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.logText);
			this.Name = "UpdatesLogPart";
			this.Size = new System.Drawing.Size(457, 401);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.TextBox logText;
	}
}
