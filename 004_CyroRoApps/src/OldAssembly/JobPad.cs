/*
 * A single shared tool window that shows the current job's task, description, start time and
 * elapsed duration. From it the user can start, stop, stop-and-edit or cancel that job, or start a
 * new task picked in a shortcut combo. Static ShowJobPad and CloseWnd act on the selfPtr instance,
 * which CreateJobPadPrivate wires to job and task events and to two adapters. Job, task and
 * quick-task resize events all go to DataChanged, which refreshes at once when the form is visible
 * or sets a flag that OnVisibleChanged handles on the next show. A user close only hides the form;
 * CloseWnd actually closes it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Belsavo.Help;
using CyroRo.Apps.Adapters;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using CyroRo.Apps.Extensions;
using CyroRo.Server;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework.Components;
using Soldetix.Builder.Framework.DvExpress;
using Soldetix.Builder.Framework.Forms;

namespace CyroRo.Apps.OldAssembly
{
  public class JobPad : XtraFormEx
  {
    #region Designer generated code

    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Enabled only while the form is visible, because OnVisibleChanged sets it; each tick (every
    /// 470 ms) repaints the clock and the elapsed duration.
    /// </summary>
    private System.Windows.Forms.Timer timer;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.ErrorProvider jobErrorProvider;
    private System.Windows.Forms.Button btnStopEdit;
    private System.Windows.Forms.GroupBox groupBoxTop;
    private System.Windows.Forms.GroupBox groupBoxBottom;
    private System.Windows.Forms.Button btnStart;
    private System.Windows.Forms.Button btnStop;
    private System.Windows.Forms.ComboBox comboTask;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label lblTask;
    private System.Windows.Forms.Label lblActiveSince;
    private System.Windows.Forms.Button btnStartNew;
    private System.Windows.Forms.TextBox tbDescription;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.TextBox tbDescriptionNew;
    private TextTranslator txtNotStarted;
    private System.Windows.Forms.Button btnQuick1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button btnQuick5;
    private System.Windows.Forms.Button btnQuick4;
    private System.Windows.Forms.Button btnQuick3;
    private System.Windows.Forms.Button btnQuick2;
    private System.Windows.Forms.ToolTip toolTipProvider;
    private DevExpress.XtraEditors.PanelControl panelControl1;
    private System.Windows.Forms.Button btnQuick8;
    private System.Windows.Forms.Button btnQuick7;
    private System.Windows.Forms.Button btnQuick6;
    private System.Windows.Forms.Label quickInfo8;
    private System.Windows.Forms.Label quickInfo6;
    private System.Windows.Forms.Label quickInfo4;
    private System.Windows.Forms.Label quickInfo2;
    private System.Windows.Forms.Label quickInfo7;
    private System.Windows.Forms.Label quickInfo5;
    private System.Windows.Forms.Label quickInfo3;
    private System.Windows.Forms.Label quickInfo1;
    private System.Windows.Forms.Panel bottomPanel;
    private System.Windows.Forms.Label labelNoFavInfo;
    private System.Windows.Forms.Label lblCurrentTime;
    private Soldetix.Builder.Framework.Controls.SoldetixLine soldetixLine1;
    private System.Windows.Forms.Label lblActiveFor;
    private TextTranslator txtNotStartedBig;
    private TextTranslator txtNoTask;

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JobPad));
      this.comboTask = new System.Windows.Forms.ComboBox();
      this.btnStart = new System.Windows.Forms.Button();
      this.btnStop = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.groupBoxTop = new System.Windows.Forms.GroupBox();
      this.btnStopEdit = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.label6 = new System.Windows.Forms.Label();
      this.tbDescription = new System.Windows.Forms.TextBox();
      this.lblActiveSince = new System.Windows.Forms.Label();
      this.lblTask = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.txtNoTask = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
      this.txtNotStarted = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
      this.groupBoxBottom = new System.Windows.Forms.GroupBox();
      this.labelNoFavInfo = new System.Windows.Forms.Label();
      this.bottomPanel = new System.Windows.Forms.Panel();
      this.btnStartNew = new System.Windows.Forms.Button();
      this.tbDescriptionNew = new System.Windows.Forms.TextBox();
      this.label7 = new System.Windows.Forms.Label();
      this.quickInfo8 = new System.Windows.Forms.Label();
      this.quickInfo6 = new System.Windows.Forms.Label();
      this.quickInfo4 = new System.Windows.Forms.Label();
      this.quickInfo2 = new System.Windows.Forms.Label();
      this.quickInfo7 = new System.Windows.Forms.Label();
      this.quickInfo5 = new System.Windows.Forms.Label();
      this.quickInfo3 = new System.Windows.Forms.Label();
      this.quickInfo1 = new System.Windows.Forms.Label();
      this.btnQuick8 = new System.Windows.Forms.Button();
      this.btnQuick7 = new System.Windows.Forms.Button();
      this.btnQuick6 = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.btnQuick5 = new System.Windows.Forms.Button();
      this.btnQuick4 = new System.Windows.Forms.Button();
      this.btnQuick3 = new System.Windows.Forms.Button();
      this.btnQuick2 = new System.Windows.Forms.Button();
      this.btnQuick1 = new System.Windows.Forms.Button();
      this.timer = new System.Windows.Forms.Timer(this.components);
      this.jobErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this.toolTipProvider = new System.Windows.Forms.ToolTip(this.components);
      this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
      this.lblCurrentTime = new System.Windows.Forms.Label();
      this.soldetixLine1 = new Soldetix.Builder.Framework.Controls.SoldetixLine();
      this.lblActiveFor = new System.Windows.Forms.Label();
      this.txtNotStartedBig = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
      this.groupBoxTop.SuspendLayout();
      this.groupBoxBottom.SuspendLayout();
      this.bottomPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.jobErrorProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
      this.panelControl1.SuspendLayout();
      this.SuspendLayout();
      // 
      // comboTask
      // 
      this.comboTask.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      resources.ApplyResources(this.comboTask, "comboTask");
      this.comboTask.Name = "comboTask";
      this.comboTask.Sorted = true;
      this.comboTask.Enter += new System.EventHandler(this.comboTask_Enter);
      // 
      // btnStart
      // 
      resources.ApplyResources(this.btnStart, "btnStart");
      this.btnStart.Name = "btnStart";
      this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
      // 
      // btnStop
      // 
      resources.ApplyResources(this.btnStop, "btnStop");
      this.btnStop.Name = "btnStop";
      this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
      // 
      // label1
      // 
      this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // groupBoxTop
      // 
      resources.ApplyResources(this.groupBoxTop, "groupBoxTop");
      this.groupBoxTop.Controls.Add(this.btnStopEdit);
      this.groupBoxTop.Controls.Add(this.btnCancel);
      this.groupBoxTop.Controls.Add(this.label6);
      this.groupBoxTop.Controls.Add(this.tbDescription);
      this.groupBoxTop.Controls.Add(this.lblActiveSince);
      this.groupBoxTop.Controls.Add(this.lblTask);
      this.groupBoxTop.Controls.Add(this.label4);
      this.groupBoxTop.Controls.Add(this.label3);
      this.groupBoxTop.Controls.Add(this.btnStop);
      this.groupBoxTop.Controls.Add(this.btnStart);
      this.groupBoxTop.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupBoxTop.Name = "groupBoxTop";
      this.groupBoxTop.TabStop = false;
      // 
      // btnStopEdit
      // 
      resources.ApplyResources(this.btnStopEdit, "btnStopEdit");
      this.btnStopEdit.Name = "btnStopEdit";
      this.btnStopEdit.Click += new System.EventHandler(this.btnStopEdit_Click);
      // 
      // btnCancel
      // 
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // label6
      // 
      this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.label6, "label6");
      this.label6.Name = "label6";
      // 
      // tbDescription
      // 
      resources.ApplyResources(this.tbDescription, "tbDescription");
      this.tbDescription.Name = "tbDescription";
      this.tbDescription.Enter += new System.EventHandler(this.tbDescription_Enter);
      // 
      // lblActiveSince
      // 
      this.lblActiveSince.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.lblActiveSince, "lblActiveSince");
      this.lblActiveSince.Name = "lblActiveSince";
      // 
      // lblTask
      // 
      this.lblTask.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.lblTask, "lblTask");
      this.lblTask.Name = "lblTask";
      // 
      // label4
      // 
      this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // label3
      // 
      this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // txtNoTask
      // 
      resources.ApplyResources(this.txtNoTask, "txtNoTask");
      // 
      // txtNotStarted
      // 
      resources.ApplyResources(this.txtNotStarted, "txtNotStarted");
      // 
      // groupBoxBottom
      // 
      resources.ApplyResources(this.groupBoxBottom, "groupBoxBottom");
      this.groupBoxBottom.Controls.Add(this.labelNoFavInfo);
      this.groupBoxBottom.Controls.Add(this.bottomPanel);
      this.groupBoxBottom.Controls.Add(this.quickInfo8);
      this.groupBoxBottom.Controls.Add(this.quickInfo6);
      this.groupBoxBottom.Controls.Add(this.quickInfo4);
      this.groupBoxBottom.Controls.Add(this.quickInfo2);
      this.groupBoxBottom.Controls.Add(this.quickInfo7);
      this.groupBoxBottom.Controls.Add(this.quickInfo5);
      this.groupBoxBottom.Controls.Add(this.quickInfo3);
      this.groupBoxBottom.Controls.Add(this.quickInfo1);
      this.groupBoxBottom.Controls.Add(this.btnQuick8);
      this.groupBoxBottom.Controls.Add(this.btnQuick7);
      this.groupBoxBottom.Controls.Add(this.btnQuick6);
      this.groupBoxBottom.Controls.Add(this.label2);
      this.groupBoxBottom.Controls.Add(this.btnQuick5);
      this.groupBoxBottom.Controls.Add(this.btnQuick4);
      this.groupBoxBottom.Controls.Add(this.btnQuick3);
      this.groupBoxBottom.Controls.Add(this.btnQuick2);
      this.groupBoxBottom.Controls.Add(this.btnQuick1);
      this.groupBoxBottom.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupBoxBottom.Name = "groupBoxBottom";
      this.groupBoxBottom.TabStop = false;
      // 
      // labelNoFavInfo
      // 
      this.labelNoFavInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.labelNoFavInfo, "labelNoFavInfo");
      this.labelNoFavInfo.Name = "labelNoFavInfo";
      // 
      // bottomPanel
      // 
      this.bottomPanel.Controls.Add(this.btnStartNew);
      this.bottomPanel.Controls.Add(this.tbDescriptionNew);
      this.bottomPanel.Controls.Add(this.label7);
      this.bottomPanel.Controls.Add(this.label1);
      this.bottomPanel.Controls.Add(this.comboTask);
      resources.ApplyResources(this.bottomPanel, "bottomPanel");
      this.bottomPanel.Name = "bottomPanel";
      // 
      // btnStartNew
      // 
      resources.ApplyResources(this.btnStartNew, "btnStartNew");
      this.btnStartNew.Name = "btnStartNew";
      this.btnStartNew.Click += new System.EventHandler(this.btnStartNew_Click);
      // 
      // tbDescriptionNew
      // 
      resources.ApplyResources(this.tbDescriptionNew, "tbDescriptionNew");
      this.tbDescriptionNew.Name = "tbDescriptionNew";
      this.tbDescriptionNew.Enter += new System.EventHandler(this.tbDescriptionNew_Enter);
      // 
      // label7
      // 
      this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.label7, "label7");
      this.label7.Name = "label7";
      // 
      // quickInfo8
      // 
      this.quickInfo8.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.quickInfo8, "quickInfo8");
      this.quickInfo8.Name = "quickInfo8";
      // 
      // quickInfo6
      // 
      this.quickInfo6.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.quickInfo6, "quickInfo6");
      this.quickInfo6.Name = "quickInfo6";
      // 
      // quickInfo4
      // 
      this.quickInfo4.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.quickInfo4, "quickInfo4");
      this.quickInfo4.Name = "quickInfo4";
      // 
      // quickInfo2
      // 
      this.quickInfo2.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.quickInfo2, "quickInfo2");
      this.quickInfo2.Name = "quickInfo2";
      // 
      // quickInfo7
      // 
      this.quickInfo7.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.quickInfo7, "quickInfo7");
      this.quickInfo7.Name = "quickInfo7";
      // 
      // quickInfo5
      // 
      this.quickInfo5.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.quickInfo5, "quickInfo5");
      this.quickInfo5.Name = "quickInfo5";
      // 
      // quickInfo3
      // 
      this.quickInfo3.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.quickInfo3, "quickInfo3");
      this.quickInfo3.Name = "quickInfo3";
      // 
      // quickInfo1
      // 
      this.quickInfo1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.quickInfo1, "quickInfo1");
      this.quickInfo1.Name = "quickInfo1";
      // 
      // btnQuick8
      // 
      this.btnQuick8.FlatAppearance.BorderSize = 0;
      this.btnQuick8.Image = Properties.Resources.QuickTask;
      resources.ApplyResources(this.btnQuick8, "btnQuick8");
      this.btnQuick8.Name = "btnQuick8";
      this.btnQuick8.UseVisualStyleBackColor = true;
      // 
      // btnQuick7
      // 
      this.btnQuick7.FlatAppearance.BorderSize = 0;
      this.btnQuick7.Image = Properties.Resources.QuickTask;
      resources.ApplyResources(this.btnQuick7, "btnQuick7");
      this.btnQuick7.Name = "btnQuick7";
      this.btnQuick7.UseVisualStyleBackColor = true;
      // 
      // btnQuick6
      // 
      this.btnQuick6.FlatAppearance.BorderSize = 0;
      this.btnQuick6.Image = Properties.Resources.QuickTask;
      resources.ApplyResources(this.btnQuick6, "btnQuick6");
      this.btnQuick6.Name = "btnQuick6";
      this.btnQuick6.UseVisualStyleBackColor = true;
      // 
      // label2
      // 
      this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // btnQuick5
      // 
      this.btnQuick5.FlatAppearance.BorderSize = 0;
      this.btnQuick5.Image = Properties.Resources.QuickTask;
      resources.ApplyResources(this.btnQuick5, "btnQuick5");
      this.btnQuick5.Name = "btnQuick5";
      this.btnQuick5.UseVisualStyleBackColor = true;
      // 
      // btnQuick4
      // 
      this.btnQuick4.FlatAppearance.BorderSize = 0;
      this.btnQuick4.Image = Properties.Resources.QuickTask;
      resources.ApplyResources(this.btnQuick4, "btnQuick4");
      this.btnQuick4.Name = "btnQuick4";
      this.btnQuick4.UseVisualStyleBackColor = true;
      // 
      // btnQuick3
      // 
      this.btnQuick3.FlatAppearance.BorderSize = 0;
      this.btnQuick3.Image = Properties.Resources.QuickTask;
      resources.ApplyResources(this.btnQuick3, "btnQuick3");
      this.btnQuick3.Name = "btnQuick3";
      this.btnQuick3.UseVisualStyleBackColor = true;
      // 
      // btnQuick2
      // 
      this.btnQuick2.FlatAppearance.BorderSize = 0;
      this.btnQuick2.Image = Properties.Resources.QuickTask;
      resources.ApplyResources(this.btnQuick2, "btnQuick2");
      this.btnQuick2.Name = "btnQuick2";
      this.btnQuick2.UseVisualStyleBackColor = true;
      // 
      // btnQuick1
      // 
      this.btnQuick1.FlatAppearance.BorderSize = 0;
      this.btnQuick1.Image = Properties.Resources.QuickTask;
      resources.ApplyResources(this.btnQuick1, "btnQuick1");
      this.btnQuick1.Name = "btnQuick1";
      this.btnQuick1.UseVisualStyleBackColor = true;
      // 
      // timer
      // 
      this.timer.Interval = 470;
      this.timer.Tick += new System.EventHandler(this.timer_Tick);
      // 
      // jobErrorProvider
      // 
      this.jobErrorProvider.ContainerControl = this;
      resources.ApplyResources(this.jobErrorProvider, "jobErrorProvider");
      // 
      // panelControl1
      // 
      this.panelControl1.Controls.Add(this.lblActiveFor);
      this.panelControl1.Controls.Add(this.lblCurrentTime);
      this.panelControl1.Controls.Add(this.soldetixLine1);
      this.panelControl1.Controls.Add(this.groupBoxTop);
      this.panelControl1.Controls.Add(this.groupBoxBottom);
      resources.ApplyResources(this.panelControl1, "panelControl1");
      this.panelControl1.Name = "panelControl1";
      // 
      // lblCurrentTime
      // 
      resources.ApplyResources(this.lblCurrentTime, "lblCurrentTime");
      this.lblCurrentTime.ForeColor = System.Drawing.Color.Gray;
      this.lblCurrentTime.Name = "lblCurrentTime";
      // 
      // soldetixLine1
      // 
      this.soldetixLine1.BackColor = System.Drawing.Color.Transparent;
      this.soldetixLine1.LineColor = System.Drawing.Color.DarkGray;
      this.soldetixLine1.LineDash = DashStyle.Dash;
      resources.ApplyResources(this.soldetixLine1, "soldetixLine1");
      this.soldetixLine1.Name = "soldetixLine1";
      // 
      // lblActiveFor
      // 
      resources.ApplyResources(this.lblActiveFor, "lblActiveFor");
      this.lblActiveFor.Name = "lblActiveFor";
      // 
      // txtNotStartedBig
      // 
      resources.ApplyResources(this.txtNotStartedBig, "txtNotStartedBig");
      // 
      // JobPad
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.panelControl1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.HelpButton = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "JobPad";
      this.ShowInTaskbar = false;
      this.groupBoxTop.ResumeLayout(false);
      this.groupBoxTop.PerformLayout();
      this.groupBoxBottom.ResumeLayout(false);
      this.bottomPanel.ResumeLayout(false);
      this.bottomPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.jobErrorProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
      this.panelControl1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// The one shared instance: null until CreateJobPad runs, and reset in Dispose so the next
    /// ShowJobPad builds a new form.
    /// </summary>
    private static JobPad selfPtr;

    public JobPad()
    {
      // Paired with the removal in Dispose; the handler only re-renders the start time.
      CoreEvents.Settings.LanguageCultureForDates2 += SettingsStat_DateTimeFormatterChanged;

      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Stops the timer first so no tick runs while the adapters and components below are being
        // disposed.
        if (timer != null) timer.Enabled = false;

        CoreEvents.Settings.LanguageCultureForDates2 -= SettingsStat_DateTimeFormatterChanged;

        if (adapterShortcuts != null)
        {
          adapterShortcuts.SelectionChanged -= adapterShortcuts_SelectionChanged;
        }

        if (adapterQTasks != null)
        {
          adapterQTasks.RequestResize -= AdapterQTasks_RequestResize;
        }

        // Removes the handlers added in CreateJobPadPrivate, so a disposed form no longer gets job
        // or task events.
        ClientCtx.VJob.JobChanged -= viewJob_JobChanged;
        ClientCtx.VJob.TaskChanged -= viewJob_TaskChanged;

        Disposer.Dispose(ref adapterShortcuts);
        Disposer.Dispose(ref adapterQTasks);

        Disposer.Dispose(ref components);
      }
      // Cleared even when disposing is false, so after any dispose CreateJobPad builds a fresh
      // form instead of reusing a dead one.
      selfPtr = null;
      base.Dispose(disposing);
    }

    /// <summary>
    /// Later calls reuse the existing, possibly hidden, instance and keep its state.
    /// </summary>
    private static void CreateJobPad()
    {
      if (selfPtr == null)
      {
        selfPtr = new JobPad();
        selfPtr.CreateJobPadPrivate();
      }
    }

    private void CreateJobPadPrivate()
    {
      // Width and Height are already set by InitializeComponent, so centring and clamping use the
      // real form size.
      Location = EnsureInScreen(CalcLocation());

      ClientCtx.VJob.JobChanged += viewJob_JobChanged;
      ClientCtx.VJob.TaskChanged += viewJob_TaskChanged;

      adapterShortcuts = new AdapterShortcutsCombo(comboTask);
      adapterShortcuts.SelectionChanged += adapterShortcuts_SelectionChanged;
      adapterShortcuts.InitializeView();

      adapterQTasks = new AdapterQTasks();
      adapterQTasks.Attach(toolTipProvider,
        btnQuick1, btnQuick2, btnQuick3, btnQuick4, btnQuick5, btnQuick6, btnQuick7, btnQuick8,
        quickInfo1, quickInfo2, quickInfo3, quickInfo4, quickInfo5, quickInfo6, quickInfo7, quickInfo8
      );
      adapterQTasks.InitializeView();
      adapterQTasks.RequestResize += AdapterQTasks_RequestResize;

      // No job event may have fired yet, so the flag makes the first show fill in the active task.
      bActiveTaskNeedsRefreshOnShow = true;
    }

    private AdapterShortcutsCombo adapterShortcuts;

    private AdapterQTasks adapterQTasks;

    /// <summary>
    /// Treated as a data change so that a hidden form defers the resize until it is shown.
    /// </summary>
    private void AdapterQTasks_RequestResize(object sender, EventArgs e)
    {
      DataChanged();
    }

    /// <summary>
    /// Checks the odd-numbered quick buttons from the bottom up and takes the first visible one as
    /// the last row. The form height then changes so that this row's top plus 27 lines up with
    /// bottomPanel's top. Example: row Y 120 and panel Y 180 give delta 120 + 27 - 180 = -33, so
    /// the form shrinks by 33 pixels.
    /// </summary>
    private void HandleRequestResize()
    {
      //Last visible element is:
      int lastElemY;
      if (btnQuick7.Visible) lastElemY = btnQuick7.Location.Y;
      else if (btnQuick5.Visible) lastElemY = btnQuick5.Location.Y;
      else if (btnQuick3.Visible) lastElemY = btnQuick3.Location.Y;
      else lastElemY = btnQuick1.Location.Y;

      int delta = lastElemY + 27 - bottomPanel.Location.Y;
      if (delta != 0) Size = new Size(Size.Width, Size.Height + delta);

      // A hidden first button means no quick tasks are shown, so the placeholder label appears
      // instead.
      labelNoFavInfo.Visible = !btnQuick1.Visible;
    }

    /// <summary>
    /// Clamps the location into the union of all screen bounds, using the form size. Example: a
    /// union 3840 wide, Width 300 and X 3700 give min(max(3700, 0), 3540) = 3540.
    /// </summary>
    private Point EnsureInScreen(Point location)
    {
      Rectangle rScreens = Screen.AllScreens.Aggregate(Rectangle.Empty,
        (rectangle, screen) => Rectangle.Union(rectangle, screen.Bounds)
      );

      return new Point(
        Math.Min(Math.Max(location.X, rScreens.X), rScreens.Right - Width),
        Math.Min(Math.Max(location.Y, rScreens.Y), rScreens.Bottom - Height)
      );
    }

    /// <summary>
    /// Uses the saved window location when it is valid. Otherwise it centres the form over the main
    /// form when that is visible and not minimized, and over the primary working area if not.
    /// Example: main bounds (100, 50, 800×600) and a 300×200 pad give (350, 250).
    /// </summary>
    private Point CalcLocation()
    {
      CvWindow wnd = ConfigProxy.Window.JobPad;
      Form frm = ServiceHub.Ptr.Get<IFormManager>(false).Form;

      if (wnd.IsValid)
      {
        return wnd.Location;
      }
      else
      {
        Rectangle rRef;

        if (frm.Visible && frm.WindowState != FormWindowState.Minimized)
        {
          rRef = frm.Bounds;
        }
        else
        {
          rRef = Screen.PrimaryScreen.WorkingArea;
        }

        return new Point(
          rRef.Location.X + (rRef.Width - Width) / 2,
          rRef.Location.Y + (rRef.Height - Height) / 2
        );
      }
    }

    /// <summary>
    /// Setting Visible runs OnVisibleChanged, which refreshes deferred data and starts the timer.
    /// </summary>
    public static void ShowJobPad()
    {
      CreateJobPad();
      selfPtr.Visible = true;
      selfPtr.BringToFront();
      selfPtr.Activate();
    }

    /// <summary>
    /// The forcedClosing flag lets OnFormClosing allow the close. The finally block checks selfPtr
    /// again because closing a modeless form disposes it, and Dispose sets selfPtr to null.
    /// </summary>
    public static void CloseWnd()
    {
      if (selfPtr == null) return;

      try
      {
        selfPtr.forcedClosing = true;
        selfPtr.Close();
      }
      finally
      {
        if (selfPtr != null) selfPtr.forcedClosing = false;
      }
    }

    private bool forcedClosing;

    /// <summary>
    /// True only while an instance exists and is shown.
    /// </summary>
    public static bool IsOpenForSave
    {
      get { return selfPtr != null && selfPtr.Visible; }
    }

    /// <summary>
    /// Runs on both show and hide; deferred data is refreshed only on show, while the window
    /// settings are saved in both cases.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e)
    {
      timer.Enabled = Visible;
      if (Visible)
      {
        if (bActiveTaskNeedsRefreshOnShow)
        {
          SetupActiveTask();
        }

        PrintCurrentTime();
      }
      RememberSettings();

      base.OnVisibleChanged(e);
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      RememberSettings();

      // A user close hides the form and cancels the close; other close reasons and CloseWnd let it
      // go through.
      if (e.CloseReason == CloseReason.UserClosing && !forcedClosing)
      {
        Hide();
        e.Cancel = true;
      }

      base.OnFormClosing(e);
    }

    protected override BelsavoHelpId HelpContextId()
    {
      return BelsavoHelpId.CyroroStartTasks;
    }

    private void viewJob_TaskChanged(TaskFullName taskFullName)
    {
      DataChanged();
    }

    private void viewJob_JobChanged(IDtoRunning job)
    {
      DataChanged();
    }

    private void timer_Tick(object sender, EventArgs e)
    {
      if (Visible) PrintActiveFor();
    }

    private void DataChanged()
    {
      // A hidden form does no work now; the flag makes OnVisibleChanged refresh it on the next
      // show.
      if (Visible) SetupActiveTask();
      else bActiveTaskNeedsRefreshOnShow = true;
    }

    private bool bActiveTaskNeedsRefreshOnShow;

    private void SetupActiveTask()
    {
      SetupActiveTaskInfo();
      HandleRequestResize();
    }

    /// <summary>
    /// Has two states. With a task id, the description box and Start button are enabled only while
    /// the job is not running, and Stop, Stop-edit and Cancel only while it is running. With no
    /// task id, all labels are blanked and all four buttons are disabled.
    /// </summary>
    private void SetupActiveTaskInfo()
    {
      var viewJob = ClientCtx.VJob;
      IDtoRunning job = viewJob.QrJob;

      DbIntWn taskId = job.CxTaskId();
      if (taskId.IsNotNull)
      {
        lblTask.Text = viewJob.QrTaskPath;
        tbDescription.Text = job.CxDescription().ValueNative;
        tbDescription.Enabled = !job.IsRunning();

        if (job.IsRunning())
        {
          lblActiveSince.Text = FormattingCenter.Date.Format(job.CxStarted());
          PrintActiveFor();
        }
        else
        {
          lblActiveSince.Text = txtNotStarted.ResText;
          lblActiveFor.Text = txtNotStartedBig.ResText;
        }

        btnStart.Enabled = !job.IsRunning();

        btnStop.Enabled = btnStopEdit.Enabled = btnCancel.Enabled = job.IsRunning();
      }
      else
      {
        lblTask.Text = txtNoTask.ResText;
        tbDescription.Text = String.Empty;
        lblActiveSince.Text = String.Empty;
        lblActiveFor.Text = String.Empty;

        tbDescription.Enabled = false;

        btnStart.Enabled = btnStop.Enabled = btnStopEdit.Enabled = btnCancel.Enabled = false;
      }
      // The form is now current, so the next show skips the refresh.
      bActiveTaskNeedsRefreshOnShow = false;

      // The enabled states of the buttons just changed, so the default button is chosen again.
      SetAcceptButton();
    }

    /// <summary>
    /// Always refreshes the clock; the duration is written only while the job runs, so the
    /// not-started text set elsewhere stays in place.
    /// </summary>
    private void PrintActiveFor()
    {
      PrintCurrentTime();
      if (ClientCtx.VJob.QrJob.IsRunning())
      {
        lblActiveFor.Text = FormattingCenter.DurationAndValue.Format(ClientCtx.VJob.GetDurationValue(),
          ConfigProxy.General.Fmt.FmtDurationTaskController,
          ConfigProxy.General.Fmt.FmtShowLabourValueTaskController
        );
      }
    }

    private void PrintCurrentTime()
    {
      lblCurrentTime.Text = FormattingCenter.CurrentTime.Format(DateTime.Now);
    }

    /// <summary>
    /// Called when the date culture changes; only the start-time label is re-rendered.
    /// </summary>
    private void ReformatDateTimes()
    {
      lblActiveSince.Text = ClientCtx.VJob.QrJob.IsRunning() ?
        FormattingCenter.Date.Format(ClientCtx.VJob.QrJob.Started) : txtNotStarted.ResText;
    }

    private void SettingsStat_DateTimeFormatterChanged()
    {
      ReformatDateTimes();
    }

    private void adapterShortcuts_SelectionChanged(object sender, AdapterShortcutsCombo.SelectionChangedEventArgs args)
    {
      ShortcutComboSelectionChanged(args.HasSelection, args.Commited);
    }

    /// <summary>
    /// The new description is cleared on every selection change, but the enabled states change only
    /// when the selection is committed.
    /// </summary>
    private void ShortcutComboSelectionChanged(bool hasSelection, bool commited)
    {
      tbDescriptionNew.Text = String.Empty;
      if (commited)
      {
        btnStartNew.Enabled = hasSelection;
        tbDescriptionNew.Enabled = hasSelection;
        SetAcceptButton();
      }
    }

    private void btnStart_Click(object sender, EventArgs e)
    {
      // Nothing starts unless the validator accepts the description; the error provider shows why
      // it did not.
      if (UiValidator.ActivityDescription(jobErrorProvider, tbDescription))
      {
        StandardOperations.Project.StartPresent(tbDescription.Text);
      }
    }

    private void btnStartNew_Click(object sender, EventArgs e)
    {
      if (UiValidator.ActivityDescription(jobErrorProvider, tbDescriptionNew))
      {
        StandardOperations.Project.StartFromJobPad(adapterShortcuts, tbDescriptionNew.Text);
      }
    }

    private void btnStop_Click(object sender, EventArgs e)
    {
      StandardOperations.Running.Stop(false);
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      StandardOperations.Running.Cancel(false);
    }

    /// <summary>
    /// Shares Stop with btnStop and differs only in the flag passed.
    /// </summary>
    private void btnStopEdit_Click(object sender, EventArgs e)
    {
      StandardOperations.Running.Stop(true);
    }

    /// <summary>
    /// Section 0 is worked out from focus: 1 means the top box, 2 the bottom box. The top box
    /// prefers Start, then Stop; the bottom box uses StartNew. If no rule matches, there is no
    /// default button. Example: with a stopped job and focus in the top box, Enter presses Start.
    /// </summary>
    private void SetAcceptButton(int section = 0)
    {
      if (section == 0)
      {
        if (groupBoxTop.ContainsFocus) section = 1;
        else if (groupBoxBottom.ContainsFocus) section = 2;
      }

      if (section == 1)
      {
        if (btnStart.Enabled)
        {
          AcceptButton = btnStart;
          return;
        }
        if (btnStop.Enabled)
        {
          AcceptButton = btnStop;
          return;
        }
      }
      else if (section == 2)
      {
        if (btnStartNew.Enabled)
        {
          AcceptButton = btnStartNew;
          return;
        }
      }

      AcceptButton = null;
    }

    /// <summary>
    /// Entering the combo or the new description always targets the bottom section, whatever
    /// ContainsFocus reports at that moment.
    /// </summary>
    private void comboTask_Enter(object sender, EventArgs e)
    {
      SetAcceptButton(2);
    }

    private void tbDescriptionNew_Enter(object sender, EventArgs e)
    {
      SetAcceptButton(2);
    }

    private void tbDescription_Enter(object sender, EventArgs e)
    {
      SetAcceptButton(1);
    }

    /// <summary>
    /// Stores the window state in the JobPad config entry that CalcLocation reads when the form is
    /// next created.
    /// </summary>
    private void RememberSettings()
    {
      ConfigProxy.Window.JobPad.UpdateFromWindowExtern(this);
    }
  }
}
