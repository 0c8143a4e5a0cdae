/*
 * A WinForms user control that edits a duration display format. SetControls loads a CvDurationFmt
 * into two check boxes and a day-length text box, and GetControls builds a new CvDurationFmt from
 * them. The day-length box is enabled only while the days box is checked. ValidateDurationControl
 * shows the ttMessage text through the error provider when the typed length fails to parse or
 * fails IsSafeLength.
 */
namespace CyroRo.Apps.Pages
{
	public class DurationFormat :
		System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.CheckEdit chkShowDays;
		private DevExpress.XtraEditors.CheckEdit chkShowSeconds;
		private DevExpress.XtraEditors.TextEdit txtDayLength;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private Soldetix.Builder.Framework.Components.TextTranslator ttMessage;

		public DurationFormat()
		{
			this.InitializeComponent();
		}

		public void SetControls( Config.Specific.CvDurationFmt durationFmt )
		{
			this.chkShowSeconds.Checked = durationFmt.UseSeconds;
			this.chkShowDays.Checked = durationFmt.UseDays;
			this.txtDayLength.Text = durationFmt.DayLength.ToString();
			// Called directly so the text box's enabled state matches the loaded flag even when
			// setting Checked raised no change event.
			this.chkShowDaysChanged();
		}

		public Config.Specific.CvDurationFmt GetControls()
		{
			return new Config.Specific.CvDurationFmt(
				this.chkShowSeconds.Checked,
				this.chkShowDays.Checked,
				this.getDayLengthSafely()
			);
		}

		private void chkShowDays_CheckedChanged( object sender, System.EventArgs e )
		{
			this.chkShowDaysChanged();
		}

		private void chkShowDaysChanged()
		{
			this.txtDayLength.Enabled = this.chkShowDays.Checked;
		}

		private decimal getDayLengthSafely()
		{
			bool ok;
			return this.getDayLengthSafely( out ok );
		}

		/// <summary>
		/// Reports through ok whether the raw text was a valid length, while always returning a
		/// usable value for GetControls.
		/// </summary>
		private decimal getDayLengthSafely( out bool ok )
		{
			decimal val;
			// NumberStyles.AllowDecimalPoint rejects signs, spaces inside the number and group
			// separators, and the null provider means the current culture's decimal separator is
			// used.
			if (!decimal.TryParse( this.txtDayLength.Text.Trim(), System.Globalization.NumberStyles.AllowDecimalPoint, null, out val ))
			{
				ok = false;
				// Unparseable or empty text falls back to 8 hours per day.
				return 8.0m;
			} else {
				ok = Config.Specific.CvDurationFmt.IsSafeLength( val );
				return Config.Specific.CvDurationFmt.MakeSafeLength( val );
			}
		}

		public bool ValidateDurationControl()
		{
			// With days hidden, the length is unused, so any earlier error is cleared and even
			// invalid text passes.
			if (!this.chkShowDays.Checked) {
				this.errorProvider.SetError( txtDayLength, string.Empty );
				return true;
			}

			bool ok;
			// Only the ok flag matters here; the adjusted value is discarded.
			getDayLengthSafely( out ok );
			this.errorProvider.SetError( this.txtDayLength, ok ? string.Empty : this.ttMessage.ResText );
			return ok;
		}

		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose( bool disposing )
		{
			// components owns errorProvider and ttMessage, so disposing it releases both.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Обязательный метод для поддержки конструктора - не изменяйте
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.chkShowDays = new DevExpress.XtraEditors.CheckEdit();
			this.chkShowSeconds = new DevExpress.XtraEditors.CheckEdit();
			this.txtDayLength = new DevExpress.XtraEditors.TextEdit();
			this.errorProvider = new System.Windows.Forms.ErrorProvider( this.components );
			this.ttMessage = new Soldetix.Builder.Framework.Components.TextTranslator( this.components );
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// chkShowDays
			// 
			this.chkShowDays.AutoSize = true;
			this.chkShowDays.Location = new System.Drawing.Point( 3, 3 );
			this.chkShowDays.Name = "chkShowDays";
			this.chkShowDays.Size = new System.Drawing.Size( 95, 17 );
			this.chkShowDays.TabIndex = 1;
			this.chkShowDays.Text = "Hours per day:";
			this.chkShowDays.CheckedChanged += new System.EventHandler( this.chkShowDays_CheckedChanged );
			// 
			// chkShowSeconds
			// 
			this.chkShowSeconds.AutoSize = true;
			this.chkShowSeconds.Location = new System.Drawing.Point( 189, 3 );
			this.chkShowSeconds.Name = "chkShowSeconds";
			this.chkShowSeconds.Size = new System.Drawing.Size( 96, 17 );
			this.chkShowSeconds.TabIndex = 0;
			this.chkShowSeconds.Text = "Show seconds";
			// 
			// txtDayLength
			// 
			this.txtDayLength.Location = new System.Drawing.Point( 100, 2 );
			this.txtDayLength.Name = "txtDayLength";
			this.txtDayLength.Size = new System.Drawing.Size( 59, 20 );
			this.txtDayLength.TabIndex = 3;
			this.txtDayLength.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			// 
			// errorProvider
			// 
			this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
			this.errorProvider.ContainerControl = this;
			// 
			// ttMessage
			// 
			this.ttMessage.ResText = "Numbers between 2.0 and 24.0 are allowed.";
			// 
			// DurationFormat
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.txtDayLength );
			this.Controls.Add( this.chkShowSeconds );
			this.Controls.Add( this.chkShowDays );
			this.Name = "DurationFormat";
			this.Size = new System.Drawing.Size( 290, 24 );
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		#endregion
	}
}
