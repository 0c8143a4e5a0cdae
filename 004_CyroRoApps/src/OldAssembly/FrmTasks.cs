/*
 * An MDI child window that shows the task tree next to a summary table of statistics, with at most
 * one instance open at a time through the static gSingleton field. Create builds the form, loads
 * its data and attaches it to the MDI parent, while CloseWnd and Dispose clear the static field
 * again. The constructor connects a tree adapter and a statistics adapter to the controls,
 * restores filters from Config and subscribes to settings events, which Dispose later
 * unsubscribes. Each context-menu item is refreshed through MenuContext when the menu opens, and
 * its click goes to StandardOperations or to the tree view. RememberSettings writes the filters
 * and the tree state back into Config.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belsavo.Apps.Defs.UI;
using Belsavo.Help;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using CyroRo.Apps.Adapters;
using CyroRo.Apps.Properties;
using CyroRo.Server;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework.DvExpress;

namespace CyroRo.Apps.OldAssembly
{
	/// <summary>
	/// Through IUIProvider the form exposes the tree adapter as its task selection provider, with
	/// no work-item provider and no UI features.
	/// </summary>
	internal class FrmTasks : MapleForm, IFrmTasks, IUIProvider
	{
		/// <summary>
		/// Owns ctxWorkItems and taskInfoOnStatusBar, which are created with this container, and is
		/// disposed in Dispose.
		/// </summary>
		private IContainer components = null;

		private Panel infoPanel;

		private Panel panelTree;

		private TaskTreeView taskTreeView;

		private DateTimePicker dtRangeFrom;

		private DateTimePicker dtRangeTo;

		private LabelControl label8;

		private LabelControl label9;

		private GroupBox gbPeriod;

		/// <summary>
		/// Set by Create and cleared by CloseWnd and Dispose, so a later Create after closing
		/// builds a fresh form.
		/// </summary>
		private static FrmTasks gSingleton;

		private ContextMenuStrip ctxWorkItems;

		private ToolStripMenuItem ctxNewTask;

		private ToolStripMenuItem ctxModifyTask;

		private ToolStripMenuItem ctxDeleteTask;

		private ToolStripSeparator toolStripSeparator2;

		private ToolStripMenuItem ctxStartTask;

		private ToolStripSeparator toolStripSeparator4;

		private ToolStripMenuItem ctxActive;

		private TaskInfoOnStatusBar taskInfoOnStatusBar;

		private ToolStripSeparator toolStripSeparator5;

		private ToolStripMenuItem ctxNewWorkItem;

		private ToolStripMenuItem ctxStopTask;

		private ToolStripMenuItem ctxStopReviewTask;

		private ToolStripMenuItem ctxContainerToolStripMenuItem;

		private ToolStripSeparator toolStripSeparator7;

		private ToolStripMenuItem sortMenuItemCtx;

		private ToolStripMenuItem ctxStartTaskCont;

		private ToolStripSeparator toolStripSeparator9;

		private ToolStripMenuItem commandExpandAllCtx;

		private ToolStripMenuItem commandCollapseAllCtx;

		private ListView lvSummary;

		private ColumnHeader clmLegend;

		private ColumnHeader clmSolo;

		private ColumnHeader clmFamily;

		private ToolStripMenuItem hiddenToolStripMenuItemCtx;

		private TreeVisibilityMenu treeVisibilityMenu;

		private DevExpress.XtraEditors.TextEdit tbRootTask;

		private DevExpress.XtraEditors.LabelControl label1;

		private ToolStripMenuItem reparentTaskToolStripMenuItemCtx;

		private ToolStripMenuItem renameTaskToolStripMenuItemCtx;

		private ToolStripSeparator toolStripSeparator11;

		private ToolStripMenuItem toolStripMenuItemCopyStructureCtx;

		private Panel panelBody;

		private LabelControl labelControl1;

		private LabelControl labelControl2;

		private DevExpress.XtraEditors.ComboBoxEdit cmbFilterInvoiced;

		private DevExpress.XtraEditors.ComboBoxEdit cmbFilterHidden;

		private ToolStripMenuItem ctxFavourite;

		private ToolStripMenuItem toolStripMenuItemPasteStructureCtx;

		/// <summary>
		/// Created in the constructor after the controls exist, it wraps taskTreeView and
		/// treeVisibilityMenu, and every StandardOperations call from the menu receives it as the
		/// selection source.
		/// </summary>
		private AdapterTaskTreeView adapterTaskTreeView;

		/// <summary>
		/// Attached to the tree adapter, both date pickers, both filter combos and tbRootTask as
		/// inputs, and to lvSummary as output.
		/// </summary>
		private AdapterStatistics adapterStatistics;

		/// <summary>
		/// Layout stays suspended until every property is set, and sizes, positions and texts are
		/// read from the form's resources. The context menu is attached to taskTreeView, and its
		/// Opening event refreshes the items. treeVisibilityMenu starts at FirstHidden, but
		/// RestoreSettings overwrites that value.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmTasks));
			this.infoPanel = new System.Windows.Forms.Panel();
			this.tbRootTask = new DevExpress.XtraEditors.TextEdit();
			this.label1 = new DevExpress.XtraEditors.LabelControl();
			this.lvSummary = new System.Windows.Forms.ListView();
			this.clmLegend = new System.Windows.Forms.ColumnHeader();
			this.clmSolo = new System.Windows.Forms.ColumnHeader();
			this.clmFamily = new System.Windows.Forms.ColumnHeader();
			this.gbPeriod = new System.Windows.Forms.GroupBox();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.cmbFilterInvoiced = new DevExpress.XtraEditors.ComboBoxEdit();
			this.cmbFilterHidden = new DevExpress.XtraEditors.ComboBoxEdit();
			this.label9 = new DevExpress.XtraEditors.LabelControl();
			this.dtRangeFrom = new System.Windows.Forms.DateTimePicker();
			this.dtRangeTo = new System.Windows.Forms.DateTimePicker();
			this.label8 = new DevExpress.XtraEditors.LabelControl();
			this.panelTree = new System.Windows.Forms.Panel();
			this.taskTreeView = new CyroRo.Apps.Adapters.TaskTreeView();
			this.ctxWorkItems = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxNewTask = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxModifyTask = new System.Windows.Forms.ToolStripMenuItem();
			this.renameTaskToolStripMenuItemCtx = new System.Windows.Forms.ToolStripMenuItem();
			this.reparentTaskToolStripMenuItemCtx = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxDeleteTask = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxContainerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxActive = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxFavourite = new System.Windows.Forms.ToolStripMenuItem();
			this.hiddenToolStripMenuItemCtx = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxStartTask = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxStartTaskCont = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxStopTask = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxStopReviewTask = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxNewWorkItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.sortMenuItemCtx = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemCopyStructureCtx = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemPasteStructureCtx = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.commandExpandAllCtx = new System.Windows.Forms.ToolStripMenuItem();
			this.commandCollapseAllCtx = new System.Windows.Forms.ToolStripMenuItem();
			this.treeVisibilityMenu = new CyroRo.Apps.Adapters.TreeVisibilityMenu();
			this.taskInfoOnStatusBar = new TaskInfoOnStatusBar(this.components);
			this.panelBody = new System.Windows.Forms.Panel();
			this.infoPanel.SuspendLayout();
			this.tbRootTask.Properties.BeginInit();
			this.gbPeriod.SuspendLayout();
			this.cmbFilterInvoiced.Properties.BeginInit();
			this.cmbFilterHidden.Properties.BeginInit();
			this.panelTree.SuspendLayout();
			this.ctxWorkItems.SuspendLayout();
			this.panelBody.SuspendLayout();
			base.SuspendLayout();
			this.infoPanel.BackColor = System.Drawing.SystemColors.Control;
			this.infoPanel.Controls.Add(this.tbRootTask);
			this.infoPanel.Controls.Add(this.label1);
			this.infoPanel.Controls.Add(this.lvSummary);
			this.infoPanel.Controls.Add(this.gbPeriod);
			resources.ApplyResources(this.infoPanel, "infoPanel");
			this.infoPanel.Name = "infoPanel";
			resources.ApplyResources(this.tbRootTask, "tbRootTask");
			this.tbRootTask.Name = "tbRootTask";
			this.tbRootTask.Properties.ReadOnly = true;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.lvSummary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.clmLegend, this.clmSolo, this.clmFamily });
			resources.ApplyResources(this.lvSummary, "lvSummary");
			this.lvSummary.FullRowSelect = true;
			this.lvSummary.GridLines = true;
			this.lvSummary.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvSummary.MultiSelect = false;
			this.lvSummary.Name = "lvSummary";
			this.lvSummary.Scrollable = false;
			this.lvSummary.UseCompatibleStateImageBehavior = false;
			this.lvSummary.View = System.Windows.Forms.View.Details;
			resources.ApplyResources(this.clmLegend, "clmLegend");
			resources.ApplyResources(this.clmSolo, "clmSolo");
			resources.ApplyResources(this.clmFamily, "clmFamily");
			resources.ApplyResources(this.gbPeriod, "gbPeriod");
			this.gbPeriod.Controls.Add(this.labelControl1);
			this.gbPeriod.Controls.Add(this.labelControl2);
			this.gbPeriod.Controls.Add(this.cmbFilterInvoiced);
			this.gbPeriod.Controls.Add(this.cmbFilterHidden);
			this.gbPeriod.Controls.Add(this.label9);
			this.gbPeriod.Controls.Add(this.dtRangeFrom);
			this.gbPeriod.Controls.Add(this.dtRangeTo);
			this.gbPeriod.Controls.Add(this.label8);
			this.gbPeriod.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbPeriod.Name = "gbPeriod";
			this.gbPeriod.TabStop = false;
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			resources.ApplyResources(this.labelControl2, "labelControl2");
			this.labelControl2.Name = "labelControl2";
			resources.ApplyResources(this.cmbFilterInvoiced, "cmbFilterInvoiced");
			this.cmbFilterInvoiced.Name = "cmbFilterInvoiced";
			this.cmbFilterInvoiced.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("cmbFilterInvoiced.Properties.Buttons"))
			});
			this.cmbFilterInvoiced.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F6);
			resources.ApplyResources(this.cmbFilterHidden, "cmbFilterHidden");
			this.cmbFilterHidden.Name = "cmbFilterHidden";
			this.cmbFilterHidden.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("cmbFilterHidden.Properties.Buttons"))
			});
			this.cmbFilterHidden.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F6);
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			this.dtRangeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			resources.ApplyResources(this.dtRangeFrom, "dtRangeFrom");
			this.dtRangeFrom.Name = "dtRangeFrom";
			this.dtRangeFrom.ShowCheckBox = true;
			this.dtRangeTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			resources.ApplyResources(this.dtRangeTo, "dtRangeTo");
			this.dtRangeTo.Name = "dtRangeTo";
			this.dtRangeTo.ShowCheckBox = true;
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			this.panelTree.BackColor = System.Drawing.SystemColors.Control;
			this.panelTree.Controls.Add(this.taskTreeView);
			this.panelTree.Controls.Add(this.treeVisibilityMenu);
			resources.ApplyResources(this.panelTree, "panelTree");
			this.panelTree.Name = "panelTree";
			this.taskTreeView.ContextMenuStrip = this.ctxWorkItems;
			resources.ApplyResources(this.taskTreeView, "taskTreeView");
			this.taskTreeView.HideSelection = false;
			this.taskTreeView.LabelEdit = true;
			this.taskTreeView.Name = "taskTreeView";
			this.taskTreeView.Organizable = true;
			this.ctxWorkItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.ctxNewTask, this.ctxModifyTask, this.renameTaskToolStripMenuItemCtx, this.reparentTaskToolStripMenuItemCtx, this.ctxDeleteTask, this.toolStripSeparator4, this.ctxContainerToolStripMenuItem, this.ctxActive, this.ctxFavourite, this.hiddenToolStripMenuItemCtx, this.toolStripSeparator2, this.ctxStartTask, this.ctxStartTaskCont, this.ctxStopTask, this.ctxStopReviewTask, this.toolStripSeparator5, this.ctxNewWorkItem, this.toolStripSeparator7, this.sortMenuItemCtx, this.toolStripSeparator11, this.toolStripMenuItemCopyStructureCtx, this.toolStripMenuItemPasteStructureCtx, this.toolStripSeparator9, this.commandExpandAllCtx, this.commandCollapseAllCtx });
			this.ctxWorkItems.Name = "ctxTasks";
			resources.ApplyResources(this.ctxWorkItems, "ctxWorkItems");
			this.ctxWorkItems.Opening += new System.ComponentModel.CancelEventHandler(this.ctxWorkItems_Opening);
			this.ctxNewTask.Image = CyroRo.Apps.Properties.Resources.ProjectAdd;
			this.ctxNewTask.Name = "ctxNewTask";
			resources.ApplyResources(this.ctxNewTask, "ctxNewTask");
			this.ctxNewTask.Click += new System.EventHandler(this.ctxNewTask_Click);
			this.ctxModifyTask.Image = CyroRo.Apps.Properties.Resources.ProjectEdit;
			this.ctxModifyTask.Name = "ctxModifyTask";
			resources.ApplyResources(this.ctxModifyTask, "ctxModifyTask");
			this.ctxModifyTask.Click += new System.EventHandler(this.ctxModifyTask_Click);
			this.renameTaskToolStripMenuItemCtx.Image = CyroRo.Apps.Properties.Resources.ProjectRename;
			this.renameTaskToolStripMenuItemCtx.Name = "renameTaskToolStripMenuItemCtx";
			resources.ApplyResources(this.renameTaskToolStripMenuItemCtx, "renameTaskToolStripMenuItemCtx");
			this.renameTaskToolStripMenuItemCtx.Click += new System.EventHandler(this.renameTaskToolStripMenuItemCtx_Click);
			this.reparentTaskToolStripMenuItemCtx.Image = CyroRo.Apps.Properties.Resources.ProjectReparent;
			this.reparentTaskToolStripMenuItemCtx.Name = "reparentTaskToolStripMenuItemCtx";
			resources.ApplyResources(this.reparentTaskToolStripMenuItemCtx, "reparentTaskToolStripMenuItemCtx");
			this.reparentTaskToolStripMenuItemCtx.Click += new System.EventHandler(this.reparentTaskToolStripMenuItemCtx_Click);
			this.ctxDeleteTask.Image = CyroRo.Apps.Properties.Resources.ProjectDelete;
			this.ctxDeleteTask.Name = "ctxDeleteTask";
			resources.ApplyResources(this.ctxDeleteTask, "ctxDeleteTask");
			this.ctxDeleteTask.Click += new System.EventHandler(this.ctxDeleteTask_Click);
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			this.ctxContainerToolStripMenuItem.Image = CyroRo.Apps.Properties.Resources.ProjectContainer;
			this.ctxContainerToolStripMenuItem.Name = "ctxContainerToolStripMenuItem";
			resources.ApplyResources(this.ctxContainerToolStripMenuItem, "ctxContainerToolStripMenuItem");
			this.ctxContainerToolStripMenuItem.Click += new System.EventHandler(this.ctxContainerToolStripMenuItem_Click);
			this.ctxActive.Image = CyroRo.Apps.Properties.Resources.ProjectPinned;
			this.ctxActive.Name = "ctxActive";
			resources.ApplyResources(this.ctxActive, "ctxActive");
			this.ctxActive.Click += new System.EventHandler(this.ctxActive_Click);
			this.ctxFavourite.Image = CyroRo.Apps.Properties.Resources.ProjectFavourite;
			this.ctxFavourite.Name = "ctxFavourite";
			resources.ApplyResources(this.ctxFavourite, "ctxFavourite");
			this.ctxFavourite.Click += new System.EventHandler(this.ctxFavourite_Click);
			this.hiddenToolStripMenuItemCtx.Image = CyroRo.Apps.Properties.Resources.ProjectHidden;
			this.hiddenToolStripMenuItemCtx.Name = "hiddenToolStripMenuItemCtx";
			resources.ApplyResources(this.hiddenToolStripMenuItemCtx, "hiddenToolStripMenuItemCtx");
			this.hiddenToolStripMenuItemCtx.Click += new System.EventHandler(this.hiddenToolStripMenuItemCtx_Click);
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			this.ctxStartTask.Image = CyroRo.Apps.Properties.Resources.StartTask;
			this.ctxStartTask.Name = "ctxStartTask";
			resources.ApplyResources(this.ctxStartTask, "ctxStartTask");
			this.ctxStartTask.Click += new System.EventHandler(this.ctxStartTask_Click);
			this.ctxStartTaskCont.Image = CyroRo.Apps.Properties.Resources.StartTaskCont;
			this.ctxStartTaskCont.Name = "ctxStartTaskCont";
			resources.ApplyResources(this.ctxStartTaskCont, "ctxStartTaskCont");
			this.ctxStartTaskCont.Click += new System.EventHandler(this.ctxStartTaskCont_Click);
			this.ctxStopTask.Image = CyroRo.Apps.Properties.Resources.StopTask;
			this.ctxStopTask.Name = "ctxStopTask";
			resources.ApplyResources(this.ctxStopTask, "ctxStopTask");
			this.ctxStopTask.Click += new System.EventHandler(this.ctxStopTask_Click);
			this.ctxStopReviewTask.Image = CyroRo.Apps.Properties.Resources.StopTaskReview;
			this.ctxStopReviewTask.Name = "ctxStopReviewTask";
			resources.ApplyResources(this.ctxStopReviewTask, "ctxStopReviewTask");
			this.ctxStopReviewTask.Click += new System.EventHandler(this.ctxStopReviewTask_Click);
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			this.ctxNewWorkItem.Name = "ctxNewWorkItem";
			resources.ApplyResources(this.ctxNewWorkItem, "ctxNewWorkItem");
			this.ctxNewWorkItem.Click += new System.EventHandler(this.ctxNewWorkItem_Click);
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
			this.sortMenuItemCtx.Image = CyroRo.Apps.Properties.Resources.SortAscending;
			this.sortMenuItemCtx.Name = "sortMenuItemCtx";
			resources.ApplyResources(this.sortMenuItemCtx, "sortMenuItemCtx");
			this.sortMenuItemCtx.Click += new System.EventHandler(this.sortMenuItemCtx_Click);
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
			this.toolStripMenuItemCopyStructureCtx.Image = CyroRo.Apps.Properties.Resources.StructureCopy;
			this.toolStripMenuItemCopyStructureCtx.Name = "toolStripMenuItemCopyStructureCtx";
			resources.ApplyResources(this.toolStripMenuItemCopyStructureCtx, "toolStripMenuItemCopyStructureCtx");
			this.toolStripMenuItemCopyStructureCtx.Click += new System.EventHandler(this.toolStripMenuItemCopyStructureCtx_Click);
			this.toolStripMenuItemPasteStructureCtx.Image = CyroRo.Apps.Properties.Resources.StructurePaste;
			this.toolStripMenuItemPasteStructureCtx.Name = "toolStripMenuItemPasteStructureCtx";
			resources.ApplyResources(this.toolStripMenuItemPasteStructureCtx, "toolStripMenuItemPasteStructureCtx");
			this.toolStripMenuItemPasteStructureCtx.Click += new System.EventHandler(this.toolStripMenuItemPasteStructureCtx_Click);
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
			this.commandExpandAllCtx.Name = "commandExpandAllCtx";
			resources.ApplyResources(this.commandExpandAllCtx, "commandExpandAllCtx");
			this.commandExpandAllCtx.Click += new System.EventHandler(this.commandExpandAllCtx_Click);
			this.commandCollapseAllCtx.Name = "commandCollapseAllCtx";
			resources.ApplyResources(this.commandCollapseAllCtx, "commandCollapseAllCtx");
			this.commandCollapseAllCtx.Click += new System.EventHandler(this.commandCollapseAllCtx_Click);
			resources.ApplyResources(this.treeVisibilityMenu, "treeVisibilityMenu");
			this.treeVisibilityMenu.BackColor = System.Drawing.Color.Transparent;
			this.treeVisibilityMenu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.treeVisibilityMenu.Name = "treeVisibilityMenu";
			this.treeVisibilityMenu.TreeVisibility = TaskTreeVisibility.FirstHidden;
			this.panelBody.Controls.Add(this.panelTree);
			this.panelBody.Controls.Add(this.infoPanel);
			resources.ApplyResources(this.panelBody, "panelBody");
			this.panelBody.Name = "panelBody";
			resources.ApplyResources(this, "$this");
			base.Controls.Add(this.panelBody);
			base.Name = "FrmTasks";
			base.ShowInTaskbar = false;
			this.infoPanel.ResumeLayout(false);
			this.infoPanel.PerformLayout();
			this.tbRootTask.Properties.EndInit();
			this.gbPeriod.ResumeLayout(false);
			this.gbPeriod.PerformLayout();
			this.cmbFilterInvoiced.Properties.EndInit();
			this.cmbFilterHidden.Properties.EndInit();
			this.panelTree.ResumeLayout(false);
			this.panelTree.PerformLayout();
			this.ctxWorkItems.ResumeLayout(false);
			this.panelBody.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		public FrmTasks()
		{
			InitializeComponent();
			// Needs lvSummary to exist, so it must follow InitializeComponent.
			InitializeComponentPlus();
			// Copies the font of the main form held by IFormManager.
			Font = ServiceHub.Ptr.Get<IFormManager>(false).Form.Font;
			SetupPickers();
			// Applies the calendar style setting to both pickers before any saved values are
			// restored.
			DropDownChanged();
			// The combos are prepared here, ahead of RestoreSettings, which assigns their
			// SelectedIndex.
			ComboFilterHiddenInvoiced.SetupHidden(cmbFilterHidden);
			ComboFilterHiddenInvoiced.SetupInvoiced(cmbFilterInvoiced);
			adapterTaskTreeView = new AdapterTaskTreeView(taskTreeView, treeVisibilityMenu);
			adapterStatistics = new AdapterStatistics();
			adapterTaskTreeView.SelectedTaskChanged += adapterTaskTreeView_SelectedTaskChanged;
			adapterTaskTreeView.SelecteTaskInfoChanged += adapterTaskTreeView_SelecteTaskInfoChanged;
			// Both output and input controls are attached before RestoreSettings, so restored
			// values land on controls already wired to the statistics adapter.
			adapterStatistics.AttachOutputControls(lvSummary);
			adapterStatistics.AttachInputControls(adapterTaskTreeView, dtRangeFrom, dtRangeTo, cmbFilterHidden, cmbFilterInvoiced, tbRootTask);
			RestoreSettings();
			// Each of these four subscriptions has a matching removal in Dispose.
			CoreEvents.Settings.DropDownPickerInTasks += SettingsStat_StatisticsDropDownChanged;
			CoreEvents.Settings.LanguageCultureForDates2 += SettingsStat_DateTimeFormatterChanged;
			CoreEvents.Settings.LanguageCultureForCurrencies2 += Settings_LanguageCultureForCurrencies2;
			CoreEvents.Settings.TaskCreateTimeShownInStatus += MapleConfiguration_ShowCreateTimeChanged;
		}

		private void InitializeComponentPlus()
		{
			// Adds five rows, each holding a legend text and two empty cells for the clmSolo and
			// clmFamily columns. The statistics adapter attached to lvSummary works with these
			// cells.
			lvSummary.Items.AddRange(new ListViewItem[]
			{
				new ListViewItem(new string[]
				{
					FrmTasksResx.Row1,
					string.Empty,
					string.Empty
				}),
				new ListViewItem(new string[]
				{
					FrmTasksResx.Row2,
					string.Empty,
					string.Empty
				}),
				new ListViewItem(new string[]
				{
					FrmTasksResx.Row3,
					string.Empty,
					string.Empty
				}),
				new ListViewItem(new string[]
				{
					FrmTasksResx.Row4,
					string.Empty,
					string.Empty
				}),
				new ListViewItem(new string[]
				{
					FrmTasksResx.Row5,
					string.Empty,
					string.Empty
				})
			});
		}

		protected override void Dispose(bool disposing)
		{
			// Under Mono a closed MDI child is disposed twice (by its MdiClient and by Close).
			if (disposing && !IsDisposed)
			{
				// Clears the static field so that IsOpenForSave turns false and Create builds a
				// new form next time.
				gSingleton = null;
				adapterTaskTreeView.SelectedTaskChanged -= adapterTaskTreeView_SelectedTaskChanged;
				adapterTaskTreeView.SelecteTaskInfoChanged -= adapterTaskTreeView_SelecteTaskInfoChanged;
				CoreEvents.Settings.DropDownPickerInTasks -= SettingsStat_StatisticsDropDownChanged;
				CoreEvents.Settings.LanguageCultureForDates2 -= SettingsStat_DateTimeFormatterChanged;
				CoreEvents.Settings.LanguageCultureForCurrencies2 -= Settings_LanguageCultureForCurrencies2;
				CoreEvents.Settings.TaskCreateTimeShownInStatus -= MapleConfiguration_ShowCreateTimeChanged;
				Disposer.Dispose(ref adapterStatistics);
				Disposer.Dispose(ref adapterTaskTreeView);
				Disposer.Dispose(ref components);
			}
			base.Dispose(disposing);
		}

		private void SetupPickers()
		{
			FormattingCenter.Adapter.InitializeDateTimePickers(new DateTimePicker[]
			{
				dtRangeFrom,
				dtRangeTo
			});
		}

		private void DropDownChanged()
		{
			// With the dropdown-calendar setting off, the pickers show up/down spin buttons
			// instead.
			dtRangeFrom.ShowUpDown = !Config.ConfigProxy.Window.Gui.TasksDropDownCalendar;
			dtRangeTo.ShowUpDown = !Config.ConfigProxy.Window.Gui.TasksDropDownCalendar;
		}

		public static void CloseWnd()
		{
			if (gSingleton != null)
			{
				// Closing may also run Dispose, which clears the field; setting it to null here
				// covers the case where it does not.
				gSingleton.Close();
				gSingleton = null;
			}
		}

		public static void Create(Form mdi)
		{
			// A second call only raises the existing window.
			if (gSingleton != null)
			{
				gSingleton.BringToFront();
			}
			else
			{
				try
				{
					// If the constructor throws, gSingleton stays null. If LoadData throws, the
					// half-built form is disposed, which clears gSingleton, and the exception is
					// rethrown.
					gSingleton = new FrmTasks();
					gSingleton.LoadData();
				}
				catch
				{
					if (gSingleton != null)
					{
						gSingleton.Dispose();
					}
					throw;
				}
				// Runs only after a successful load, and sets the MDI parent before Show so the
				// form opens as a child of mdi.
				gSingleton.MdiParent = mdi;
				gSingleton.Show();
			}
		}

		public static bool IsOpenForSave => gSingleton != null;

		private void adapterTaskTreeView_SelectedTaskChanged(TaskSelectionType selectionType, IDtoProject selectedTask)
		{
			// Both the selection event and the task-info event redraw the same status text.
			SetStatusBarForTask(selectedTask);
		}

		private void adapterTaskTreeView_SelecteTaskInfoChanged(IDtoProject selectedTask)
		{
			SetStatusBarForTask(selectedTask);
		}

		/// <summary>
		/// Casts the main form to CyroRoForm and passes along the TaskCreateTimeOnStatus flag.
		/// selectedTask may be null when ForceStatusBarText has no adapter or no selection.
		/// </summary>
		private void SetStatusBarForTask(IDtoProject selectedTask)
		{
			((CyroRoForm)ServiceHub.Ptr.Get<IFormManager>(false).Form).SetStatusBarText(this, taskInfoOnStatusBar.GetStatusBarText(selectedTask, Config.ConfigProxy.Window.Gui.TaskCreateTimeOnStatus));
		}

		protected override void ForceStatusBarText()
		{
			// The ?. lets this run when adapterTaskTreeView is null, passing null as the task.
			SetStatusBarForTask(adapterTaskTreeView?.SelectedTask);
		}

		private void LoadData()
		{
			// The statistics view is initialised before the tree is built from the saved TreeMap.
			adapterStatistics.InitializeView();
			adapterTaskTreeView.InitializeViewForTaskTree(Config.ConfigProxy.Window.TasksPrv.TreeMap);
		}

		protected override void RememberSettings()
		{
			// An unchecked picker is stored as DbDateWn.Null. The combo indices are cast straight
			// to the filter enums, so the order of the combo items must match the enum values. For
			// example, index 0 maps to the enum member whose value is 0.
			Config.ConfigProxy.Window.TasksPrv = new Config.Specific.CvWindowTasks(dtRangeFrom.Checked ? (DbDateWn)dtRangeFrom.Value : DbDateWn.Null, dtRangeTo.Checked ? (DbDateWn)dtRangeTo.Value : DbDateWn.Null, (FilterByHidden)cmbFilterHidden.SelectedIndex, (FilterByInvoiced)cmbFilterInvoiced.SelectedIndex, (int)treeVisibilityMenu.TreeVisibility);
			// Saves the tree state into the TreeMap of the settings object that was just assigned.
			adapterTaskTreeView.SaveTreeViewStatus(Config.ConfigProxy.Window.TasksPrv.TreeMap);
		}

		private void RestoreSettings()
		{
			if (Config.ConfigProxy.Window.TasksPrv.IsValid)
			{
				// The assignment sets Checked to whether a date was stored, and Value is written
				// only when it was.
				if (dtRangeFrom.Checked = Config.ConfigProxy.Window.TasksPrv.FromDate.IsNotNull)
				{
					dtRangeFrom.Value = Config.ConfigProxy.Window.TasksPrv.FromDate.ValueNative;
				}
				if (dtRangeTo.Checked = Config.ConfigProxy.Window.TasksPrv.ToDate.IsNotNull)
				{
					dtRangeTo.Value = Config.ConfigProxy.Window.TasksPrv.ToDate.ValueNative;
				}
				// Casts the stored enums back to indices, which must fall within the range of the
				// combo items.
				cmbFilterHidden.SelectedIndex = (int)Config.ConfigProxy.Window.TasksPrv.FilterByHidden;
				cmbFilterInvoiced.SelectedIndex = (int)Config.ConfigProxy.Window.TasksPrv.FilterByInvoiced;
				treeVisibilityMenu.TreeVisibility = CorrectTreeVisibility((TaskTreeVisibility)Config.ConfigProxy.Window.TasksPrv.TreeVisibility);
			}
			else
			{
				// Without valid stored settings, both dates are unchecked, both filters take their
				// first item and the tree shows All.
				dtRangeFrom.Checked = false;
				dtRangeTo.Checked = false;
				cmbFilterHidden.SelectedIndex = 0;
				cmbFilterInvoiced.SelectedIndex = 0;
				treeVisibilityMenu.TreeVisibility = CorrectTreeVisibility(TaskTreeVisibility.All);
			}
		}

		/// <summary>
		/// Only All, Regular and FirstHidden are accepted from stored settings; any other value,
		/// such as an out-of-range stored integer, falls back to All.
		/// </summary>
		private TaskTreeVisibility CorrectTreeVisibility(TaskTreeVisibility visibility)
		{
			// A stored integer such as 99 matches none of the three values and becomes All.
			if (visibility != TaskTreeVisibility.All && visibility != TaskTreeVisibility.Regular && visibility != TaskTreeVisibility.FirstHidden)
			{
				visibility = TaskTreeVisibility.All;
			}
			return visibility;
		}

		private void ctxWorkItems_Opening(object sender, CancelEventArgs e)
		{
			// A fresh MenuContext is built on each opening, so the item states reflect the tree
			// selection at that moment.
			MenuContext menu = new MenuContext
			{
				TaskSelectionProvider = adapterTaskTreeView
			};
			menu.Update(MenuCommandId.ModifyTask, ctxModifyTask);
			menu.Update(MenuCommandId.NewTask, ctxNewTask);
			menu.Update(MenuCommandId.RenameTask, renameTaskToolStripMenuItemCtx);
			menu.Update(MenuCommandId.StartTask, ctxStartTask);
			menu.Update(MenuCommandId.StartTaskCont, ctxStartTaskCont);
			menu.Update(MenuCommandId.DeleteTask, ctxDeleteTask);
			menu.Update(MenuCommandId.ContainerTask, ctxContainerToolStripMenuItem);
			menu.Update(MenuCommandId.PinnedTask, ctxActive);
			menu.Update(MenuCommandId.FavouriteTask, ctxFavourite);
			menu.Update(MenuCommandId.NewWorkItemFromTask, ctxNewWorkItem);
			menu.Update(MenuCommandId.StopTask, ctxStopTask);
			menu.Update(MenuCommandId.StopReviewTask, ctxStopReviewTask);
			menu.Update(MenuCommandId.SortTask, sortMenuItemCtx);
			menu.Update(MenuCommandId.HiddenTask, hiddenToolStripMenuItemCtx);
			menu.Update(MenuCommandId.ReparentTask, reparentTaskToolStripMenuItemCtx);
			menu.Update(MenuCommandId.CopyStructure, toolStripMenuItemCopyStructureCtx);
			menu.Update(MenuCommandId.PasteStructure, toolStripMenuItemPasteStructureCtx);
			menu.Update(MenuCommandId.ExpandAllTasks, commandExpandAllCtx);
			menu.Update(MenuCommandId.CollapseAllTasks, commandCollapseAllCtx);
		}

		public override BelsavoHelpId HelpContextId() => BelsavoHelpId.Distribution;

		public ITaskSelectionProvider AdapterTaskTreeView => adapterTaskTreeView;

		public TaskTreeView TaskTreeView => taskTreeView;

		public override MapleFormType FormType => MapleFormType.ProjectsCls;

		private void SettingsStat_StatisticsDropDownChanged()
		{
			DropDownChanged();
		}

		private void MapleConfiguration_ShowCreateTimeChanged()
		{
			// Only the status text depends on this setting, so a redraw is enough.
			ForceStatusBarText();
		}

		private void SettingsStat_DateTimeFormatterChanged()
		{
			// Re-initialises the picker formats and redraws the status text, which may contain
			// dates.
			SetupPickers();
			ForceStatusBarText();
		}

		private void Settings_LanguageCultureForCurrencies2()
		{
			// A change of currency culture only redraws the status text.
			ForceStatusBarText();
		}

		private void ctxActive_Click(object sender, EventArgs e)
		{
			StandardOperations.Project.ChangePinnedFlag(adapterTaskTreeView);
		}

		private void ctxFavourite_Click(object sender, EventArgs e)
		{
			StandardOperations.Project.ChangeFavouriteFlag(adapterTaskTreeView);
		}

		private void ctxContainerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			StandardOperations.Project.SetContainerFlag(adapterTaskTreeView);
		}

		private void hiddenToolStripMenuItemCtx_Click(object sender, EventArgs e)
		{
			StandardOperations.Project.SetHiddenFlag(adapterTaskTreeView);
		}

		private void ctxStartTask_Click(object sender, EventArgs e)
		{
			// The false argument separates this start from ctxStartTaskCont, which passes true.
			StandardOperations.Project.StartFromTaskTree(adapterTaskTreeView, false);
		}

		private void ctxDeleteTask_Click(object sender, EventArgs e)
		{
			StandardOperations.Project.Delete(adapterTaskTreeView);
		}

		private void ctxModifyTask_Click(object sender, EventArgs e)
		{
			StandardOperations.Project.Edit(adapterTaskTreeView);
		}

		private void ctxNewTask_Click(object sender, EventArgs e)
		{
			StandardOperations.Project.Add(adapterTaskTreeView);
		}

		private void ctxNewWorkItem_Click(object sender, EventArgs e)
		{
			StandardOperations.WorkItem.AddByTask(adapterTaskTreeView);
		}

		private void ctxStopTask_Click(object sender, EventArgs e)
		{
			// Takes no tree selection, and simpleReview selects the plain variant.
			// ctxStopReviewTask passes true instead.
			StandardOperations.Running.Stop(simpleReview: false);
		}

		private void ctxStopReviewTask_Click(object sender, EventArgs e)
		{
			StandardOperations.Running.Stop(simpleReview: true);
		}

		private void sortMenuItemCtx_Click(object sender, EventArgs e)
		{
			StandardOperations.Project.Sort(adapterTaskTreeView);
		}

		private void reparentTaskToolStripMenuItemCtx_Click(object sender, EventArgs e)
		{
			StandardOperations.Project.Reparent(adapterTaskTreeView);
		}

		private void ctxStartTaskCont_Click(object sender, EventArgs e)
		{
			StandardOperations.Project.StartFromTaskTree(adapterTaskTreeView, true);
		}

		private void commandExpandAllCtx_Click(object sender, EventArgs e)
		{
			ExpandOrCollapseAll(expand: true);
		}

		private void commandCollapseAllCtx_Click(object sender, EventArgs e)
		{
			ExpandOrCollapseAll(expand: false);
		}

		private void renameTaskToolStripMenuItemCtx_Click(object sender, EventArgs e)
		{
			// Renaming and copying a structure go directly to the tree view, while pasting goes
			// through StandardOperations with the adapter.
			taskTreeView.RenameTask();
		}

		private void toolStripMenuItemCopyStructureCtx_Click(object sender, EventArgs e)
		{
			taskTreeView.CopyStructure();
		}

		private void toolStripMenuItemPasteStructureCtx_Click(object sender, EventArgs e)
		{
			StandardOperations.Project.PasteStructure(adapterTaskTreeView);
		}

		internal void ExpandOrCollapseAll(bool expand)
		{
			// Used by both the expand-all and collapse-all menu items.
			taskTreeView.ExpandOrCollapseAll(expand);
		}

		/// <summary>
		/// The adapter is returned here, the same one the public AdapterTaskTreeView property
		/// returns.
		/// </summary>
		ITaskSelectionProvider IUIProvider.GetTaskSelectionProvider()
		{
			return AdapterTaskTreeView;
		}

		/// <summary>
		/// This form offers no work-item selection, so callers always receive null.
		/// </summary>
		IWorkItemSelectionProvider IUIProvider.GetWorkItemSelectionProvider()
		{
			return null;
		}

		TFeature IUIProvider.GetUIFeature<TFeature>()
		{
			// No features are exposed, so reference types yield null and value types yield their
			// default.
			return default(TFeature);
		}
	}
}
