/*
 * Lists work items in a list view and lets the user filter them by analysis period, date range,
 * hidden and invoiced state, and by task name, comment and evidence text. An AdapterWorkItemsList
 * wraps the list view and the filter controls, and it does the filtering, period navigation,
 * column setup and totals. The form only wires controls, settings and commands to it. The
 * constructor restores the saved filter state (or defaults) into the controls before building the
 * adapter, and RememberSettings writes the same fields back. Create keeps a single instance in a
 * static field, which Dispose clears. Context menu items and Ctrl shortcuts forward to
 * StandardOperations or to the adapter, and adapter events refresh the status bar text and the
 * totals panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Belsavo.Apps.Defs;
using Belsavo.Apps.Defs.UI;
using Belsavo.Help;
using DevExpress.XtraEditors;
using CyroRo.Apps.Adapters;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using CyroRo.Apps.Properties;
using CyroRo.Server;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework.Components;
using Soldetix.Builder.Framework.Controls;
using Soldetix.Builder.Framework.DvExpress;

namespace CyroRo.Apps.OldAssembly
{
    /// <summary>
    /// Acts as the IUIProvider for this window: the work item selection and any UI feature are
    /// served by the adapter, and there is no task selection.
    /// </summary>
    internal class FrmActivityRec : MapleForm, IFrmActivityRec, IUIProvider
    {
        private IContainer components;
        private ListViewExplorer lvActivities;
        private GroupBox groupBox1;
        private LabelControl label2;
        private DateTimePicker dateTimePickerTo;
        private DateTimePicker dateTimePickerFrom;
        private TextTranslator txtAllProjects;
        private ContextMenuStrip ctxActivities;
        private ToolStripMenuItem newWorkItemToolStripMenuItem;
        private ToolStripMenuItem modifyWorkItemToolStripMenuItem;
        private ToolStripMenuItem deleteWorkItemToolStripMenuItem;
        private ToolStripMenuItem newWorkItemToolStripMenuItemDateCtx;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator sepStart;
        private ToolStripSeparator sepDuplicate;
        private ToolStripMenuItem startSameTaskToolStripMenuItemCtx;
        private TextBox tbFilterByComment;
        private TextBox tbFilterByTaskName;
        private LabelControl lblFilterByComment;
        private LabelControl lblFilterByTaskName;
        private CheckEdit chkSortByName;
        private ToolStripMenuItem duplicateWorkItemToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem duplicateWorkItemTodayToolStripMenuItemCtx;
        private ToolStripMenuItem startSameTaskContToolStripMenuItemCtx;
        private ToolStripMenuItem restartWorkItemToolStripMenuItemCtx;
        private TextTranslator txtWorkItemsCountLabour;
        private ToolStripMenuItem copyToClipboardToolStripMenuItemCtx;
        private ToolStripMenuItem modifyWorkItemsToolStripMenuItem;
        private ToolStripMenuItem deleteWorkItemsToolStripMenuItem;
        private ComboBoxEdit cmbLockPeriod;
        private LabelControl label1;
        private SimpleButton btnNext;
        private SimpleButton btnPrevious;
        private SimpleButton btnToday;
        private GroupBox gbTotals;
        private LabelControl fldValueQuant;
        private LabelControl fldValueExact;
        private LabelControl lblValueQuant;
        private LabelControl lblValueExact;
        private LabelControl fldDurationQuant;
        private LabelControl fldDurationExact;
        private LabelControl lblDurationQuant;
        private LabelControl lblDurationExact;
        /// <summary>
        /// The instance created by Create; non-null while the window exists. Dispose clears it, so
        /// the next Create builds a new window.
        /// </summary>
        private static FrmActivityRec gSingleton;
        private ToolStripSeparator separatorModifyTask;
        private ToolStripMenuItem modifyTaskToolStripMenuItemCtx;
        private ToolStripMenuItem newWorkItemToolStripMenuItemContCtx;
        private Panel panelBody;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem menuCtxStripGotoToday;
        private ToolStripMenuItem menuCtxStripGotoPrevious;
        private ToolStripMenuItem menuCtxStripGotoNext;
        private ToolStripMenuItem menuCtxStripResetFilter;
        private LabelControl lblNumberTasks;
        private LabelControl labelControl2;
        private ComboBoxEdit cmbFilterHidden;
        private Label label4;
        private Label label3;
        private ComboBoxEdit cmbFilterInvoiced;
        private LabelControl labelControl1;
        private TextBox tbFilterByEvidence;
        private Label label5;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem resetFilterAllToolStripMenuItem;
        /// <summary>
        /// Created at the end of the constructor, after the controls hold their restored values,
        /// and disposed in Dispose after its events are detached.
        /// </summary>
        private AdapterWorkItemsList adapterWorkItems;
        /// <summary>
        /// Whether the list view is currently shortened to make room for the totals box; compared
        /// with the setting so the height change is applied only once per state change.
        /// </summary>
        private bool panelVisible;
        /// <summary>
        /// Vertical space the totals box takes below the list, measured once from the designer
        /// layout; added to or subtracted from the list height when the panel is toggled.
        /// </summary>
        private int panelHeight;

        public FrmActivityRec()
        {
            // Set before InitializeComponent so the controls created there take the main form's
            // font as their ambient font.
            Font = ServiceHub.Ptr.Get<IFormManager>().Form.Font;
            // Lets OnKeyDown see keys typed into child controls, which the Ctrl shortcuts in
            // HandlePreviewCommand depend on.
            KeyPreview = true;

            InitializeComponent();
            // Must run straight after InitializeComponent, while the totals box still sits in its
            // designer position, because panelHeight is derived from the current bounds.
            SetupTotalsPanel();
            SetupPickers();

            // Fills these combos before the saved indexes are assigned below, so those indexes
            // select existing entries.
            ComboFilterHiddenInvoiced.SetupHidden(this.cmbFilterHidden);
            ComboFilterHiddenInvoiced.SetupInvoiced(this.cmbFilterInvoiced);

            // Saved state is applied only when the stored record is valid; otherwise every combo
            // starts at index 0 and both pickers at today.
            if (ConfigProxy.Window.WorkItemsPrv.IsValid)
            {
                this.chkSortByName.Checked = ConfigProxy.Window.WorkItemsPrv.SortByName;
                // Enum values are used directly as combo indexes, so the item order in each combo
                // must match the enum order; RememberSettings casts the indexes back the same way.
                this.cmbFilterHidden.SelectedIndex = (int)ConfigProxy.Window.WorkItemsPrv.FilterByHidden;
                this.cmbFilterInvoiced.SelectedIndex = (int)ConfigProxy.Window.WorkItemsPrv.FilterByInvoiced;

                // The period combo has 11 entries from resources, so the stored AnalysisPeriod has
                // to map to an index from 0 to 10.
                this.cmbLockPeriod.SelectedIndex = (int)ConfigProxy.Window.WorkItemsPrv.AnalysisPeriod;

                this.dateTimePickerFrom.Value = ConfigProxy.Window.WorkItemsPrv.DateFromVal;
                this.dateTimePickerTo.Value = ConfigProxy.Window.WorkItemsPrv.DateToVal;
                this.dateTimePickerFrom.Checked = ConfigProxy.Window.WorkItemsPrv.DateFromOn;
                this.dateTimePickerTo.Checked = ConfigProxy.Window.WorkItemsPrv.DateToOn;

                this.tbFilterByTaskName.Text = ConfigProxy.Window.WorkItemsPrv.FilterTaskName;
                this.tbFilterByComment.Text = ConfigProxy.Window.WorkItemsPrv.FilterComment;
                this.tbFilterByEvidence.Text = ConfigProxy.Window.WorkItemsPrv.FilterEvidence;
            }
            else
            {
                this.cmbFilterHidden.SelectedIndex = 0;
                this.cmbFilterInvoiced.SelectedIndex = 0;
                this.cmbLockPeriod.SelectedIndex = 0;                
                // Date drops the time of day; the pickers' Checked flags keep their designer
                // values on this path.
                this.dateTimePickerFrom.Value = DateTime.Now.Date;
                this.dateTimePickerTo.Value = DateTime.Now.Date;
            }

            // liga eventos de preferências
            CoreEvents.Settings.LanguageCultureForDates2 += this.SettingsStat_DateTimeFormatterChanged;
            // Every handler attached here has a matching removal in Dispose; add or remove them in
            // pairs.
            CoreEvents.Settings.LanguageCultureForCurrencies2 += this.Settings_LanguageCultureForCurrencies2;
            CoreEvents.Settings.DropDownPickerInWorkItems += new Action(this.SettingsStat_ActivityDropDownChanged);
            CoreEvents.Settings.DurFmtWorkItems += new Action(this.SettingsStat_ActivitySecsChanged);
            CoreEvents.Settings.DurFmtWorkItemsSts += new Action(this.SettingsStat_ActivityStatusSecsChanged);
            CoreEvents.Settings.DurFmtWorkItemsPanel += new Action(this.SettingsStat_ActivityPanelSecsChanged);
            CoreEvents.Settings.TimeQuantumDefinition += new Action(this.MapleConfiguration_TimeQuantumOrFormulaChanged);
            CoreEvents.Settings.WorkItemColumns += new Action(Settings_WorkItemColumns);
            CoreEvents.Settings.WiShowTotalsPanel += new Action(Settings_WiShowTotalsPanel);
            CoreEvents.Settings.AdjacentTaskMinutes += new Action(Settings_AdjacentTaskMinutes);

            DropDownChanged();
            // panelVisible is true at this point, so this either returns at once (setting on) or
            // takes the hide branch (setting off). In both cases it does not reach
            // UpdateTotalPanel, which is what allows it to run before the adapter exists.
            ShowHideTotalsPanel();

            // The filter controls handed over here already carry the restored values, so the
            // adapter starts from the saved filter.
            this.adapterWorkItems = new AdapterWorkItemsList(this.lvActivities);
            this.adapterWorkItems.SetupFilterControls(
                (ComboBoxWrapper)this.cmbLockPeriod, 
                (ButtonWrapper)this.btnToday, 
                (ButtonWrapper)this.btnPrevious, 
                (ButtonWrapper)this.btnNext, 
                this.dateTimePickerFrom, this.dateTimePickerTo, 
                (CheckBoxWrapper)this.chkSortByName, 
                (ComboBoxWrapper)this.cmbFilterHidden, 
                (ComboBoxWrapper)this.cmbFilterInvoiced, 
                (TextBoxWrapper)this.tbFilterByComment, 
                (TextBoxWrapper)this.tbFilterByTaskName, 
                (TextBoxWrapper)this.tbFilterByEvidence);
            
            this.adapterWorkItems.SetupColumns();
            // UpdateStatusBar refreshes both the status bar and the totals panel, while
            // UpdatePanel refreshes only the panel.
            this.adapterWorkItems.UpdateStatusBar += new Action(this.adapterWorkItems_UpdateStatusBar);
            this.adapterWorkItems.UpdatePanel += adapterWorkItems_UpdatePanel;            
        }

        protected override void Dispose(bool disposing)
        {
            // Under Mono a closed MDI child is disposed twice (by its MdiClient and by Close).
            if (disposing && !IsDisposed)
            {
                // Clearing the instance makes IsOpenForSave false and lets Create build a fresh
                // window later.
                gSingleton = null;

                CoreEvents.Settings.LanguageCultureForDates2 -= this.SettingsStat_DateTimeFormatterChanged;
                CoreEvents.Settings.LanguageCultureForCurrencies2 -= this.Settings_LanguageCultureForCurrencies2;
                // Removing a new Action over the same method detaches the earlier subscription,
                // because delegates compare equal when their target and method match.
                CoreEvents.Settings.DropDownPickerInWorkItems -= new Action(this.SettingsStat_ActivityDropDownChanged);
                CoreEvents.Settings.DurFmtWorkItems -= new Action(this.SettingsStat_ActivitySecsChanged);
                CoreEvents.Settings.DurFmtWorkItemsSts -= new Action(this.SettingsStat_ActivityStatusSecsChanged);
                CoreEvents.Settings.DurFmtWorkItemsPanel -= new Action(this.SettingsStat_ActivityPanelSecsChanged);
                CoreEvents.Settings.TimeQuantumDefinition -= new Action(this.MapleConfiguration_TimeQuantumOrFormulaChanged);
                CoreEvents.Settings.WorkItemColumns -= new Action(Settings_WorkItemColumns);
                CoreEvents.Settings.WiShowTotalsPanel -= new Action(Settings_WiShowTotalsPanel);
                CoreEvents.Settings.AdjacentTaskMinutes -= new Action(Settings_AdjacentTaskMinutes);

                // The adapter's events are detached before the adapter itself is disposed.
                this.adapterWorkItems.UpdateStatusBar -= new Action(this.adapterWorkItems_UpdateStatusBar);
                this.adapterWorkItems.UpdatePanel -= adapterWorkItems_UpdatePanel;                
                Disposer.Dispose(ref this.adapterWorkItems);
                Disposer.Dispose<IContainer>(ref this.components);
            }
            base.Dispose(disposing);
        }

        private void SetupPickers()
        {
            // Also rerun when the date culture changes, so the pickers follow the current date
            // format.
            FormattingCenter.Adapter.InitializeDateTimePickers(this.dateTimePickerFrom, this.dateTimePickerTo);
        }

        public static bool IsOpenForSave
        {
            get
            {
                // True from a successful Create until Dispose runs.
                return gSingleton != null;
            }
        }

        protected override void RememberSettings()
        {
            // Mirrors the fields restored in the constructor. Combo indexes are cast back to their
            // enums, and dates are saved together with their Checked flags.
            ConfigProxy.Window.WorkItemsPrv =
                new CvWindowWorkItems(true)
                    {
                        AnalysisPeriod = (PolicyAnalysisPeriod) this.cmbLockPeriod.SelectedIndex,
                        SortByName = this.chkSortByName.Checked,
                        FilterByInvoiced = (FilterByInvoiced) this.cmbFilterInvoiced.SelectedIndex,
                        FilterByHidden = (FilterByHidden) this.cmbFilterHidden.SelectedIndex,
                        FilterTaskName = this.tbFilterByTaskName.Text,
                        FilterComment = this.tbFilterByComment.Text,
                        FilterEvidence = this.tbFilterByEvidence.Text,
                        DateFromVal = this.dateTimePickerFrom.Value,
                        DateToVal = this.dateTimePickerTo.Value,
                        DateFromOn = this.dateTimePickerFrom.Checked,
                        DateToOn = this.dateTimePickerTo.Checked,
                    };

            // Column widths come from the adapter and are stored separately from the filter
            // record.
            ConfigProxy.Window.WorkItemsClmWidth.UpdateColumnWidths(
                this.adapterWorkItems.GetColumnWidths());
        }

        public static void CloseWnd()
        {
            if (gSingleton != null)
            {
                gSingleton.Dispose();
                gSingleton = null;
            }
        }

        /// <summary>
        /// Called only by Create after Show, so the list is filled once the window is on screen.
        /// </summary>
        private void LoadData()
        {
            this.adapterWorkItems.InitializeView();
        }

        public static void Create(Form mdi)
        {
            // A second request does not open another window; it only brings the existing one to
            // the front.
            if (gSingleton != null)
            {
                gSingleton.BringToFront();
                return;
            }

            try
            {
                gSingleton = new FrmActivityRec();
            }
            catch
            {
                if (gSingleton != null)
                {
                    gSingleton.Dispose();
                }
                throw;
            }
            // MdiParent is set before Show so the form opens inside the given MDI parent.
            gSingleton.MdiParent = mdi;
            gSingleton.Show();
            gSingleton.LoadData();
        }

        private AdapterWorkItemsList GetAdapterWorkItems()
        {
            return this.adapterWorkItems;
        }

        private ListViewExplorer GetListViewExplorer()
        {
            return this.lvActivities;
        }

        #region IUIProvider

        ITaskSelectionProvider IUIProvider.GetTaskSelectionProvider()
        {
            // This window offers no task selection, so callers receive null.
            return null;
        }
        IWorkItemSelectionProvider IUIProvider.GetWorkItemSelectionProvider()
        {
            return this.GetAdapterWorkItems();
        }
        TFeature IUIProvider.GetUIFeature<TFeature>()
        {
            // The adapter is cast with as, so any feature type it does not implement yields null.
            return this.GetAdapterWorkItems() as TFeature;
        }

        IAdapterWorkItemsList IFrmActivityRec.AdapterWorkItems
        {
            get
            {
                return this.GetAdapterWorkItems();
            }
        }

        #endregion

        /// <summary>
        /// Provê uma data de contexto ao criar um lançamento.
        /// </summary>
        /// <remarks>
        /// Quem chama deverá tratar DbDateWn=null como ERRO. Não é aceitável lançar exceção aqui por causa de registros sem data.
        /// </remarks>
        public DbDateWn GetContextDateForWorkItemCreation()
        {
            // When no single item is selected, DbDateWn.Null is returned; otherwise the result is
            // the start day of the selected item.
            IDtoTask wi = this.GetAdapterWorkItems().SingleSelection;
            return wi == null ? DbDateWn.Null : wi.Started.Date;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Shortcuts are handled only while the list view lacks focus, so keys typed in the
            // list are left to it; the base handler runs in both cases.
            if (!this.GetListViewExplorer().Focused)
            {
                this.HandlePreviewCommand(e);
            }
            base.OnKeyDown(e);
        }

        private void HandlePreviewCommand(KeyEventArgs args)
        {
            // Only Ctrl combinations without Alt count. For example, Alt+Ctrl+Left and a plain
            // Left both return here.
            if (args.Alt || !args.Control)
            {
                return;
            }

            // Ctrl+R resets the filter, and Ctrl+Shift+R resets it with showAllDates true.
            if (args.KeyCode == Keys.R)
            {
                this.CommandResetFilter(args.Shift);

                return;
            }

            // Any other combination that includes Shift is ignored. For example, Ctrl+Shift+Left
            // does nothing.
            if (args.Shift)
            {
                return;
            }

            // Ctrl+Left goes to the previous period, Ctrl+Right to the next one, and Ctrl+Up to
            // today.
            switch (args.KeyCode)
            {
                case Keys.Left:


                    this.CommandGotoPrevPeriod();
                    break;
                case Keys.Right:
                    this.CommandGotoNextPeriod();
                    break;
                case Keys.Up:
                    this.CommandGotoToday();
                    break;
            }
        }

        /// <summary>
        /// These four commands are shared by the keyboard shortcuts and the context menu items, and
        /// they delegate to the adapter.
        /// </summary>
        protected void CommandGotoPrevPeriod()
        {
            this.GetAdapterWorkItems().GotoPrevPeriod();
        }

        protected void CommandGotoToday()
        {
            this.GetAdapterWorkItems().GotoToday();
        }

        protected void CommandGotoNextPeriod()
        {
            this.GetAdapterWorkItems().GotoNextPeriod();
        }

        protected void CommandResetFilter(bool showAllDates)
        {
            this.GetAdapterWorkItems().ResetFilter(showAllDates);
        }

        private void DropDownChanged()
        {
            // The setting is inverted on purpose: when the drop-down calendar is on, the spin
            // buttons are turned off, and the other way round.
            bool dropDownCalendar = ConfigProxy.Window.Gui.WorkItemsDropDownCalendar;
            this.dateTimePickerFrom.ShowUpDown = !dropDownCalendar;
            this.dateTimePickerTo.ShowUpDown = !dropDownCalendar;
        }

        /// <summary>
        /// Positions, captions and the 11 period entries come from the resource file. Reordering
        /// those entries changes what a saved AnalysisPeriod index selects.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmActivityRec));
            this.lvActivities = new Soldetix.Builder.Framework.Controls.ListViewExplorer();
            this.ctxActivities = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newWorkItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newWorkItemToolStripMenuItemContCtx = new System.Windows.Forms.ToolStripMenuItem();
            this.newWorkItemToolStripMenuItemDateCtx = new System.Windows.Forms.ToolStripMenuItem();
            this.sepDuplicate = new System.Windows.Forms.ToolStripSeparator();
            this.duplicateWorkItemToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateWorkItemTodayToolStripMenuItemCtx = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.modifyWorkItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modifyWorkItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteWorkItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteWorkItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorModifyTask = new System.Windows.Forms.ToolStripSeparator();
            this.modifyTaskToolStripMenuItemCtx = new System.Windows.Forms.ToolStripMenuItem();
            this.sepStart = new System.Windows.Forms.ToolStripSeparator();
            this.startSameTaskToolStripMenuItemCtx = new System.Windows.Forms.ToolStripMenuItem();
            this.startSameTaskContToolStripMenuItemCtx = new System.Windows.Forms.ToolStripMenuItem();
            this.restartWorkItemToolStripMenuItemCtx = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToClipboardToolStripMenuItemCtx = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuCtxStripGotoPrevious = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCtxStripGotoToday = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCtxStripGotoNext = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuCtxStripResetFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.resetFilterAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.tbFilterByEvidence = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbFilterInvoiced = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbFilterHidden = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnToday = new DevExpress.XtraEditors.SimpleButton();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            this.btnPrevious = new DevExpress.XtraEditors.SimpleButton();
            this.cmbLockPeriod = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.chkSortByName = new DevExpress.XtraEditors.CheckEdit();
            this.tbFilterByComment = new System.Windows.Forms.TextBox();
            this.tbFilterByTaskName = new System.Windows.Forms.TextBox();
            this.lblFilterByComment = new DevExpress.XtraEditors.LabelControl();
            this.lblFilterByTaskName = new DevExpress.XtraEditors.LabelControl();
            this.label2 = new DevExpress.XtraEditors.LabelControl();
            this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            this.txtAllProjects = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txtWorkItemsCountLabour = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.gbTotals = new System.Windows.Forms.GroupBox();
            this.lblNumberTasks = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.fldValueQuant = new DevExpress.XtraEditors.LabelControl();
            this.fldValueExact = new DevExpress.XtraEditors.LabelControl();
            this.lblValueQuant = new DevExpress.XtraEditors.LabelControl();
            this.lblValueExact = new DevExpress.XtraEditors.LabelControl();
            this.fldDurationQuant = new DevExpress.XtraEditors.LabelControl();
            this.fldDurationExact = new DevExpress.XtraEditors.LabelControl();
            this.lblDurationQuant = new DevExpress.XtraEditors.LabelControl();
            this.lblDurationExact = new DevExpress.XtraEditors.LabelControl();
            this.panelBody = new System.Windows.Forms.Panel();
            this.ctxActivities.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFilterInvoiced.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFilterHidden.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLockPeriod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSortByName.Properties)).BeginInit();
            this.gbTotals.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvActivities
            // 
            resources.ApplyResources(this.lvActivities, "lvActivities");
            this.lvActivities.ContextMenuStrip = this.ctxActivities;
            this.lvActivities.FullRowSelect = true;
            this.lvActivities.GridLines = true;
            this.lvActivities.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvActivities.HideSelection = false;
            this.lvActivities.MultiSelect = false;
            this.lvActivities.Name = "lvActivities";
            this.lvActivities.ShowItemToolTips = true;
            this.lvActivities.UseCompatibleStateImageBehavior = false;
            this.lvActivities.View = System.Windows.Forms.View.Details;
            this.lvActivities.DoubleClick += new System.EventHandler(this.lvActivities_DoubleClick);
            // 
            // ctxActivities
            // 
            this.ctxActivities.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newWorkItemToolStripMenuItem,
            this.newWorkItemToolStripMenuItemContCtx,
            this.newWorkItemToolStripMenuItemDateCtx,
            this.sepDuplicate,
            this.duplicateWorkItemToolStripMenuItem1,
            this.duplicateWorkItemTodayToolStripMenuItemCtx,
            this.toolStripSeparator2,
            this.modifyWorkItemToolStripMenuItem,
            this.modifyWorkItemsToolStripMenuItem,
            this.deleteWorkItemToolStripMenuItem,
            this.deleteWorkItemsToolStripMenuItem,
            this.separatorModifyTask,
            this.modifyTaskToolStripMenuItemCtx,
            this.sepStart,
            this.startSameTaskToolStripMenuItemCtx,
            this.startSameTaskContToolStripMenuItemCtx,
            this.restartWorkItemToolStripMenuItemCtx,
            this.toolStripSeparator8,
            this.copyToClipboardToolStripMenuItemCtx,
            this.toolStripSeparator1,
            this.menuCtxStripGotoPrevious,
            this.menuCtxStripGotoToday,
            this.menuCtxStripGotoNext,
            this.toolStripSeparator3,
            this.menuCtxStripResetFilter,
            this.resetFilterAllToolStripMenuItem});
            this.ctxActivities.Name = "ctxActivities";
            resources.ApplyResources(this.ctxActivities, "ctxActivities");
            this.ctxActivities.Opening += new System.ComponentModel.CancelEventHandler(this.ctxActivities_Opening);
            // 
            // newWorkItemToolStripMenuItem
            // 
            this.newWorkItemToolStripMenuItem.Image = global::CyroRo.Apps.Properties.Resources.TaskAdd;
            this.newWorkItemToolStripMenuItem.Name = "newWorkItemToolStripMenuItem";
            resources.ApplyResources(this.newWorkItemToolStripMenuItem, "newWorkItemToolStripMenuItem");
            this.newWorkItemToolStripMenuItem.Click += new System.EventHandler(this.newWorkItemToolStripMenuItem_Click);
            // 
            // newWorkItemToolStripMenuItemContCtx
            // 
            this.newWorkItemToolStripMenuItemContCtx.Image = global::CyroRo.Apps.Properties.Resources.TaskAdd;
            this.newWorkItemToolStripMenuItemContCtx.Name = "newWorkItemToolStripMenuItemContCtx";
            resources.ApplyResources(this.newWorkItemToolStripMenuItemContCtx, "newWorkItemToolStripMenuItemContCtx");
            this.newWorkItemToolStripMenuItemContCtx.Click += new System.EventHandler(this.newWorkItemToolStripMenuItemContCtx_Click);
            // 
            // newWorkItemToolStripMenuItemDateCtx
            // 
            this.newWorkItemToolStripMenuItemDateCtx.Image = global::CyroRo.Apps.Properties.Resources.TaskAdd;
            this.newWorkItemToolStripMenuItemDateCtx.Name = "newWorkItemToolStripMenuItemDateCtx";
            resources.ApplyResources(this.newWorkItemToolStripMenuItemDateCtx, "newWorkItemToolStripMenuItemDateCtx");
            this.newWorkItemToolStripMenuItemDateCtx.Click += new System.EventHandler(this.newWorkItemToolStripMenuItemDateCtx_Click);
            // 
            // sepDuplicate
            // 
            this.sepDuplicate.Name = "sepDuplicate";
            resources.ApplyResources(this.sepDuplicate, "sepDuplicate");
            // 
            // duplicateWorkItemToolStripMenuItem1
            // 
            this.duplicateWorkItemToolStripMenuItem1.Image = global::CyroRo.Apps.Properties.Resources.TaskDuplicate;
            this.duplicateWorkItemToolStripMenuItem1.Name = "duplicateWorkItemToolStripMenuItem1";
            resources.ApplyResources(this.duplicateWorkItemToolStripMenuItem1, "duplicateWorkItemToolStripMenuItem1");
            this.duplicateWorkItemToolStripMenuItem1.Click += new System.EventHandler(this.duplicateWorkItemToolStripMenuItem1_Click);
            // 
            // duplicateWorkItemTodayToolStripMenuItemCtx
            // 
            this.duplicateWorkItemTodayToolStripMenuItemCtx.Image = global::CyroRo.Apps.Properties.Resources.TaskDuplicate;
            this.duplicateWorkItemTodayToolStripMenuItemCtx.Name = "duplicateWorkItemTodayToolStripMenuItemCtx";
            resources.ApplyResources(this.duplicateWorkItemTodayToolStripMenuItemCtx, "duplicateWorkItemTodayToolStripMenuItemCtx");
            this.duplicateWorkItemTodayToolStripMenuItemCtx.Click += new System.EventHandler(this.duplicateWorkItemTodayToolStripMenuItemCtx_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // modifyWorkItemToolStripMenuItem
            // 
            this.modifyWorkItemToolStripMenuItem.Image = global::CyroRo.Apps.Properties.Resources.TaskEdit;
            this.modifyWorkItemToolStripMenuItem.Name = "modifyWorkItemToolStripMenuItem";
            resources.ApplyResources(this.modifyWorkItemToolStripMenuItem, "modifyWorkItemToolStripMenuItem");
            this.modifyWorkItemToolStripMenuItem.Click += new System.EventHandler(this.modifyWorkItemToolStripMenuItem_Click);
            // 
            // modifyWorkItemsToolStripMenuItem
            // 
            this.modifyWorkItemsToolStripMenuItem.Image = global::CyroRo.Apps.Properties.Resources.TaskEdit;
            this.modifyWorkItemsToolStripMenuItem.Name = "modifyWorkItemsToolStripMenuItem";
            resources.ApplyResources(this.modifyWorkItemsToolStripMenuItem, "modifyWorkItemsToolStripMenuItem");
            this.modifyWorkItemsToolStripMenuItem.Click += new System.EventHandler(this.modifyWorkItemsToolStripMenuItem1_Click);
            // 
            // deleteWorkItemToolStripMenuItem
            // 
            this.deleteWorkItemToolStripMenuItem.Image = global::CyroRo.Apps.Properties.Resources.TaskDelete;
            this.deleteWorkItemToolStripMenuItem.Name = "deleteWorkItemToolStripMenuItem";
            resources.ApplyResources(this.deleteWorkItemToolStripMenuItem, "deleteWorkItemToolStripMenuItem");
            this.deleteWorkItemToolStripMenuItem.Click += new System.EventHandler(this.deleteWorkItemToolStripMenuItem_Click);
            // 
            // deleteWorkItemsToolStripMenuItem
            // 
            this.deleteWorkItemsToolStripMenuItem.Image = global::CyroRo.Apps.Properties.Resources.TaskDelete;
            this.deleteWorkItemsToolStripMenuItem.Name = "deleteWorkItemsToolStripMenuItem";
            resources.ApplyResources(this.deleteWorkItemsToolStripMenuItem, "deleteWorkItemsToolStripMenuItem");
            this.deleteWorkItemsToolStripMenuItem.Click += new System.EventHandler(this.deleteWorkItemsToolStripMenuItem1_Click);
            // 
            // separatorModifyTask
            // 
            this.separatorModifyTask.Name = "separatorModifyTask";
            resources.ApplyResources(this.separatorModifyTask, "separatorModifyTask");
            // 
            // modifyTaskToolStripMenuItemCtx
            // 
            this.modifyTaskToolStripMenuItemCtx.Image = global::CyroRo.Apps.Properties.Resources.ProjectEdit;
            this.modifyTaskToolStripMenuItemCtx.Name = "modifyTaskToolStripMenuItemCtx";
            resources.ApplyResources(this.modifyTaskToolStripMenuItemCtx, "modifyTaskToolStripMenuItemCtx");
            this.modifyTaskToolStripMenuItemCtx.Click += new System.EventHandler(this.modifyTaskToolStripMenuItemCtx_Click);
            // 
            // sepStart
            // 
            this.sepStart.Name = "sepStart";
            resources.ApplyResources(this.sepStart, "sepStart");
            // 
            // startSameTaskToolStripMenuItemCtx
            // 
            this.startSameTaskToolStripMenuItemCtx.Image = global::CyroRo.Apps.Properties.Resources.StartTask;
            this.startSameTaskToolStripMenuItemCtx.Name = "startSameTaskToolStripMenuItemCtx";
            resources.ApplyResources(this.startSameTaskToolStripMenuItemCtx, "startSameTaskToolStripMenuItemCtx");
            this.startSameTaskToolStripMenuItemCtx.Click += new System.EventHandler(this.startSameTaskToolStripMenuItemCtx_Click);
            // 
            // startSameTaskContToolStripMenuItemCtx
            // 
            this.startSameTaskContToolStripMenuItemCtx.Image = global::CyroRo.Apps.Properties.Resources.StartTaskCont;
            this.startSameTaskContToolStripMenuItemCtx.Name = "startSameTaskContToolStripMenuItemCtx";
            resources.ApplyResources(this.startSameTaskContToolStripMenuItemCtx, "startSameTaskContToolStripMenuItemCtx");
            this.startSameTaskContToolStripMenuItemCtx.Click += new System.EventHandler(this.startSameTaskContToolStripMenuItemCtx_Click);
            // 
            // restartWorkItemToolStripMenuItemCtx
            // 
            this.restartWorkItemToolStripMenuItemCtx.Image = global::CyroRo.Apps.Properties.Resources.TaskRestart;
            this.restartWorkItemToolStripMenuItemCtx.Name = "restartWorkItemToolStripMenuItemCtx";
            resources.ApplyResources(this.restartWorkItemToolStripMenuItemCtx, "restartWorkItemToolStripMenuItemCtx");
            this.restartWorkItemToolStripMenuItemCtx.Click += new System.EventHandler(this.restartWorkItemToolStripMenuItemCtx_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // copyToClipboardToolStripMenuItemCtx
            // 
            this.copyToClipboardToolStripMenuItemCtx.Image = global::CyroRo.Apps.Properties.Resources.CopyToClipboard;
            this.copyToClipboardToolStripMenuItemCtx.Name = "copyToClipboardToolStripMenuItemCtx";
            resources.ApplyResources(this.copyToClipboardToolStripMenuItemCtx, "copyToClipboardToolStripMenuItemCtx");
            this.copyToClipboardToolStripMenuItemCtx.Click += new System.EventHandler(this.copyToClipboardToolStripMenuItemCtx_Click_1);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuCtxStripGotoPrevious
            // 
            this.menuCtxStripGotoPrevious.Name = "menuCtxStripGotoPrevious";
            resources.ApplyResources(this.menuCtxStripGotoPrevious, "menuCtxStripGotoPrevious");
            this.menuCtxStripGotoPrevious.Click += new System.EventHandler(this.menuCtxStripGotoPrevious_Click);
            // 
            // menuCtxStripGotoToday
            // 
            this.menuCtxStripGotoToday.Name = "menuCtxStripGotoToday";
            resources.ApplyResources(this.menuCtxStripGotoToday, "menuCtxStripGotoToday");
            this.menuCtxStripGotoToday.Click += new System.EventHandler(this.menuCtxStripGotoToday_Click);
            // 
            // menuCtxStripGotoNext
            // 
            this.menuCtxStripGotoNext.Name = "menuCtxStripGotoNext";
            resources.ApplyResources(this.menuCtxStripGotoNext, "menuCtxStripGotoNext");
            this.menuCtxStripGotoNext.Click += new System.EventHandler(this.menuCtxStripGotoNext_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // menuCtxStripResetFilter
            // 
            this.menuCtxStripResetFilter.Name = "menuCtxStripResetFilter";
            resources.ApplyResources(this.menuCtxStripResetFilter, "menuCtxStripResetFilter");
            this.menuCtxStripResetFilter.Click += new System.EventHandler(this.menuCtxStripResetFilter_Click);
            // 
            // resetFilterAllToolStripMenuItem
            // 
            this.resetFilterAllToolStripMenuItem.Name = "resetFilterAllToolStripMenuItem";
            resources.ApplyResources(this.resetFilterAllToolStripMenuItem, "resetFilterAllToolStripMenuItem");
            this.resetFilterAllToolStripMenuItem.Click += new System.EventHandler(this.resetFilterAllToolStripMenuItem_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.labelControl1);
            this.groupBox1.Controls.Add(this.tbFilterByEvidence);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cmbFilterInvoiced);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cmbFilterHidden);
            this.groupBox1.Controls.Add(this.btnToday);
            this.groupBox1.Controls.Add(this.btnNext);
            this.groupBox1.Controls.Add(this.btnPrevious);
            this.groupBox1.Controls.Add(this.cmbLockPeriod);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.chkSortByName);
            this.groupBox1.Controls.Add(this.tbFilterByComment);
            this.groupBox1.Controls.Add(this.tbFilterByTaskName);
            this.groupBox1.Controls.Add(this.lblFilterByComment);
            this.groupBox1.Controls.Add(this.lblFilterByTaskName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.dateTimePickerTo);
            this.groupBox1.Controls.Add(this.dateTimePickerFrom);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // tbFilterByEvidence
            // 
            resources.ApplyResources(this.tbFilterByEvidence, "tbFilterByEvidence");
            this.tbFilterByEvidence.Name = "tbFilterByEvidence";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cmbFilterInvoiced
            // 
            resources.ApplyResources(this.cmbFilterInvoiced, "cmbFilterInvoiced");
            this.cmbFilterInvoiced.Name = "cmbFilterInvoiced";
            this.cmbFilterInvoiced.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbFilterInvoiced.Properties.Buttons"))))});
            this.cmbFilterInvoiced.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F6);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cmbFilterHidden
            // 
            resources.ApplyResources(this.cmbFilterHidden, "cmbFilterHidden");
            this.cmbFilterHidden.Name = "cmbFilterHidden";
            this.cmbFilterHidden.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbFilterHidden.Properties.Buttons"))))});
            this.cmbFilterHidden.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F6);
            // 
            // btnToday
            // 
            this.btnToday.Image = global::CyroRo.Apps.Properties.Resources.calendar_today;
            this.btnToday.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.btnToday, "btnToday");
            this.btnToday.Name = "btnToday";
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            // 
            // btnPrevious
            // 
            resources.ApplyResources(this.btnPrevious, "btnPrevious");
            this.btnPrevious.Name = "btnPrevious";
            // 
            // cmbLockPeriod
            // 
            resources.ApplyResources(this.cmbLockPeriod, "cmbLockPeriod");
            this.cmbLockPeriod.Name = "cmbLockPeriod";
            this.cmbLockPeriod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbLockPeriod.Properties.Buttons"))))});
            this.cmbLockPeriod.Properties.DropDownRows = 12;
            this.cmbLockPeriod.Properties.Items.AddRange(new object[] {
            resources.GetString("cmbLockPeriod.Properties.Items"),
            resources.GetString("cmbLockPeriod.Properties.Items1"),
            resources.GetString("cmbLockPeriod.Properties.Items2"),
            resources.GetString("cmbLockPeriod.Properties.Items3"),
            resources.GetString("cmbLockPeriod.Properties.Items4"),
            resources.GetString("cmbLockPeriod.Properties.Items5"),
            resources.GetString("cmbLockPeriod.Properties.Items6"),
            resources.GetString("cmbLockPeriod.Properties.Items7"),
            resources.GetString("cmbLockPeriod.Properties.Items8"),
            resources.GetString("cmbLockPeriod.Properties.Items9"),
            resources.GetString("cmbLockPeriod.Properties.Items10")});
            this.cmbLockPeriod.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // chkSortByName
            // 
            resources.ApplyResources(this.chkSortByName, "chkSortByName");
            this.chkSortByName.Name = "chkSortByName";
            this.chkSortByName.Properties.AutoWidth = true;
            this.chkSortByName.Properties.Caption = resources.GetString("chkSortByName.Properties.Caption");
            // 
            // tbFilterByComment
            // 
            resources.ApplyResources(this.tbFilterByComment, "tbFilterByComment");
            this.tbFilterByComment.Name = "tbFilterByComment";
            // 
            // tbFilterByTaskName
            // 
            resources.ApplyResources(this.tbFilterByTaskName, "tbFilterByTaskName");
            this.tbFilterByTaskName.Name = "tbFilterByTaskName";
            // 
            // lblFilterByComment
            // 
            resources.ApplyResources(this.lblFilterByComment, "lblFilterByComment");
            this.lblFilterByComment.Name = "lblFilterByComment";
            // 
            // lblFilterByTaskName
            // 
            resources.ApplyResources(this.lblFilterByTaskName, "lblFilterByTaskName");
            this.lblFilterByTaskName.Name = "lblFilterByTaskName";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dateTimePickerTo
            // 
            this.dateTimePickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateTimePickerTo, "dateTimePickerTo");
            this.dateTimePickerTo.Name = "dateTimePickerTo";
            this.dateTimePickerTo.ShowCheckBox = true;
            this.dateTimePickerTo.ShowUpDown = true;
            // 
            // dateTimePickerFrom
            // 
            this.dateTimePickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateTimePickerFrom, "dateTimePickerFrom");
            this.dateTimePickerFrom.Name = "dateTimePickerFrom";
            this.dateTimePickerFrom.ShowCheckBox = true;
            this.dateTimePickerFrom.ShowUpDown = true;
            // 
            // txtAllProjects
            // 
            resources.ApplyResources(this.txtAllProjects, "txtAllProjects");
            // 
            // txtWorkItemsCountLabour
            // 
            resources.ApplyResources(this.txtWorkItemsCountLabour, "txtWorkItemsCountLabour");
            // 
            // gbTotals
            // 
            resources.ApplyResources(this.gbTotals, "gbTotals");
            this.gbTotals.Controls.Add(this.lblNumberTasks);
            this.gbTotals.Controls.Add(this.labelControl2);
            this.gbTotals.Controls.Add(this.fldValueQuant);
            this.gbTotals.Controls.Add(this.fldValueExact);
            this.gbTotals.Controls.Add(this.lblValueQuant);
            this.gbTotals.Controls.Add(this.lblValueExact);
            this.gbTotals.Controls.Add(this.fldDurationQuant);
            this.gbTotals.Controls.Add(this.fldDurationExact);
            this.gbTotals.Controls.Add(this.lblDurationQuant);
            this.gbTotals.Controls.Add(this.lblDurationExact);
            this.gbTotals.Name = "gbTotals";
            this.gbTotals.TabStop = false;
            // 
            // lblNumberTasks
            // 
            this.lblNumberTasks.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblNumberTasks.Appearance.Font")));
            resources.ApplyResources(this.lblNumberTasks, "lblNumberTasks");
            this.lblNumberTasks.Name = "lblNumberTasks";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // fldValueQuant
            // 
            this.fldValueQuant.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("fldValueQuant.Appearance.Font")));
            resources.ApplyResources(this.fldValueQuant, "fldValueQuant");
            this.fldValueQuant.Name = "fldValueQuant";
            // 
            // fldValueExact
            // 
            this.fldValueExact.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("fldValueExact.Appearance.Font")));
            resources.ApplyResources(this.fldValueExact, "fldValueExact");
            this.fldValueExact.Name = "fldValueExact";
            // 
            // lblValueQuant
            // 
            resources.ApplyResources(this.lblValueQuant, "lblValueQuant");
            this.lblValueQuant.Name = "lblValueQuant";
            // 
            // lblValueExact
            // 
            resources.ApplyResources(this.lblValueExact, "lblValueExact");
            this.lblValueExact.Name = "lblValueExact";
            // 
            // fldDurationQuant
            // 
            this.fldDurationQuant.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("fldDurationQuant.Appearance.Font")));
            resources.ApplyResources(this.fldDurationQuant, "fldDurationQuant");
            this.fldDurationQuant.Name = "fldDurationQuant";
            // 
            // fldDurationExact
            // 
            this.fldDurationExact.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("fldDurationExact.Appearance.Font")));
            resources.ApplyResources(this.fldDurationExact, "fldDurationExact");
            this.fldDurationExact.Name = "fldDurationExact";
            // 
            // lblDurationQuant
            // 
            resources.ApplyResources(this.lblDurationQuant, "lblDurationQuant");
            this.lblDurationQuant.Name = "lblDurationQuant";
            // 
            // lblDurationExact
            // 
            resources.ApplyResources(this.lblDurationExact, "lblDurationExact");
            this.lblDurationExact.Name = "lblDurationExact";
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.gbTotals);
            this.panelBody.Controls.Add(this.groupBox1);
            this.panelBody.Controls.Add(this.lvActivities);
            resources.ApplyResources(this.panelBody, "panelBody");
            this.panelBody.Name = "panelBody";
            // 
            // FrmActivityRec
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panelBody);
            this.Name = "FrmActivityRec";
            this.ShowInTaskbar = false;
            this.ctxActivities.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFilterInvoiced.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFilterHidden.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLockPeriod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSortByName.Properties)).EndInit();
            this.gbTotals.ResumeLayout(false);
            this.gbTotals.PerformLayout();
            this.panelBody.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void ctxActivities_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // MenuContext sets each item's state from the adapter's current selection every time
            // the menu opens.
            MenuContext ctx = new MenuContext
            {
                WorkItemSelectionProvider = this.adapterWorkItems
            };
            ctx.Update(MenuCommandId.NewWorkItem, this.newWorkItemToolStripMenuItem);
            ctx.Update(MenuCommandId.NewWorkItemDate, this.newWorkItemToolStripMenuItemDateCtx);
            ctx.Update(MenuCommandId.NewWorkItemCont, this.newWorkItemToolStripMenuItemContCtx);
            ctx.Update(MenuCommandId.ModifyWorkItem, this.modifyWorkItemToolStripMenuItem);
            ctx.Update(MenuCommandId.ModifyWorkItems, this.modifyWorkItemsToolStripMenuItem);
            ctx.Update(MenuCommandId.DeleteWorkItem, this.deleteWorkItemToolStripMenuItem);
            ctx.Update(MenuCommandId.DeleteWorkItems, this.deleteWorkItemsToolStripMenuItem);
            ctx.Update(MenuCommandId.DuplicateWorkItem, this.duplicateWorkItemToolStripMenuItem1);
            ctx.Update(MenuCommandId.DuplicateWorkItemToday, this.duplicateWorkItemTodayToolStripMenuItemCtx);
            ctx.Update(MenuCommandId.StartSameTask, this.startSameTaskToolStripMenuItemCtx);
            ctx.Update(MenuCommandId.StartSameTaskCont, this.startSameTaskContToolStripMenuItemCtx);
            ctx.Update(MenuCommandId.RestartWorkItem, this.restartWorkItemToolStripMenuItemCtx);
            ctx.Update(MenuCommandId.CopyWorkItemsToClipboard, this.copyToClipboardToolStripMenuItemCtx);
            ctx.Update(MenuCommandId.ModifyTaskFromWorkItem, this.modifyTaskToolStripMenuItemCtx);
            ctx.Update(MenuCommandId.GroupWiDuplicate, this.sepDuplicate);
            ctx.Update(MenuCommandId.GroupWiModifyTask, this.separatorModifyTask);
            ctx.Update(MenuCommandId.GroupWiStart, this.sepStart);
            // The go-to-today and reset-filter items are not passed to Update, so they keep their
            // designer state.
            ctx.Update(MenuCommandId.GotoPeriodPrev, this.menuCtxStripGotoPrevious);
            ctx.Update(MenuCommandId.GotoPeriodNext, this.menuCtxStripGotoNext);
        }

        private void copyToClipboardToolStripMenuItemCtx_Click_1(object sender, EventArgs e)
        {
            StandardOperations.WorkItem.CopyWorkItemsToClipboard(this.adapterWorkItems);
        }

        private void lvActivities_DoubleClick(object sender, EventArgs e)
        {
            // A double-click does the same as the modify menu item.
            StandardOperations.WorkItem.Edit(this.adapterWorkItems);
        }

        private void modifyWorkItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StandardOperations.WorkItem.Edit(this.adapterWorkItems);
        }

        private void modifyWorkItemsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The single-item and multi-item modify entries share the same Edit call.
            StandardOperations.WorkItem.Edit(this.adapterWorkItems);
        }

        private void newWorkItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A null date means no context date is supplied.
            StandardOperations.WorkItem.AddByDate((DbDateWn)default(DateTime?));
        }

        private void newWorkItemToolStripMenuItemDateCtx_Click(object sender, EventArgs e)
        {
            // Uses the start day of the selected item, which is DbDateWn.Null when nothing is
            // singly selected.
            StandardOperations.WorkItem.AddByDate(this.GetContextDateForWorkItemCreation());
        }

        private void startSameTaskToolStripMenuItemCtx_Click(object sender, EventArgs e)
        {
            // Passes false; the continuous variant below passes true.
            StandardOperations.Project.StartFromWorkItem(this.adapterWorkItems, false);
        }

        private void deleteWorkItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StandardOperations.WorkItem.Delete(this.adapterWorkItems);
        }

        private void deleteWorkItemsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The single-item and multi-item delete entries share the same Delete call.
            StandardOperations.WorkItem.Delete(this.adapterWorkItems);
        }

        private void duplicateWorkItemToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            StandardOperations.WorkItem.Duplicate(this.adapterWorkItems);
        }

        private void duplicateWorkItemTodayToolStripMenuItemCtx_Click(object sender, EventArgs e)
        {
            StandardOperations.WorkItem.DuplicateToday(this.adapterWorkItems);
        }

        private void startSameTaskContToolStripMenuItemCtx_Click(object sender, EventArgs e)
        {
            StandardOperations.Project.StartFromWorkItem(this.adapterWorkItems, true);
        }

        private void restartWorkItemToolStripMenuItemCtx_Click(object sender, EventArgs e)
        {
            StandardOperations.WorkItem.Restart(this.adapterWorkItems);
        }

        private void modifyTaskToolStripMenuItemCtx_Click(object sender, EventArgs e)
        {
            StandardOperations.WorkItem.ModifyTask(this.adapterWorkItems);
        }

        private void newWorkItemToolStripMenuItemContCtx_Click(object sender, EventArgs e)
        {
            StandardOperations.WorkItem.AddContinuously(this.adapterWorkItems);
        }

        private void menuCtxStripGotoToday_Click(object sender, EventArgs e)
        {
            this.CommandGotoToday();
        }

        private void menuCtxStripGotoPrevious_Click(object sender, EventArgs e)
        {
            this.CommandGotoPrevPeriod();
        }

        private void menuCtxStripGotoNext_Click(object sender, EventArgs e)
        {
            this.CommandGotoNextPeriod();
        }

        private void menuCtxStripResetFilter_Click(object sender, EventArgs e)
        {
            // Same as Ctrl+R; the item below matches Ctrl+Shift+R.
            this.CommandResetFilter(false);
        }

        private void resetFilterAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CommandResetFilter(true);
        }

        public override BelsavoHelpId HelpContextId()
        {
            return BelsavoHelpId.ActivityRecord;
        }

        public override MapleFormType FormType
        {
            get
            {
                return MapleFormType.TasksCls;
            }
        }

        protected override void ForceStatusBarText()
        {
            // Called from the base form; recomputes this window's status bar text.
            this.UpdateStatusBar();
        }

        private void UpdateStatusBar()
        {
            // When the totals-in-status setting is off, an empty string is sent, which clears this
            // window's status text.
            string feedback = string.Empty;
            if (ConfigProxy.Window.Gui.WorkItemsTotalSts)
            {
                string[] s4 = new String[4];
                this.adapterWorkItems.TotalDurationAndValueFmtStatus(s4);
                // The resource format takes the total count as {0} and the four strings filled by
                // the adapter as {1} to {4}.
                feedback = string.Format(this.txtWorkItemsCountLabour.ResText, this.adapterWorkItems.TotalCount,
                   s4[0], s4[1], s4[2], s4[3]);
            }

            ((CyroRoForm)ServiceHub.Ptr.Get<IFormManager>().Form).SetStatusBarText(this, feedback);
        }

        private void UpdateTotalPanel()
        {
            // When the panel setting is off, nothing is written and the labels keep their last
            // text.
            if (ConfigProxy.Window.Gui.WorkItemsTotalPanel)
            {
                // The adapter fills five strings: exact duration, quantized duration, exact value,
                // quantized value, and the task count text.
                string[] s5 = new String[5];
                this.adapterWorkItems.TotalDurationAndValueFmtPanel(s5);
                this.fldDurationExact.Text = s5[0];
                this.fldDurationQuant.Text = s5[1];

                this.fldValueExact.Text = s5[2];
                this.fldValueQuant.Text = s5[3];
                this.lblNumberTasks.Text = s5[4];
            }
        }

        private void adapterWorkItems_UpdateStatusBar()
        {
            this.UpdateStatusBar();
            // The adapter's status event refreshes both displays, while UpdatePanel below
            // refreshes only the panel.
            this.UpdateTotalPanel();
        }

		#region Eventos de Preferências
        private void adapterWorkItems_UpdatePanel()
        {
            this.UpdateTotalPanel();
        }

        private void SettingsStat_DateTimeFormatterChanged()
        {
            SetupPickers();
            // The pickers are re-initialized and the adapter receives the new date format
            // provider.
            this.adapterWorkItems.SetupDateTimeFormatter(FormattingCenter.Date.GetFormatProvider());
        }

        private void Settings_LanguageCultureForCurrencies2()
        {
            this.adapterWorkItems.SetupCurrencyFormatter(FormattingCenter.Currency.GetFormatProvider());
            // Value strings depend on the currency format, so the status bar and panel are
            // refreshed after the formatter changes.
            ForceStatusBarText();
            UpdateTotalPanel();
        }

        private void SettingsStat_ActivityDropDownChanged()
        {
            this.DropDownChanged();
        }

        private void SettingsStat_ActivityStatusSecsChanged()
        {
            // Only the status bar format changed, so the panel is left alone.
            this.UpdateStatusBar();
        }

        private void SettingsStat_ActivityPanelSecsChanged()
        {
            // Only the panel format changed, so the status bar is left alone.
            this.UpdateTotalPanel();
        }

        private void Settings_WorkItemColumns()
        {
            this.adapterWorkItems.RecreateColumns();
        }
        private void Settings_AdjacentTaskMinutes()
        {
            this.adapterWorkItems.SetupAdjacentTaskMinutes();
        }

        private void SettingsStat_ActivitySecsChanged()
        {
            // Passes false; the time-quantum handler below passes true to the same method.
            this.adapterWorkItems.UpdateDurationsAndLabour(false);
        }

		private void MapleConfiguration_TimeQuantumOrFormulaChanged()
		{
            this.adapterWorkItems.UpdateDurationsAndLabour(true);
		}

        #endregion

        /// <summary>
        /// Marca as dimensões do painel de totais para rodar existindo ou não
        /// </summary>
        private void SetupTotalsPanel()
        {
            // Assumes the designer layout shows the totals box. For example, a list bottom of 300
            // and a totals bottom of 360 give a panelHeight of 60.
            this.panelVisible = true;
            this.panelHeight = this.gbTotals.Bottom - this.lvActivities.Bottom;
        }

        private void ShowHideTotalsPanel()
        {
            // The early return keeps repeated notifications from resizing the list more than once
            // per state change.
            if (this.panelVisible == ConfigProxy.Window.Gui.WorkItemsTotalPanel)
            {
                return;
            }

            if (ConfigProxy.Window.Gui.WorkItemsTotalPanel)
            {
                this.panelVisible = true;
                // Worked example with panelHeight 60: showing shrinks the list from 310 to 250,
                // and hiding grows it back to 310.
                this.lvActivities.Height -= panelHeight;
                this.gbTotals.Visible = true;
                // The panel labels may be stale after a hidden period, so they are refilled as
                // soon as the panel is shown.
                this.UpdateTotalPanel();
            }
            else
            {
                this.panelVisible = false;
                this.lvActivities.Height += panelHeight;
                this.gbTotals.Visible = false;
            }
        }

        private void Settings_WiShowTotalsPanel()
        {
            ShowHideTotalsPanel();
        }
    }
}
