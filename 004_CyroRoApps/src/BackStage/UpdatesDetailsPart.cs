/*
 * Shows the running application's update state in a WinForms panel: its current version and a text
 * summary of the update policy from ConfigProxy.Updates, plus the last check, status, seen version
 * and last operation from CoreCtx.Updates. SendRaiseNotification(true) fills the labels and then
 * hooks the progress callback and the StatusChanged event. Those hooks redraw the panel through
 * updateServiceStatus and SetupProgress, and SendRaiseNotification(false) unhooks them. The two
 * buttons start a manual check, or a check and install, and are enabled only while the service is
 * waiting.
 */
using Belsavo.Apps;
using Belsavo.Apps.Defs;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using CyroRo.Apps.Properties;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Auriga.Bs.Tools.Extensions;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework;
using Soldetix.Builder.Framework.Components;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace CyroRo.Apps.BackStage
{
  public class UpdatesDetailsPart : UserControl
  {
    /// <summary>
    /// Separator placed between policy parts in updatePolicy2Str.
    /// </summary>
    private const String CommaSep = ", ";
    private System.ComponentModel.IContainer components;
    private TextTranslator txManually;
    private TextTranslator txAtLaunch;
    private TextTranslator txEvery;
    private TextTranslator txWeekly;
    private TextTranslator txDaily;
    private TextTranslator txHourly;
    private TextTranslator tx2Daily;
    private TextTranslator txCheckOnly;
    private TextTranslator txAutoInstall;
    private TextTranslator txStatusInstalling;
    private TextTranslator txStatusChecking;
    private TextTranslator txStatusWaitingAuto;
    private TextTranslator txStatusWaitingManual;
    private TextTranslator txNone;
    private ToolTip tooltipError;
    private Label lblUpdatePolicy;
    private Label label7;
    private Label lblClickOnceVersion;
    private Label label6;
    private PictureBox lblLastOperationExc;
    private Label lblVersionSeen;
    private Label label10;
    private ProgressBar opProgress;
    private Label lblLastOperation;
    private Label label3;
    private Label lblStatus;
    private Label label9;
    private Label lblLastCheck;
    private Label label8;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private Soldetix.Builder.Framework.Controls.SoldetixSepLine soldetixLine1;
    private DevExpress.XtraEditors.SimpleButton btnCheckOnly;
    private TextTranslator txNever;
    private DevExpress.XtraEditors.SimpleButton btnCheckInstall;

    public UpdatesDetailsPart()
    {
      InitializeComponent();
      // Starts with a disabled, idle bar until the update service reports a state.
      SetupProgress( false );
    }
    /// <summary>
    /// Initialize runs before the hooks are added, so the labels already hold current values when a
    /// callback arrives. Each true call adds one more StatusChanged handler, so calls are expected
    /// to alternate between true and false.
    /// </summary>
    internal void SendRaiseNotification( bool activate )
    {
      if( activate )
      {
        Initialize( );
        CoreCtx.Updates.RegisterProgressCallback( ShowProgress );
        CoreEvents.Updates.StatusChanged += Updates_StatusChanged;
      }
      else
      {
        CoreCtx.Updates.RegisterProgressCallback( null );
        CoreEvents.Updates.StatusChanged -= Updates_StatusChanged;
      }
    }
    private void Initialize()
    {
      var up = CoreCtx.Updates;
      lblClickOnceVersion.Text = up.VersionCurrent.ToString( 3 );
      lblUpdatePolicy.Text = updatePolicy2Str();

      updateServiceStatus( up );
    }
    /// <summary>
    /// A percent of -1 while enabled selects the marquee style; any other call uses blocks, with
    /// the value clamped to at least 0. For example, (true, -1) gives a marquee at 0, (true, 40) a
    /// bar at 40, and (false) a disabled bar at 0.
    /// </summary>
    private void SetupProgress( Boolean fEnable, Int32 percent = -1 )
    {
      opProgress.Style = fEnable && percent == -1 ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
      opProgress.Value = Math.Max( percent, 0 );
      opProgress.Enabled = fEnable;
    }
    /// <summary>
    /// Any status other than the three handled here gives an empty string.
    /// </summary>
    private String status2Text( UpdateCenter uCenter )
    {
      switch( uCenter.Status )
      {
        case UpdateCenterStatus.Installing:
          return txStatusInstalling.ResText;
        case UpdateCenterStatus.Checking:
          return txStatusChecking.ResText;
        case UpdateCenterStatus.Waiting:
          {
            if( !ConfigProxy.Updates.AutomationEnabled )
              return txStatusWaitingManual.ResText;

            // With automation on, the waiting text fills its {0} with the formatted time of the
            // next scheduled check.
            return String.Format( txStatusWaitingAuto.ResText, FormattingCenter.Date.Format( uCenter.NextScheduledCheck ) );
          }
      }
      return String.Empty;
    }
    /// <summary>
    /// Joins the enabled policy parts with CommaSep. With automation on, check at launch, a daily
    /// interval and automatic install, the designer texts give "check at launch, check every day,
    /// automatically install". With automation on but none of the three set, the result is empty.
    /// </summary>
    private String updatePolicy2Str()
    {
      if( !ConfigProxy.Updates.AutomationEnabled )
        return txManually.ResText;

      var sb = new StringBuilder();

      if( ConfigProxy.Updates.CheckAtLaunch )
        sb.Append( txAtLaunch.ResText );

      if( ConfigProxy.Updates.CheckEveryEnabled )
      {
        // Only the launch text can come before this part, so testing CheckAtLaunch decides whether
        // a separator is needed.
        if( ConfigProxy.Updates.CheckAtLaunch )
          sb.Append( CommaSep );
        sb.Append( txEvery.ResText );
        sb.Append( getChechFrequencyStr( ConfigProxy.Updates.CheckEveryFrequency ) );
      }

      if( ConfigProxy.Updates.AutomaticInstall )
      {
        if( sb.Length > 0 )
          sb.Append( CommaSep );
        sb.Append( txAutoInstall.ResText );
      }

      return sb.ToString();
    }
    /// <summary>
    /// Both service handlers go through InvokeIfRequired before they touch any controls.
    /// </summary>
    private void Updates_StatusChanged()
    {
      this.InvokeIfRequired( () =>
      {
        updateServiceStatus( CoreCtx.Updates );
      } );
    }
    private void ShowProgress( Int32 progress )
    {
      this.InvokeIfRequired( () =>
      {
        SetupProgress( true, progress );
      } );
    }
    /// <summary>
    /// Redraws every status field from uCenter. A missing LastOperationStatus is replaced by a
    /// default OperationStatus, so Text and Exc can still be read. The error icon shows only when
    /// Exc is set.
    /// </summary>
    private void updateServiceStatus( UpdateCenter uCenter )
    {
      lblLastCheck.Text = uCenter.LastUpdateCheck.IsNotNull ? FormattingCenter.Date.Format( uCenter.LastUpdateCheck ) : txNever.ResText;
      lblStatus.Text = status2Text( uCenter );
      lblVersionSeen.Text = uCenter.VersionSeen.IsEmpty() ? txNone.ResText : uCenter.VersionSeen.ToString( 3 );

      var opStatus = uCenter.LastOperationStatus ?? new UpdateCenter.OperationStatus();
      lblLastOperation.Text = opStatus.Text;
      lblLastOperationExc.Visible = opStatus.Exc != null;
      tooltipError.SetToolTip( lblLastOperationExc, opStatus.Exc.GetMultilineDesc() );

      btnCheckOnly.Enabled = uCenter.Status == UpdateCenterStatus.Waiting;
      btnCheckInstall.Enabled = uCenter.Status == UpdateCenterStatus.Waiting;

      // Installing starts a block bar at 0, which ShowProgress then advances. Checking shows a
      // marquee, and every other status disables the bar.
      switch( uCenter.Status )
      {
        case UpdateCenterStatus.Checking:
          SetupProgress( true, -1 );
          break;
        case UpdateCenterStatus.Installing:
          SetupProgress( true, 0 );
          break;
        default:
          SetupProgress( false, -1 );
          break;
      }
    }
    /// <summary>
    /// A frequency not listed here gives an empty string, so the policy text ends with "check every
    /// ".
    /// </summary>
    private String getChechFrequencyStr( PolicyUpdateFrequency policyUpdateFrequency )
    {
      switch( policyUpdateFrequency )
      {
        case PolicyUpdateFrequency.Weekly:
          return txWeekly.ResText;
        case PolicyUpdateFrequency.Daily:
          return txDaily.ResText;
        case PolicyUpdateFrequency.TwoDaily:
          return tx2Daily.ResText;
        case PolicyUpdateFrequency.Hourly:
          return txHourly.ResText;
      }
      return String.Empty;
    }
    private void btnCheck_Click( object sender, EventArgs e )
    {
      CoreCtx.Updates.CheckUpdatesManual( );
    }
    private void btnCheckInstall_Click( object sender, EventArgs e )
    {
      CoreCtx.Updates.CheckAndInstallManual( );
    }
    /// <summary>
    /// components owns the translators and the tooltip, so disposing it releases them.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && (components != null) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }
    /// <summary>
    /// Builds the designer layout; it also sets the ResText values the tx fields return and wires
    /// both button click handlers.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdatesDetailsPart));
            this.txManually = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txAtLaunch = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txEvery = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txWeekly = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txDaily = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txHourly = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.tx2Daily = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txCheckOnly = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txAutoInstall = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txStatusInstalling = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txStatusChecking = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txStatusWaitingAuto = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txStatusWaitingManual = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txNone = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.tooltipError = new System.Windows.Forms.ToolTip(this.components);
            this.lblUpdatePolicy = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblClickOnceVersion = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblLastOperationExc = new System.Windows.Forms.PictureBox();
            this.lblVersionSeen = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.opProgress = new System.Windows.Forms.ProgressBar();
            this.lblLastOperation = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblLastCheck = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.soldetixLine1 = new Soldetix.Builder.Framework.Controls.SoldetixSepLine();
            this.btnCheckOnly = new DevExpress.XtraEditors.SimpleButton();
            this.txNever = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.btnCheckInstall = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.lblLastOperationExc)).BeginInit();
            this.SuspendLayout();
            // 
            // txManually
            // 
            this.txManually.ResText = "manually";
            // 
            // txAtLaunch
            // 
            this.txAtLaunch.ResText = "check at launch";
            // 
            // txEvery
            // 
            this.txEvery.ResText = "check every ";
            // 
            // txWeekly
            // 
            this.txWeekly.ResText = "week";
            // 
            // txDaily
            // 
            this.txDaily.ResText = "day";
            // 
            // txHourly
            // 
            this.txHourly.ResText = "hour";
            // 
            // tx2Daily
            // 
            this.tx2Daily.ResText = "2 days";
            // 
            // txCheckOnly
            // 
            this.txCheckOnly.ResText = "check only";
            // 
            // txAutoInstall
            // 
            this.txAutoInstall.ResText = "automatically install";
            // 
            // txStatusInstalling
            // 
            this.txStatusInstalling.ResText = "installing new version ...";
            // 
            // txStatusChecking
            // 
            this.txStatusChecking.ResText = "checking for updates ...";
            // 
            // txStatusWaitingAuto
            // 
            this.txStatusWaitingAuto.ResText = "next check scheduled for {0}";
            // 
            // txStatusWaitingManual
            // 
            this.txStatusWaitingManual.ResText = "waiting for manual check";
            // 
            // txNone
            // 
            this.txNone.ResText = "none";
            // 
            // tooltipError
            // 
            this.tooltipError.ToolTipTitle = "Operation Error";
            // 
            // lblUpdatePolicy
            // 
            this.lblUpdatePolicy.AutoSize = true;
            this.lblUpdatePolicy.ForeColor = System.Drawing.Color.Navy;
            this.lblUpdatePolicy.Location = new System.Drawing.Point(122, 39);
            this.lblUpdatePolicy.Name = "lblUpdatePolicy";
            this.lblUpdatePolicy.Size = new System.Drawing.Size(19, 13);
            this.lblUpdatePolicy.TabIndex = 7;
            this.lblUpdatePolicy.Text = "...";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 39);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(76, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Update policy:";
            // 
            // lblClickOnceVersion
            // 
            this.lblClickOnceVersion.AutoSize = true;
            this.lblClickOnceVersion.ForeColor = System.Drawing.Color.Navy;
            this.lblClickOnceVersion.Location = new System.Drawing.Point(122, 21);
            this.lblClickOnceVersion.Name = "lblClickOnceVersion";
            this.lblClickOnceVersion.Size = new System.Drawing.Size(19, 13);
            this.lblClickOnceVersion.TabIndex = 5;
            this.lblClickOnceVersion.Text = "...";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(101, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Application version:";
            // 
            // lblLastOperationExc
            // 
            this.lblLastOperationExc.Image = ((System.Drawing.Image)(resources.GetObject("lblLastOperationExc.Image")));
            this.lblLastOperationExc.Location = new System.Drawing.Point(98, 163);
            this.lblLastOperationExc.Name = "lblLastOperationExc";
            this.lblLastOperationExc.Size = new System.Drawing.Size(16, 16);
            this.lblLastOperationExc.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.lblLastOperationExc.TabIndex = 13;
            this.lblLastOperationExc.TabStop = false;
            this.lblLastOperationExc.Visible = false;
            // 
            // lblVersionSeen
            // 
            this.lblVersionSeen.AutoSize = true;
            this.lblVersionSeen.ForeColor = System.Drawing.Color.Navy;
            this.lblVersionSeen.Location = new System.Drawing.Point(347, 100);
            this.lblVersionSeen.Name = "lblVersionSeen";
            this.lblVersionSeen.Size = new System.Drawing.Size(19, 13);
            this.lblVersionSeen.TabIndex = 13;
            this.lblVersionSeen.Text = "...";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(274, 100);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(72, 13);
            this.label10.TabIndex = 12;
            this.label10.Text = "Version seen:";
            // 
            // opProgress
            // 
            this.opProgress.Location = new System.Drawing.Point(125, 141);
            this.opProgress.MarqueeAnimationSpeed = 50;
            this.opProgress.Name = "opProgress";
            this.opProgress.Size = new System.Drawing.Size(250, 15);
            this.opProgress.TabIndex = 16;
            // 
            // lblLastOperation
            // 
            this.lblLastOperation.AutoSize = true;
            this.lblLastOperation.ForeColor = System.Drawing.Color.Navy;
            this.lblLastOperation.Location = new System.Drawing.Point(122, 163);
            this.lblLastOperation.Name = "lblLastOperation";
            this.lblLastOperation.Size = new System.Drawing.Size(19, 13);
            this.lblLastOperation.TabIndex = 18;
            this.lblLastOperation.Text = "...";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 163);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Last operation:";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.ForeColor = System.Drawing.Color.Navy;
            this.lblStatus.Location = new System.Drawing.Point(122, 121);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(19, 13);
            this.lblStatus.TabIndex = 15;
            this.lblStatus.Text = "...";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(7, 121);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(42, 13);
            this.label9.TabIndex = 14;
            this.label9.Text = "Status:";
            // 
            // lblLastCheck
            // 
            this.lblLastCheck.AutoSize = true;
            this.lblLastCheck.ForeColor = System.Drawing.Color.Navy;
            this.lblLastCheck.Location = new System.Drawing.Point(122, 100);
            this.lblLastCheck.Name = "lblLastCheck";
            this.lblLastCheck.Size = new System.Drawing.Size(19, 13);
            this.lblLastCheck.TabIndex = 11;
            this.lblLastCheck.Text = "...";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(7, 100);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(96, 13);
            this.label8.TabIndex = 10;
            this.label8.Text = "Time of last check:";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(0, 0);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(103, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Application Status";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Location = new System.Drawing.Point(0, 78);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(86, 13);
            this.labelControl2.TabIndex = 9;
            this.labelControl2.Text = "Update Service";
            // 
            // soldetixLine1
            // 
            this.soldetixLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.soldetixLine1.BackColor = System.Drawing.Color.Transparent;
            this.soldetixLine1.Location = new System.Drawing.Point(0, 62);
            this.soldetixLine1.Name = "soldetixLine1";
            this.soldetixLine1.Size = new System.Drawing.Size(799, 1);
            this.soldetixLine1.TabIndex = 8;
            this.soldetixLine1.Text = "soldetixLine1";
            // 
            // btnCheckOnly
            // 
            this.btnCheckOnly.Location = new System.Drawing.Point(16, 217);
            this.btnCheckOnly.Name = "btnCheckOnly";
            this.btnCheckOnly.Size = new System.Drawing.Size(125, 23);
            this.btnCheckOnly.TabIndex = 19;
            this.btnCheckOnly.Text = "&Check Only";
            this.btnCheckOnly.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // txNever
            // 
            this.txNever.ResText = "never";
            // 
            // btnCheckInstall
            // 
            this.btnCheckInstall.Location = new System.Drawing.Point(147, 217);
            this.btnCheckInstall.Name = "btnCheckInstall";
            this.btnCheckInstall.Size = new System.Drawing.Size(125, 23);
            this.btnCheckInstall.TabIndex = 23;
            this.btnCheckInstall.Text = "Check && &Install";
            this.btnCheckInstall.Click += new System.EventHandler(this.btnCheckInstall_Click);
            // 
            // UpdatesDetailsPart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCheckInstall);
            this.Controls.Add(this.btnCheckOnly);
            this.Controls.Add(this.soldetixLine1);
            this.Controls.Add(this.lblLastOperationExc);
            this.Controls.Add(this.lblUpdatePolicy);
            this.Controls.Add(this.lblVersionSeen);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.opProgress);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.lblLastOperation);
            this.Controls.Add(this.lblClickOnceVersion);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.lblLastCheck);
            this.Controls.Add(this.label8);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "UpdatesDetailsPart";
            this.Size = new System.Drawing.Size(799, 264);
            ((System.ComponentModel.ISupportInitialize)(this.lblLastOperationExc)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

    }
  }
}
