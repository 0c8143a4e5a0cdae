/*
 * Shows the application's options dialog and moves each option between the shared
 * Config.ConfigProxy store and the controls on nine tabs. LoadSettings copies config values into
 * the controls, then the Adjust methods enable or disable dependent controls, and the
 * CheckedChanged handlers keep them in step while the user edits. Pressing OK runs VerifyDialog,
 * which validates the text fields through CyroRo.UiValidator and the eight duration-format
 * controls. It switches to the tab holding the first failure and closes with DialogResult.OK only
 * when every check passes. SaveSettings writes the controls back under
 * Config.ConfigProxy.Methods.Lock, turning check boxes, radio groups and combo indexes back into
 * enum and numeric config values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Belsavo.Apps.Defs;
using Belsavo.Apps.Shared.Misc;
using Belsavo.Help;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools.Extensions;
using Taskbar = Soldetix.Auriga.App.WinForms.Taskbar;

namespace CyroRo.Apps.OldAssembly
{
    /// <summary>
    /// Modal options dialog built on the framework DialogBox base. Its fields are the
    /// designer-created controls; the settings values themselves are held in Config.ConfigProxy,
    /// not in fields of this form.
    /// </summary>
    public class SettingsForm : Soldetix.Builder.Framework.Forms.DialogBox
    {
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Wired to btnOk_Click and set as the AcceptButton, so pressing Enter also runs validation
        /// before the dialog closes.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnOk;
        /// <summary>
        /// Carries DialogResult.Cancel and is the CancelButton, so it closes the dialog without
        /// running VerifyDialog.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.TabPage tabSysTray;
        private System.Windows.Forms.GroupBox gbSysTray;
        /// <summary>
        /// The three presence radios map one-to-one onto PolicyTaskbarPresence and share
        /// tbPresence_CheckedChanged, which refreshes the restart indicator.
        /// </summary>
        private System.Windows.Forms.RadioButton tbPresenceRegular;
        private System.Windows.Forms.RadioButton tbPresenceWithNArea;
        private System.Windows.Forms.RadioButton tbPresenceOnlyNArea;
        private System.Windows.Forms.GroupBox gbConfirmations;
        /// <summary>
        /// These three combos store their SelectedIndex as the enum value (PolicyCancelJob,
        /// PolicyDeleteWorkItem, PolicyDeleteTask), so the item order in resources must follow the
        /// enum order.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmbAskJobCancel;
        private DevExpress.XtraEditors.ComboBoxEdit cmbAskDelActivity;
        private DevExpress.XtraEditors.ComboBoxEdit cmbAskDelTask;
        private DevExpress.XtraEditors.LabelControl lblAskJobCancel;
        private DevExpress.XtraEditors.LabelControl lblAskDelActivity;
        private DevExpress.XtraEditors.LabelControl lblAskDelTask;
        private System.Windows.Forms.TabPage tabConfirm;
        private System.Windows.Forms.TabPage tabDatabase;
        private System.Windows.Forms.GroupBox gbDatabaseOpen;
        private DevExpress.XtraEditors.CheckEdit chkDbOpenWarnRunning;
        /// <summary>
        /// This combo is editable because its text editor is not disabled, so the user may type a
        /// number that is not one of its ten listed items. LoadSettings writes, and SaveSettings
        /// parses, its text rather than its index.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmbDbOpenWarnMinutes;
        private DevExpress.XtraEditors.LabelControl lblDbOpenWarnMinutes;
        private System.Windows.Forms.GroupBox gbDatabaseClose;
        private DevExpress.XtraEditors.LabelControl lblDbCloseTaskRunning;
        /// <summary>
        /// Together with cmdActionAppExitRunTask and cmdActionSysDownRunTask, its index is cast to
        /// PolicyRunningTask. The shutdown combo lists three items, while the other two list four.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmdActionDbCloseRunTask;
        private System.Windows.Forms.TabPage tabQuantum;
        private System.Windows.Forms.GroupBox gbQuantum;
        private DevExpress.XtraEditors.LabelControl lblQuantum;
        /// <summary>
        /// Fifteen items with indexes 0 to 14, each index being a PolicyTimeQuantum value.
        /// LoadSettings resets any stored value outside that range.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmbTimeQuantum;
        private DevExpress.XtraEditors.LabelControl lblQuantumFormula;
        /// <summary>
        /// radioCalcStarted, radioCalcRound and radioCalcWhole stand for the Ceil, Round and Floor
        /// formulas in both directions.
        /// </summary>
        private System.Windows.Forms.RadioButton radioCalcRound;
        /// <summary>
        /// ErrorProvider handed to every CyroRo.UiValidator call in VerifyDialog, together with the
        /// field being checked and its label.
        /// </summary>
        private System.Windows.Forms.ErrorProvider settingsError;
        private System.Windows.Forms.RadioButton radioCalcWhole;
        private System.Windows.Forms.RadioButton radioCalcStarted;
        private System.Windows.Forms.TabPage tabFormats;
        private System.Windows.Forms.GroupBox gbFormatActivities;
        private System.Windows.Forms.TabPage tabWindows;
        private System.Windows.Forms.GroupBox gbActivitiesRec;
        private DevExpress.XtraEditors.CheckEdit chkDropDownCal;
        private System.Windows.Forms.GroupBox gbStatistics;
        private DevExpress.XtraEditors.CheckEdit chkDropDownCalStats;
        private DevExpress.XtraEditors.LabelControl lblLangChangeAtStartUp;
        private System.Windows.Forms.GroupBox gbBalloonReminders;
        private DevExpress.XtraEditors.CheckEdit chkRemindEveryMins;
        /// <summary>
        /// Enabled only while chkRemindEveryMins is checked, yet SaveSettings parses it with
        /// int.Parse in every case.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtRemindEveryMins;
        private DevExpress.XtraEditors.LabelControl lblRemindEveryMins;
        private DevExpress.XtraEditors.CheckEdit chkRemindTaskTooLong;
        private DevExpress.XtraEditors.TextEdit txtRemindWorkingLong;
        private DevExpress.XtraEditors.LabelControl lblRemindWorkingLong;
        private DevExpress.XtraEditors.CheckEdit chkRemindLate;
        /// <summary>
        /// Time-only picker with up/down arrows; only its TimeOfDay reaches the config.
        /// </summary>
        private System.Windows.Forms.DateTimePicker pckRemindLate;
        private DevExpress.XtraEditors.LabelControl lblAppLanguage;
        private DevExpress.XtraEditors.ComboBoxEdit cmbHelpLanguage;
        private DevExpress.XtraEditors.LabelControl lblHelpLanguage;
        private DevExpress.XtraEditors.LabelControl lblDateTimeFormatter;
        /// <summary>
        /// Both culture combos are filled by InstallerCenter.Adapter.InitializeCultureCombo in the
        /// constructor. The designer makes them sorted and not editable as text.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit comboDateTimeFormatter;
        private System.Windows.Forms.GroupBox groupBox5;
        /// <summary>
        /// Shows the absolute value of DbMaxRecentDatabases; the sign of the stored number records
        /// whether chkMaxRecentlyUsedDatabases is checked.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit tbMaxRecentDatabases;
        private DevExpress.XtraEditors.LabelControl lblMaxRecentDatabases;
        private DevExpress.XtraEditors.CheckEdit chkMaxRecentlyUsedDatabases;
        /// <summary>
        /// The constructor disables this combo along with cmbHelpLanguage. Both are still set on
        /// load and read back on save, so the user cannot change them here.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmbUiLanguage;
        private System.Windows.Forms.GroupBox gbMainWindow;
        private DevExpress.XtraEditors.CheckEdit chkMinimizeOnClose;
        private DevExpress.XtraEditors.CheckEdit chkCreationTimeSummary;
        private DevExpress.XtraEditors.ComboBoxEdit cmdActionSysDownRunTask;
        private DevExpress.XtraEditors.ComboBoxEdit cmdActionAppExitRunTask;
        private DevExpress.XtraEditors.LabelControl lblSysDownTaskRunning;
        private DevExpress.XtraEditors.LabelControl lblAppExitTaskRunning;
        private System.Windows.Forms.GroupBox gbConfirmStartCont;
        private DevExpress.XtraEditors.LabelControl lblStartTaskContMins;
        private DevExpress.XtraEditors.TextEdit tbStartTaskContMins;
        private DevExpress.XtraEditors.CheckEdit chkStartTaskContWarn;
        private DevExpress.XtraEditors.LabelControl lblRestartWorkitemMins;
        private DevExpress.XtraEditors.TextEdit tbRestartWorkitemMins;
        private DevExpress.XtraEditors.CheckEdit chkRestartWorkitemWarn;
        /// <summary>
        /// Read-only and skipped by Tab; AdjustQuantumDescriptor rewrites it from the selected
        /// quantum and formula.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit tbQuantumDescriptor;
        private DevExpress.XtraEditors.LabelControl lblDescriptor;
        private DevExpress.XtraEditors.CheckEdit chkMaintainStartContinuously;
        private System.Windows.Forms.GroupBox groupBox2;
        private DevExpress.XtraEditors.CheckEdit chkRestoreDatabase;
        private DevExpress.XtraEditors.CheckEdit chkRestoreMainWindow;
        private DevExpress.XtraEditors.CheckEdit chkRememberLastDatabaseAlways;
        private DevExpress.XtraEditors.CheckEdit chkRestartWorkitemMC;
        private DevExpress.XtraEditors.CheckEdit chkStartTaskContMC;
        private System.Windows.Forms.TabPage tabUpdate;
        private System.Windows.Forms.GroupBox gbAutomaticUpdates;
        private DevExpress.XtraEditors.CheckEdit chkAutomaticUpdates;
        private DevExpress.XtraEditors.CheckEdit chkUpdateEvery;
        private DevExpress.XtraEditors.CheckEdit chkUpdateAtLaunch;
        /// <summary>
        /// Its index is cast to PolicyUpdateFrequency. A debug build appends a fifth item, so index
        /// 4 becomes possible there.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmbUpdateEvery;
        private DevExpress.XtraEditors.CheckEdit chkDbOpenRestoreWindows;
        private DevExpress.XtraEditors.ComboBoxEdit comboCurrencyFormatter;
        private DevExpress.XtraEditors.LabelControl label3;
        private DevExpress.XtraEditors.LabelControl label4;
        /// <summary>
        /// Its items are WiColumnInfoProxy objects in display order, and each item's check state is
        /// that column's visibility.
        /// </summary>
        private System.Windows.Forms.CheckedListBox lvWiColumns;
        private DevExpress.XtraEditors.SimpleButton btnWiColumnDown;
        private DevExpress.XtraEditors.SimpleButton btnWiColumnUp;
        private System.Windows.Forms.GroupBox gbStatusBar;
        private System.Windows.Forms.RadioButton radioPresentationFileName;
        private System.Windows.Forms.RadioButton radioPresentationSid;
        private DevExpress.XtraEditors.LabelControl label5;
        private DevExpress.XtraEditors.CheckEdit chkAdvancedThumbnailPreview;
        /// <summary>
        /// Each of the eight DurationFormat controls edits one FmtDuration config value through
        /// SetControls and GetControls, and validates itself in VerifyDialog.
        /// </summary>
        private CyroRo.Apps.Pages.DurationFormat df6Export;
        private CyroRo.Apps.Pages.DurationFormat df5Taskbar;
        private CyroRo.Apps.Pages.DurationFormat df4TaskController;
        private CyroRo.Apps.Pages.DurationFormat df3WorkItemsSts;
        private CyroRo.Apps.Pages.DurationFormat df2WorkItems;
        private CyroRo.Apps.Pages.DurationFormat df1Tasks;
        private DevExpress.XtraEditors.LabelControl label9;
        private DevExpress.XtraEditors.LabelControl label10;
        private DevExpress.XtraEditors.LabelControl label11;
        private DevExpress.XtraEditors.LabelControl label8;
        private DevExpress.XtraEditors.LabelControl label7;
        private DevExpress.XtraEditors.LabelControl label6;
        private DevExpress.XtraEditors.LabelControl label12;
        private CyroRo.Apps.Pages.DurationFormat df7NotificationArea;
        private System.Windows.Forms.GroupBox gbLabourValue;
        private DevExpress.XtraEditors.CheckEdit chkLabourValueNotification;
        private DevExpress.XtraEditors.CheckEdit chkLabourValueTaskbar;
        private DevExpress.XtraEditors.CheckEdit chkLabourValueTaskController;
        private DevExpress.XtraEditors.LabelControl label13;
        private CyroRo.Apps.Pages.DurationFormat df8WorkItemsTotalPanel;
        private DevExpress.XtraEditors.CheckEdit chkWiTotalPanel;
        private DevExpress.XtraEditors.CheckEdit chkWiTotalSts;
        private DevExpress.XtraEditors.CheckEdit chkMaintainQuickTasks;
        private DevExpress.XtraEditors.CheckEdit chkAlwaysStartMinimized;
        /// <summary>
        /// Visible only while the presence chosen on the radios differs from
        /// CoreCtx.TaskbarPresenceRunning.
        /// </summary>
        private MustRestartIndicator taskbarPolicyRestartIndicator;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit comboPolicyIconDoubleClick;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        /// <summary>
        /// Container for the non-control components, here settingsError.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabPage tabTaskProjects;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioRateFollowUntouched;
        private System.Windows.Forms.RadioButton radioRateFollowAlways;
        private System.Windows.Forms.RadioButton radioRateFollowNever;
        private System.Windows.Forms.GroupBox gbReviewActivity;
        private DevExpress.XtraEditors.CheckEdit checkReviewAfterWortkItems;
        private DevExpress.XtraEditors.CheckEdit chkReviewAfterTaskTree;
        private DevExpress.XtraEditors.CheckEdit chkReviewAfterSysTray;
        private DevExpress.XtraEditors.CheckEdit chkReviewAfterJobPad;
        private DevExpress.XtraEditors.LabelControl lblReviewActDesc;
        private System.Windows.Forms.GroupBox gbShortestActivity;
        private DevExpress.XtraEditors.CheckEdit chkDbShortestAskBeforeDelete;
        private DevExpress.XtraEditors.LabelControl lblShortestSec;
        /// <summary>
        /// Parsed with ushort.Parse, so only whole numbers from 0 to 65535 are accepted. It is
        /// enabled only while chkShortestTask is checked.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit tbShortest;
        private DevExpress.XtraEditors.CheckEdit chkShortestTask;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        /// <summary>
        /// The invoiced radios live in panel2 and the rate radios in panel1. WinForms groups radio
        /// buttons by parent container, so the two sets form separate groups.
        /// </summary>
        private System.Windows.Forms.RadioButton radioInvoicedFollowNever;
        private System.Windows.Forms.RadioButton radioInvoicedFollowUntouched;
        private System.Windows.Forms.RadioButton radioInvoicedFollowAlways;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox6;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        /// <summary>
        /// Paired with sspInvoicedFromTask, the same way sspRateFromProject pairs with
        /// sspRateFromTask. The CheckedChanged handlers clear the partner, so at most one box of a
        /// pair is checked.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit sspInvoicedFromProject;
        private DevExpress.XtraEditors.CheckEdit sspRateFromProject;
        private DevExpress.XtraEditors.CheckEdit sspEvidenceFromTask;
        private DevExpress.XtraEditors.CheckEdit sspDescriptionFromTask;
        private DevExpress.XtraEditors.CheckEdit sspInvoicedFromTask;
        private DevExpress.XtraEditors.CheckEdit sspRateFromTask;
        private DevExpress.XtraEditors.CheckEdit chkUpdateInstall;
        private DevExpress.XtraEditors.CheckEdit chkOpenShared;
        private DevExpress.XtraEditors.LabelControl lblAdjacentTask;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        /// <summary>
        /// Right-aligned number box for TaskControlAdjacentMinutes, parsed with ushort.Parse on
        /// save.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit edtGapAdjacentTasks;
        /// <summary>
        /// OnLoad shows this part only when UpdateCenter.IsInstalled is false.
        /// </summary>
        private CyroRo.Apps.BackStage.UpdatesNonePart updatesNotClickOnce;

        /// <summary>
        /// InitializeComponent must run first because the adapter calls fill combos it creates. The
        /// debug-only entry lands after the four resource items of cmbUpdateEvery, so its index is
        /// 4, and SaveSettings casts it to PolicyUpdateFrequency like any other index.
        /// </summary>
        public SettingsForm()
        {
            InitializeComponent();
            // LoadSettings later selects entries in these combos through the same adapter, so the
            // lists must be filled here first.
            InstallerCenter.Adapter.InitializeGuiLanguageCombo(cmbUiLanguage);
            InstallerCenter.Adapter.InitializeHelpLanguageCombo(cmbHelpLanguage);
            InstallerCenter.Adapter.InitializeCultureCombo(comboDateTimeFormatter);
            InstallerCenter.Adapter.InitializeCultureCombo(comboCurrencyFormatter);
            // Both language combos stay disabled, but LoadSettings still selects their values and
            // SaveSettings reads them back.
            cmbUiLanguage.Enabled = false;
            cmbHelpLanguage.Enabled = false; 
            if (ApkCompilation.IsDebug)
            {
                // Only for debug, not released
                cmbUpdateEvery.Properties.Items.Add("DBG-INTERVAL");
            }
        }

        /// <summary>
        /// Runs when the form is first shown. It hides the language-restart label, which
        /// cmbUiLanguage_SelectedIndexChanged may already have revealed if LoadSettings selected a
        /// language before the form loaded.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            lblLangChangeAtStartUp.Visible = false;
            // Forced enabled each time the form loads, whatever its designer state.
            gbLabourValue.Enabled = true;
            // The tab control and each of its pages take the form's BackColor, so the pages match
            // the dialog around them.
            tabControl.BackColor = BackColor;
            tabControl.TabPages.Cast<TabPage>().ForEachElement(page => page.BackColor = BackColor);
            // Mirrors AdjustAutomaticUpdates, which disables the update options when UpdateCenter
            // reports no installation; in that same case this part becomes visible.
            updatesNotClickOnce.Visible = !UpdateCenter.IsInstalled;
            // base.OnLoad runs last, so Load event subscribers see the adjusted controls.
            base.OnLoad(e);
        }

        /// <summary>
        /// Copies the options from Config.ConfigProxy into the controls. Setting Checked,
        /// SelectedIndex or Text here can raise the form's change handlers, which adjust dependent
        /// controls as values arrive. The Adjust calls at the end then re-derive the enabled and
        /// visible states from the final values, since a handler may have fired before the value it
        /// reads was loaded, or not at all when a value equalled the control's starting state.
        /// </summary>
        internal void LoadSettings()
        {
            chkRestoreMainWindow.Checked = Config.ConfigProxy.General.Restore.MainWindow;
            chkRestoreDatabase.Checked = Config.ConfigProxy.General.Restore.Database;

            // Selection goes through InstallerCenter.Adapter, the same helper that filled the
            // combos in the constructor; SaveSettings reads them back through its matching Get
            // methods.
            InstallerCenter.Adapter.SetSelectedHelpLanguage(cmbHelpLanguage, Config.ConfigProxy.General.Regional.HelpLanguageCode);
            InstallerCenter.Adapter.SetSelectedGuiLanguage(cmbUiLanguage, Config.ConfigProxy.General.Regional.AppLanguageCode);
            InstallerCenter.Adapter.SetSelectedCulture(comboDateTimeFormatter, Config.ConfigProxy.General.Regional.DateTimeFormatter);
            InstallerCenter.Adapter.SetSelectedCulture(comboCurrencyFormatter, Config.ConfigProxy.General.Regional.CurrencyFormatter);

            // Recently used databases
            if (Config.ConfigProxy.Database.DbMaxRecentDatabases > 0)
            {
                // DbMaxRecentDatabases packs two settings into one signed number. A positive value
                // is the list size with the limit on; zero or a negative value means the limit is
                // off, with the magnitude kept for the text box. Example: a stored -8 loads as
                // unchecked with text 8, and a stored 12 loads as checked with text 12.
                chkMaxRecentlyUsedDatabases.Checked = true;
                tbMaxRecentDatabases.Text = (Config.ConfigProxy.Database.DbMaxRecentDatabases).ToString();
            }
            else
            {
                chkMaxRecentlyUsedDatabases.Checked = false;
                // Disabled directly because the check box starts unchecked. Setting it to false
                // above then changes nothing, so its CheckedChanged handler may not run.
                tbMaxRecentDatabases.Enabled = false;
                // Negation turns the stored number back into the positive count the user edits; a
                // stored 0 shows as 0.
                tbMaxRecentDatabases.Text = (-Config.ConfigProxy.Database.DbMaxRecentDatabases).ToString();
            }

            // Database open window
            chkDbOpenWarnRunning.Checked = Config.ConfigProxy.Database.DbOpenWarnIfRunning;
            chkDbOpenRestoreWindows.Checked = Config.ConfigProxy.Database.DbOpenRestoreWindows;
            chkRememberLastDatabaseAlways.Checked = Config.ConfigProxy.Database.RememberLastDatabaseAlways;
            chkOpenShared.Checked = Config.ConfigProxy.Database.OpenDatabaseShared;
            chkReviewAfterJobPad.Checked = Config.ConfigProxy.Database.ReviewActivityWhenFromJobPad;
            chkReviewAfterSysTray.Checked = Config.ConfigProxy.Database.ReviewActivityWhenFromSysTray;
            chkReviewAfterTaskTree.Checked = Config.ConfigProxy.Database.ReviewActivityWhenFromTaskTree;
            checkReviewAfterWortkItems.Checked = Config.ConfigProxy.Database.ReviewActivityWhenFromWorkItems;
            // The two status-bar radios are set as complements, so exactly one is checked whatever
            // the stored flag is.
            radioPresentationSid.Checked = Config.ConfigProxy.Database.PresentationAsLogicalName;
            radioPresentationFileName.Checked = !Config.ConfigProxy.Database.PresentationAsLogicalName;

            // Main window options
            chkDropDownCal.Checked = Config.ConfigProxy.Window.Gui.WorkItemsDropDownCalendar;
            chkDropDownCalStats.Checked = Config.ConfigProxy.Window.Gui.TasksDropDownCalendar;
            chkMinimizeOnClose.Checked = Config.ConfigProxy.Window.Gui.MainMinimizeOnClose;
            chkAlwaysStartMinimized.Checked = Config.ConfigProxy.Window.Gui.AlwaysStartMinimized;
            chkCreationTimeSummary.Checked = Config.ConfigProxy.Window.Gui.TaskCreateTimeOnStatus;
            chkWiTotalSts.Checked = Config.ConfigProxy.Window.Gui.WorkItemsTotalSts;
            chkWiTotalPanel.Checked = Config.ConfigProxy.Window.Gui.WorkItemsTotalPanel;
            // Shown as plain text. SaveSettings reads it back with ushort.Parse, and VerifyDialog
            // checks it first through SettingGapAdjacentTask.
            edtGapAdjacentTasks.Text = Config.ConfigProxy.Window.Gui.TaskControlAdjacentMinutes.ToString();
            // Items are added in the stored column order with their visibility as check state.
            // getWiColumns later reads both back, so the order in the list becomes the saved
            // column order.
            foreach (WiColumnInfoVis w in Config.ConfigProxy.Window.WorkItemsClmVisCls.GetColumns())
            {
                // The proxy wraps the column info so the list box can show the localized name
                // produced by its ToString.
                lvWiColumns.Items.Add(new WiColumnInfoProxy(w), w.Visible);
            }

            // Data display formats
            df1Tasks.SetControls(Config.ConfigProxy.General.Fmt.FmtDurationTasks);
            // Each DurationFormat control receives and later returns one format value. The pairing
            // of control and config property must stay the same here and in SaveSettings.
            df2WorkItems.SetControls(Config.ConfigProxy.General.Fmt.FmtDurationWorkItems);
            df3WorkItemsSts.SetControls(Config.ConfigProxy.General.Fmt.FmtDurationWorkItemsSts);
            df4TaskController.SetControls(Config.ConfigProxy.General.Fmt.FmtDurationTaskController);
            df5Taskbar.SetControls(Config.ConfigProxy.General.Fmt.FmtDurationTaskbar);
            df6Export.SetControls(Config.ConfigProxy.General.Fmt.FmtDurationExport);
            df7NotificationArea.SetControls(Config.ConfigProxy.General.Fmt.FmtDurationNotification);
            df8WorkItemsTotalPanel.SetControls(Config.ConfigProxy.General.Fmt.FmtDurationWorkItemsPanel);

            // The labour-value flags are loaded regardless of the group's state; OnLoad forces the
            // group enabled.
            chkLabourValueTaskController.Checked = Config.ConfigProxy.General.Fmt.FmtShowLabourValueTaskController;
            chkLabourValueTaskbar.Checked = Config.ConfigProxy.General.Fmt.FmtShowLabourValueTaskbar;
            chkLabourValueNotification.Checked = Config.ConfigProxy.General.Fmt.FmtShowLabourValueNotification;

            // Database open
            var sWarnMinutes = Config.ConfigProxy.Database.DbOpenWarnMinutes.ToString();
            // The stored minutes may not match any drop-down entry. The index is cleared first so
            // no earlier list entry stays selected, and the text then carries the number. Example:
            // a stored 17 with no item equal to "17" shows as typed text 17.
            if (!cmbDbOpenWarnMinutes.Properties.Items.Contains(sWarnMinutes))
            {
                cmbDbOpenWarnMinutes.SelectedIndex = -1;
            }
            // SaveSettings parses this text, not the index, with int.Parse.
            cmbDbOpenWarnMinutes.Text = sWarnMinutes;

            // Confirmations
            cmbAskDelTask.SelectedIndex = (int)Config.ConfigProxy.Confirmations.DeleteTask;
            // As on the line above, the stored enum value is used as the item index, so enum order
            // and combo item order must match.
            cmbAskDelActivity.SelectedIndex = (int)Config.ConfigProxy.Confirmations.DeleteWorkItem;
            cmbAskJobCancel.SelectedIndex = (int)Config.ConfigProxy.Confirmations.CancelJob;
            chkStartTaskContWarn.Checked = Config.ConfigProxy.Confirmations.StartTaskContWarningEnabled;
            chkStartTaskContMC.Checked = Config.ConfigProxy.Confirmations.StartTaskContMessageCenter;
            // Zero minutes load as an empty box, while any positive value shows as its number,
            // e.g. 15 shows as 15. SaveSettings stores text that fails its IsRegular check as 0.
            tbStartTaskContMins.Text = Config.ConfigProxy.Confirmations.StartTaskContWarningMinutes > 0
                                           ? Config.ConfigProxy.Confirmations.StartTaskContWarningMinutes.ToString()
                                           : string.Empty;
            chkRestartWorkitemWarn.Checked = Config.ConfigProxy.Confirmations.RestartWorkItemWarningEnabled;
            chkRestartWorkitemMC.Checked = Config.ConfigProxy.Confirmations.RestartWorkItemMessageCenter;
            // The work-item restart warning uses the same rule of showing zero as empty.
            tbRestartWorkitemMins.Text = Config.ConfigProxy.Confirmations.RestartWorkItemWarningMinutes > 0
                                           ? Config.ConfigProxy.Confirmations.RestartWorkItemWarningMinutes.ToString()
                                           : string.Empty;

            // Policies
            cmdActionDbCloseRunTask.SelectedIndex = (int)Config.ConfigProxy.Policies.RunningTaskCloseDb; 
            // The run-task policies map indexes one-to-one onto PolicyRunningTask. The shutdown
            // combo has three items where the other two have four.
            cmdActionAppExitRunTask.SelectedIndex = (int)Config.ConfigProxy.Policies.RunningTaskExitApp;
            cmdActionSysDownRunTask.SelectedIndex = (int)Config.ConfigProxy.Policies.RunningTaskShutDown;
            // The fifteen quantum items give valid indexes 0 to 14. A stored value outside that
            // range is overwritten with the enum default before it is used as an index. This
            // repair is written into Config.ConfigProxy itself, not only into the control, even if
            // the dialog is later cancelled.
            if ((int) Config.ConfigProxy.Policies.TimeQuantum < 0 || (int) Config.ConfigProxy.Policies.TimeQuantum > 14)
            {
                // At least a valid value to hold
                Config.ConfigProxy.Policies.TimeQuantum = default(Config.Specific.PolicyTimeQuantum);
            }
            // Setting the index can raise cmbTimeQuantum_SelectedIndexChanged before the formula
            // radios below are set. The AdjustQuantumDescriptor call at the end recomputes the
            // text with both values loaded.
            cmbTimeQuantum.SelectedIndex = (int)Config.ConfigProxy.Policies.TimeQuantum;
            // Ceil, Round and Floor map to the Started, Round and Whole radios. Any other stored
            // value shows Round and is also written back to the config as Round.
            switch (Config.ConfigProxy.Policies.QuantumFormula)
            {
                case Config.Specific.PolicyQuantumFormula.Ceil:
                    radioCalcStarted.Checked = true;
                    break;
                case Config.Specific.PolicyQuantumFormula.Round:
                    radioCalcRound.Checked = true;
                    break;
                case Config.Specific.PolicyQuantumFormula.Floor:
                    radioCalcWhole.Checked = true;
                    break;
                default:
                    radioCalcRound.Checked = true;
                    Config.ConfigProxy.Policies.QuantumFormula = Config.Specific.PolicyQuantumFormula.Round;
                    break;
            }
            tbShortest.Text = Config.ConfigProxy.Policies.ShortJobThreshold.ToString();
            // The three ShortJob states fold into two check boxes. RegisterAll leaves
            // chkShortestTask clear, SilentAbandon checks only that box, and AskBeforeAbandon
            // checks both.
            chkShortestTask.Checked = Config.ConfigProxy.Policies.ShortJob != Config.Specific.PolicyShortJob.RegisterAll;
            chkDbShortestAskBeforeDelete.Checked = Config.ConfigProxy.Policies.ShortJob == Config.Specific.PolicyShortJob.AskBeforeAbandon;

            // Taskbar integration
            Config.Specific.PolicyTaskbarPresence taskbarPresenceConfigured = Config.ConfigProxy.Policies.TaskbarPresenceConfigured;
            // There is no default branch, so an unlisted stored value leaves all three radios
            // clear; GetTaskbarPresencePolicyFromButtons then reports Taskbar.
            switch (taskbarPresenceConfigured)
            {
                case Config.Specific.PolicyTaskbarPresence.Taskbar:
                    tbPresenceRegular.Checked = true;
                    break;
                case Config.Specific.PolicyTaskbarPresence.TaskBarAndSysTray:
                    tbPresenceWithNArea.Checked = true;
                    break;
                case Config.Specific.PolicyTaskbarPresence.SysTrayOnly:
                    tbPresenceOnlyNArea.Checked = true;
                    break;
            }
            chkRemindEveryMins.Checked = Config.ConfigProxy.General.Reminder.EveryMinCheck;
            chkRemindTaskTooLong.Checked = Config.ConfigProxy.General.Reminder.TooLongCheck;
            chkRemindLate.Checked = Config.ConfigProxy.General.Reminder.TooLateCheck;
            txtRemindEveryMins.Text = Config.ConfigProxy.General.Reminder.EveryMinMins.ToString();
            txtRemindWorkingLong.Text = Config.ConfigProxy.General.Reminder.TooLongMins.ToString();
            // The picker needs a full DateTime, so the stored time of day is added to today's
            // date; e.g. 18:30 becomes today at 18:30. Only TimeOfDay is read back on save, so the
            // date part never reaches the config.
            pckRemindLate.Value = DateTime.Now.Date + Config.ConfigProxy.General.Reminder.TooLateTime;
            // Called directly because a reminder check box may already hold the loaded value, in
            // which case its change handler does not run.
            AdjustReminderEveryMins();
            AdjustReminderTooLong();
            AdjustReminderTooLate();
            chkMaintainStartContinuously.Checked = Config.ConfigProxy.General.NotificationArea.MaintainStartContinuously;
            chkMaintainQuickTasks.Checked = Config.ConfigProxy.General.NotificationArea.MaintainQuickTasks;
            chkAdvancedThumbnailPreview.Checked = Config.ConfigProxy.General.NotificationArea.AdvancedThumbnailPreview;
            // The preview option is still loaded and saved, but the user can change it only where
            // Taskbar7 support is reported.
            chkAdvancedThumbnailPreview.Enabled = Taskbar.Taskbar7.IsSupported;
            // Direct index cast; the double-click combo lists two items.
            comboPolicyIconDoubleClick.SelectedIndex = (int)Config.ConfigProxy.General.NotificationArea.DoubleClickAction;

            // Updates 
            chkAutomaticUpdates.Checked = Config.ConfigProxy.Updates.AutomationEnabled;
            chkUpdateInstall.Checked = Config.ConfigProxy.Updates.AutomaticInstall;
            chkUpdateAtLaunch.Checked = Config.ConfigProxy.Updates.CheckAtLaunch;
            chkUpdateEvery.Checked = Config.ConfigProxy.Updates.CheckEveryEnabled;
            // Only debug builds list a fifth item, so index 4 can appear there alone.
            cmbUpdateEvery.SelectedIndex = (int)Config.ConfigProxy.Updates.CheckEveryFrequency;

            // Task and standard projects
            switch (Config.ConfigProxy.Policies.TaskRateFollowProject)
            {
                // NotModified and Always select their own radios. Never and any other stored value
                // fall to the default and select the Never radio, so one radio of the group is
                // always checked.
                case Config.Specific.PolicyTaskToFollowProject.NotModified:
                    radioRateFollowUntouched.Checked = true;
                    break;
                case Config.Specific.PolicyTaskToFollowProject.Always:
                    radioRateFollowAlways.Checked = true;
                    break;
                // Never
                default:
                    radioRateFollowNever.Checked = true;
                    break;
            }
            switch (Config.ConfigProxy.Policies.TaskInvoicedFollowProject)
            {
                // The invoiced flag uses the same mapping as the rate flag above.
                case Config.Specific.PolicyTaskToFollowProject.NotModified:
                    radioInvoicedFollowUntouched.Checked = true;
                    break;
                case Config.Specific.PolicyTaskToFollowProject.Always:
                    radioInvoicedFollowAlways.Checked = true;
                    break;
                // Never
                default:
                    radioInvoicedFollowNever.Checked = true;
                    break;
            }
            // Each pair of check boxes comes from one enum. FromReferenceTask checks the task box,
            // FromRespectiveProject checks the project box, and DoNotCopy checks neither, so at
            // most one box of a pair is set here.
            sspRateFromTask.Checked = Config.ConfigProxy.Policies.StartSameProjectInitRate == Config.Specific.PolicyCopyPropertiesFrom.FromReferenceTask;
            sspRateFromProject.Checked = Config.ConfigProxy.Policies.StartSameProjectInitRate == Config.Specific.PolicyCopyPropertiesFrom.FromRespectiveProject;
            sspInvoicedFromTask.Checked = Config.ConfigProxy.Policies.StartSameProjectInitInvoiced == Config.Specific.PolicyCopyPropertiesFrom.FromReferenceTask;
            sspInvoicedFromProject.Checked = Config.ConfigProxy.Policies.StartSameProjectInitInvoiced == Config.Specific.PolicyCopyPropertiesFrom.FromRespectiveProject;
            // Description and evidence offer only the task source, so any value other than
            // FromReferenceTask shows as unchecked.
            sspDescriptionFromTask.Checked = Config.ConfigProxy.Policies.StartSameProjectInitDescription == Config.Specific.PolicyCopyPropertiesFrom.FromReferenceTask;
            sspEvidenceFromTask.Checked = Config.ConfigProxy.Policies.StartSameProjectInitEvidence == Config.Specific.PolicyCopyPropertiesFrom.FromReferenceTask;

            // Specials adjusts
            AdjustPolicyPresenceRestartIcon();
            // These calls re-derive enabled and visible states from the now-final values, covering
            // handlers that fired early or not at all.
            AdjustShortestActivity();
            AdjustDbOpen();
            AdjustStartTaskContWarner();
            AdjustRestartWorkItemWarner();
            AdjustQuantumDescriptor();
            AdjustAutomaticUpdates();
            AdjustUpdatesCheckEvery();
            // Enables the column move buttons for the current selection. Right after loading
            // nothing may be selected, which disables both buttons.
            updateWiButtonStatus(); 
        }

        /// <summary>
        /// The interval box is usable only while its reminder is on; its text is kept and still
        /// parsed on save.
        /// </summary>
        private void AdjustReminderEveryMins()
        {
            txtRemindEveryMins.Enabled = chkRemindEveryMins.Checked;
        }

        /// <summary>
        /// Same rule for the too-long reminder minutes.
        /// </summary>
        private void AdjustReminderTooLong()
        {
            txtRemindWorkingLong.Enabled = chkRemindTaskTooLong.Checked;
        }

        /// <summary>
        /// Same rule for the late-time picker.
        /// </summary>
        private void AdjustReminderTooLate()
        {
            pckRemindLate.Enabled = chkRemindLate.Checked;
        }

        /// <summary>
        /// The minutes combo and its label both follow the warning check box.
        /// </summary>
        private void AdjustDbOpen()
        {
            cmbDbOpenWarnMinutes.Enabled = chkDbOpenWarnRunning.Checked;
            lblDbOpenWarnMinutes.Enabled = chkDbOpenWarnRunning.Checked;
        }

        /// <summary>
        /// Writes each control value back to Config.ConfigProxy between Lock and Unlock. The
        /// int.Parse and ushort.Parse calls throw on empty or non-numeric text, and ushort.Parse
        /// also throws outside 0 to 65535. If a parse throws, earlier assignments stay applied and
        /// later ones are skipped, while the finally block still releases the lock.
        /// </summary>
        internal void SaveSettings()
        {
            try
            {
                // Lock must be matched by Unlock; the try/finally keeps that pairing even when a
                // parse throws part-way through.
                Config.ConfigProxy.Methods.Lock();

                Config.ConfigProxy.General.Restore.MainWindow = chkRestoreMainWindow.Checked;
                Config.ConfigProxy.General.Restore.Database = chkRestoreDatabase.Checked;

                // Read back through the same adapter that filled and selected these combos, even
                // though both language combos are disabled.
                Config.ConfigProxy.General.Regional.AppLanguageCode = InstallerCenter.Adapter.GetSelectedGuiLanguage(cmbUiLanguage);
                Config.ConfigProxy.General.Regional.HelpLanguageCode = InstallerCenter.Adapter.GetSelectedHelpLanguage(cmbHelpLanguage);
                Config.ConfigProxy.General.Regional.DateTimeFormatter = InstallerCenter.Adapter.GetSelectedCultureCode(comboDateTimeFormatter);
                Config.ConfigProxy.General.Regional.CurrencyFormatter = InstallerCenter.Adapter.GetSelectedCultureCode(comboCurrencyFormatter);

                // Database open window
                Config.ConfigProxy.Database.OpenDatabaseShared = chkOpenShared.Checked;
                Config.ConfigProxy.Database.DbOpenWarnIfRunning = chkDbOpenWarnRunning.Checked;
                // Parses the free text of the editable combo; VerifyDialog hands this combo to
                // SettingRunningTask before OK closes the dialog.
                Config.ConfigProxy.Database.DbOpenWarnMinutes = int.Parse(cmbDbOpenWarnMinutes.Text);
                Config.ConfigProxy.Database.DbOpenRestoreWindows = chkDbOpenRestoreWindows.Checked;
                Config.ConfigProxy.Database.RememberLastDatabaseAlways = chkRememberLastDatabaseAlways.Checked;
                Config.ConfigProxy.Database.ReviewActivityWhenFromJobPad = chkReviewAfterJobPad.Checked;
                Config.ConfigProxy.Database.ReviewActivityWhenFromSysTray = chkReviewAfterSysTray.Checked;
                Config.ConfigProxy.Database.ReviewActivityWhenFromTaskTree = chkReviewAfterTaskTree.Checked;
                Config.ConfigProxy.Database.ReviewActivityWhenFromWorkItems = checkReviewAfterWortkItems.Checked;
                // Only the logical-name radio is read, because the file-name radio is its
                // complement.
                Config.ConfigProxy.Database.PresentationAsLogicalName = radioPresentationSid.Checked;

                // Open Window
                Config.ConfigProxy.Window.Gui.WorkItemsDropDownCalendar = chkDropDownCal.Checked;
                Config.ConfigProxy.Window.Gui.WorkItemsTotalSts = chkWiTotalSts.Checked;
                Config.ConfigProxy.Window.Gui.WorkItemsTotalPanel = chkWiTotalPanel.Checked;
                Config.ConfigProxy.Window.Gui.TasksDropDownCalendar = chkDropDownCalStats.Checked;
                Config.ConfigProxy.Window.Gui.MainMinimizeOnClose = chkMinimizeOnClose.Checked;
                Config.ConfigProxy.Window.Gui.AlwaysStartMinimized = chkAlwaysStartMinimized.Checked;
                Config.ConfigProxy.Window.Gui.TaskCreateTimeOnStatus = chkCreationTimeSummary.Checked;
                // getWiColumns turns the list box order and check states into the column list.
                Config.ConfigProxy.Window.WorkItemsClmVisCls.SetColumns(getWiColumns());

                // Recently used datatabases
                if (chkMaxRecentlyUsedDatabases.Checked)
                {
                    // When checked, the count is stored as a positive number, e.g. text 8 becomes
                    // 8.
                    Config.ConfigProxy.Database.DbMaxRecentDatabases = int.Parse(tbMaxRecentDatabases.Text);
                }
                else
                {
                    // When unchecked, the count is kept but negated, e.g. text 8 becomes -8 and
                    // text 0 stays 0; LoadSettings reads either as the limit switched off.
                    Config.ConfigProxy.Database.DbMaxRecentDatabases = -int.Parse(tbMaxRecentDatabases.Text);
                }

                // Data display formats
                Config.ConfigProxy.General.Fmt.FmtDurationTasks = df1Tasks.GetControls();
                Config.ConfigProxy.General.Fmt.FmtDurationWorkItems = df2WorkItems.GetControls();
                Config.ConfigProxy.General.Fmt.FmtDurationWorkItemsSts = df3WorkItemsSts.GetControls();
                Config.ConfigProxy.General.Fmt.FmtDurationTaskController = df4TaskController.GetControls();
                Config.ConfigProxy.General.Fmt.FmtDurationTaskbar = df5Taskbar.GetControls();
                Config.ConfigProxy.General.Fmt.FmtDurationExport = df6Export.GetControls();
                Config.ConfigProxy.General.Fmt.FmtDurationNotification = df7NotificationArea.GetControls();
                Config.ConfigProxy.General.Fmt.FmtDurationWorkItemsPanel = df8WorkItemsTotalPanel.GetControls();

                Config.ConfigProxy.General.Fmt.FmtShowLabourValueTaskController = chkLabourValueTaskController.Checked;
                Config.ConfigProxy.General.Fmt.FmtShowLabourValueTaskbar = chkLabourValueTaskbar.Checked;
                Config.ConfigProxy.General.Fmt.FmtShowLabourValueNotification = chkLabourValueNotification.Checked;

                // Remind me system
                Config.ConfigProxy.General.Reminder.EveryMinCheck = chkRemindEveryMins.Checked;
                Config.ConfigProxy.General.Reminder.TooLateCheck = chkRemindLate.Checked;
                Config.ConfigProxy.General.Reminder.TooLongCheck = chkRemindTaskTooLong.Checked;
                // Both reminder minute boxes are parsed even when their check boxes are off, so
                // their text must stay numeric while disabled.
                Config.ConfigProxy.General.Reminder.EveryMinMins = int.Parse(txtRemindEveryMins.Text);
                Config.ConfigProxy.General.Reminder.TooLongMins = int.Parse(txtRemindWorkingLong.Text);
                // Drops the date that LoadSettings added; only the time of day is stored.
                Config.ConfigProxy.General.Reminder.TooLateTime = pckRemindLate.Value.TimeOfDay;

                // Systray
                Config.ConfigProxy.General.NotificationArea.MaintainStartContinuously = chkMaintainStartContinuously.Checked;
                Config.ConfigProxy.General.NotificationArea.MaintainQuickTasks = chkMaintainQuickTasks.Checked;
                Config.ConfigProxy.General.NotificationArea.AdvancedThumbnailPreview = chkAdvancedThumbnailPreview.Checked;
                // The radios are tested in the order SysTrayOnly, then TaskBarAndSysTray, with
                // Taskbar as the fallback.
                Config.ConfigProxy.Policies.TaskbarPresenceConfigured = GetTaskbarPresencePolicyFromButtons();
                // Index cast back to PolicyIconDoubleClick, the inverse of the load.
                Config.ConfigProxy.General.NotificationArea.DoubleClickAction = (Config.Specific.PolicyIconDoubleClick)comboPolicyIconDoubleClick.SelectedIndex;

                // Policies
                Config.ConfigProxy.Policies.TimeQuantum = GetTimeQuantum();
                // The quantum index and formula come from the same helpers that feed the
                // descriptor text, so the description the user saw matches what is stored.
                Config.ConfigProxy.Policies.QuantumFormula = GetQuantumFormula();
                // ushort.Parse accepts 0 to 65535, and it runs even when chkShortestTask is off.
                Config.ConfigProxy.Policies.ShortJobThreshold = ushort.Parse(tbShortest.Text);

                // Inverse of the load mapping: the ask box counts only while the shortest-task box
                // is checked, choosing AskBeforeAbandon over SilentAbandon.
                if (chkShortestTask.Checked)
                {
                    Config.ConfigProxy.Policies.ShortJob = chkDbShortestAskBeforeDelete.Checked
                                              ? Config.Specific.PolicyShortJob.AskBeforeAbandon
                                              : Config.Specific.PolicyShortJob.SilentAbandon;
                }
                else
                {
                    Config.ConfigProxy.Policies.ShortJob = Config.Specific.PolicyShortJob.RegisterAll; // unchecked
                }

                // Indexes are cast back unchanged, the inverse of the casts in LoadSettings.
                Config.ConfigProxy.Policies.RunningTaskCloseDb = (Config.Specific.PolicyRunningTask)cmdActionDbCloseRunTask.SelectedIndex;
                Config.ConfigProxy.Policies.RunningTaskExitApp = (Config.Specific.PolicyRunningTask)cmdActionAppExitRunTask.SelectedIndex;
                Config.ConfigProxy.Policies.RunningTaskShutDown = (Config.Specific.PolicyRunningTask)cmdActionSysDownRunTask.SelectedIndex;

                // Confirmations
                Config.ConfigProxy.Confirmations.DeleteTask = (Config.Specific.PolicyDeleteTask)cmbAskDelTask.SelectedIndex;
                Config.ConfigProxy.Confirmations.DeleteWorkItem = (Config.Specific.PolicyDeleteWorkItem)cmbAskDelActivity.SelectedIndex;
                Config.ConfigProxy.Confirmations.CancelJob = (Config.Specific.PolicyCancelJob)cmbAskJobCancel.SelectedIndex;
                Config.ConfigProxy.Confirmations.StartTaskContWarningEnabled = chkStartTaskContWarn.Checked;
                Config.ConfigProxy.Confirmations.StartTaskContMessageCenter = chkStartTaskContMC.Checked;
                // Text that fails the IsRegular check stores 0, and LoadSettings in turn shows 0
                // as an empty box.
                Config.ConfigProxy.Confirmations.StartTaskContWarningMinutes = tbStartTaskContMins.Text.IsRegular()
                                                   ? ushort.Parse(tbStartTaskContMins.Text)
                                                   : (ushort)0;
                Config.ConfigProxy.Confirmations.RestartWorkItemWarningEnabled = chkRestartWorkitemWarn.Checked;
                Config.ConfigProxy.Confirmations.RestartWorkItemMessageCenter = chkRestartWorkitemMC.Checked;
                // The restart warning minutes use the same rule.
                Config.ConfigProxy.Confirmations.RestartWorkItemWarningMinutes = tbRestartWorkitemMins.Text.IsRegular()
                                                    ? ushort.Parse(tbRestartWorkitemMins.Text)
                                                    : (ushort)0;

                // Updates
                Config.ConfigProxy.Updates.AutomationEnabled = chkAutomaticUpdates.Checked;
                Config.ConfigProxy.Updates.AutomaticInstall = chkUpdateInstall.Checked;
                Config.ConfigProxy.Updates.CheckAtLaunch = chkUpdateAtLaunch.Checked;
                Config.ConfigProxy.Updates.CheckEveryEnabled = chkUpdateEvery.Checked;
                // Debug builds can store index 4 here from the extra item.
                Config.ConfigProxy.Updates.CheckEveryFrequency = (Config.Specific.PolicyUpdateFrequency)cmbUpdateEvery.SelectedIndex;

                // Task and standard projects
                if (radioRateFollowAlways.Checked)
                {
                    // The radio groups are read in the order Always, then NotModified, with Never
                    // as the fallback, so Never is written whenever neither of the first two is
                    // checked.
                    Config.ConfigProxy.Policies.TaskRateFollowProject = Config.Specific.PolicyTaskToFollowProject.Always;
                }
                else if (radioRateFollowUntouched.Checked)
                {
                    Config.ConfigProxy.Policies.TaskRateFollowProject = Config.Specific.PolicyTaskToFollowProject.NotModified;
                }
                else
                {
                    Config.ConfigProxy.Policies.TaskRateFollowProject = Config.Specific.PolicyTaskToFollowProject.Never;
                }

                // The invoiced policy uses the same order.
                if (radioInvoicedFollowAlways.Checked)
                {
                    Config.ConfigProxy.Policies.TaskInvoicedFollowProject = Config.Specific.PolicyTaskToFollowProject.Always;
                }
                else if (radioInvoicedFollowUntouched.Checked)
                {
                    Config.ConfigProxy.Policies.TaskInvoicedFollowProject = Config.Specific.PolicyTaskToFollowProject.NotModified;
                }
                else
                {
                    Config.ConfigProxy.Policies.TaskInvoicedFollowProject = Config.Specific.PolicyTaskToFollowProject.Never;
                }

                // The project source is tested first. The handlers keep each pair exclusive, so
                // this order would decide only if both boxes were checked.
                if (sspInvoicedFromProject.Checked)
                {
                    Config.ConfigProxy.Policies.StartSameProjectInitInvoiced = Config.Specific.PolicyCopyPropertiesFrom.FromRespectiveProject;
                }
                else if (sspInvoicedFromTask.Checked)
                {
                    Config.ConfigProxy.Policies.StartSameProjectInitInvoiced = Config.Specific.PolicyCopyPropertiesFrom.FromReferenceTask;
                }
                else
                {
                    Config.ConfigProxy.Policies.StartSameProjectInitInvoiced = Config.Specific.PolicyCopyPropertiesFrom.DoNotCopy;
                }

                // The rate pair uses the same rule.
                if (sspRateFromProject.Checked)
                {
                    Config.ConfigProxy.Policies.StartSameProjectInitRate = Config.Specific.PolicyCopyPropertiesFrom.FromRespectiveProject;
                }
                else if (sspRateFromTask.Checked)
                {
                    Config.ConfigProxy.Policies.StartSameProjectInitRate = Config.Specific.PolicyCopyPropertiesFrom.FromReferenceTask;
                }
                else
                {
                    Config.ConfigProxy.Policies.StartSameProjectInitRate = Config.Specific.PolicyCopyPropertiesFrom.DoNotCopy;
                }

                // Description and evidence have only a task source, so they map to
                // FromReferenceTask or DoNotCopy.
                Config.ConfigProxy.Policies.StartSameProjectInitDescription = sspDescriptionFromTask.Checked
                                                                                   ? Config.Specific.PolicyCopyPropertiesFrom.FromReferenceTask
                                                                                   : Config.Specific.PolicyCopyPropertiesFrom.DoNotCopy;

                Config.ConfigProxy.Policies.StartSameProjectInitEvidence = sspEvidenceFromTask.Checked
                                                                               ? Config.Specific.PolicyCopyPropertiesFrom.FromReferenceTask
                                                                               : Config.Specific.PolicyCopyPropertiesFrom.DoNotCopy;

                // Gui settings
                Config.ConfigProxy.Window.Gui.TaskControlAdjacentMinutes = ushort.Parse(edtGapAdjacentTasks.Text);
            }
            finally
            {
                // Runs even after an exception, so the config lock taken above is released.
                Config.ConfigProxy.Methods.Unlock();
            }
        }

        /// <summary>
        /// Reads the presence radios in a fixed order and falls back to Taskbar when neither of the
        /// first two is checked, including when none is checked at all.
        /// </summary>
        private Config.Specific.PolicyTaskbarPresence GetTaskbarPresencePolicyFromButtons()
        {
            if (tbPresenceOnlyNArea.Checked)
            {
                return Config.Specific.PolicyTaskbarPresence.SysTrayOnly;
            }
            if (tbPresenceWithNArea.Checked)
            {
                return Config.Specific.PolicyTaskbarPresence.TaskBarAndSysTray;
            }
            return Config.Specific.PolicyTaskbarPresence.Taskbar;
        }

        /// <summary>
        /// The combo index is the enum value; with no selection, the index -1 is cast as it is.
        /// </summary>
        private Config.Specific.PolicyTimeQuantum GetTimeQuantum()
        {
            return (Config.Specific.PolicyTimeQuantum)(cmbTimeQuantum.SelectedIndex);
        }

        /// <summary>
        /// Started means Ceil and Whole means Floor. Round is returned otherwise, matching the
        /// fallback LoadSettings uses for unknown formulas.
        /// </summary>
        private Config.Specific.PolicyQuantumFormula GetQuantumFormula()
        {
            if (radioCalcStarted.Checked)
            {
                return Config.Specific.PolicyQuantumFormula.Ceil;
            }
            if (radioCalcWhole.Checked)
            {
                return Config.Specific.PolicyQuantumFormula.Floor;
            }
            return Config.Specific.PolicyQuantumFormula.Round;
        }

        /// <summary>
        /// Designer-generated construction of each control. Layout is suspended and DevExpress
        /// Properties objects are held in BeginInit while controls are created, placed into their
        /// tabs and group boxes, and given localized text and combo items from the form's
        /// resources; EndInit and ResumeLayout then finish the setup. The combo item lists set here
        /// fix the index ranges that the load and save code cast to enums. Combos with
        /// DisableTextEditor accept only listed items, while cmbDbOpenWarnMinutes accepts typed
        /// text. The change handlers used by the rest of the form are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkRestoreDatabase = new DevExpress.XtraEditors.CheckEdit();
            this.chkRestoreMainWindow = new DevExpress.XtraEditors.CheckEdit();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.comboCurrencyFormatter = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label3 = new DevExpress.XtraEditors.LabelControl();
            this.cmbUiLanguage = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboDateTimeFormatter = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblDateTimeFormatter = new DevExpress.XtraEditors.LabelControl();
            this.lblHelpLanguage = new DevExpress.XtraEditors.LabelControl();
            this.cmbHelpLanguage = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblLangChangeAtStartUp = new DevExpress.XtraEditors.LabelControl();
            this.lblAppLanguage = new DevExpress.XtraEditors.LabelControl();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.chkRememberLastDatabaseAlways = new DevExpress.XtraEditors.CheckEdit();
            this.lblMaxRecentDatabases = new DevExpress.XtraEditors.LabelControl();
            this.tbMaxRecentDatabases = new DevExpress.XtraEditors.TextEdit();
            this.chkMaxRecentlyUsedDatabases = new DevExpress.XtraEditors.CheckEdit();
            this.tabWindows = new System.Windows.Forms.TabPage();
            this.gbMainWindow = new System.Windows.Forms.GroupBox();
            this.chkAlwaysStartMinimized = new DevExpress.XtraEditors.CheckEdit();
            this.chkMinimizeOnClose = new DevExpress.XtraEditors.CheckEdit();
            this.gbStatistics = new System.Windows.Forms.GroupBox();
            this.chkCreationTimeSummary = new DevExpress.XtraEditors.CheckEdit();
            this.chkDropDownCalStats = new DevExpress.XtraEditors.CheckEdit();
            this.gbActivitiesRec = new System.Windows.Forms.GroupBox();
            this.lblAdjacentTask = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.chkWiTotalPanel = new DevExpress.XtraEditors.CheckEdit();
            this.chkWiTotalSts = new DevExpress.XtraEditors.CheckEdit();
            this.btnWiColumnDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnWiColumnUp = new DevExpress.XtraEditors.SimpleButton();
            this.lvWiColumns = new System.Windows.Forms.CheckedListBox();
            this.label4 = new DevExpress.XtraEditors.LabelControl();
            this.chkDropDownCal = new DevExpress.XtraEditors.CheckEdit();
            this.tabDatabase = new System.Windows.Forms.TabPage();
            this.gbStatusBar = new System.Windows.Forms.GroupBox();
            this.radioPresentationFileName = new System.Windows.Forms.RadioButton();
            this.radioPresentationSid = new System.Windows.Forms.RadioButton();
            this.label5 = new DevExpress.XtraEditors.LabelControl();
            this.gbDatabaseClose = new System.Windows.Forms.GroupBox();
            this.lblSysDownTaskRunning = new DevExpress.XtraEditors.LabelControl();
            this.lblAppExitTaskRunning = new DevExpress.XtraEditors.LabelControl();
            this.cmdActionSysDownRunTask = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmdActionAppExitRunTask = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmdActionDbCloseRunTask = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblDbCloseTaskRunning = new DevExpress.XtraEditors.LabelControl();
            this.gbDatabaseOpen = new System.Windows.Forms.GroupBox();
            this.chkOpenShared = new DevExpress.XtraEditors.CheckEdit();
            this.chkDbOpenRestoreWindows = new DevExpress.XtraEditors.CheckEdit();
            this.lblDbOpenWarnMinutes = new DevExpress.XtraEditors.LabelControl();
            this.cmbDbOpenWarnMinutes = new DevExpress.XtraEditors.ComboBoxEdit();
            this.chkDbOpenWarnRunning = new DevExpress.XtraEditors.CheckEdit();
            this.tabFormats = new System.Windows.Forms.TabPage();
            this.gbLabourValue = new System.Windows.Forms.GroupBox();
            this.chkLabourValueNotification = new DevExpress.XtraEditors.CheckEdit();
            this.chkLabourValueTaskbar = new DevExpress.XtraEditors.CheckEdit();
            this.chkLabourValueTaskController = new DevExpress.XtraEditors.CheckEdit();
            this.gbFormatActivities = new System.Windows.Forms.GroupBox();
            this.label13 = new DevExpress.XtraEditors.LabelControl();
            this.df8WorkItemsTotalPanel = new CyroRo.Apps.Pages.DurationFormat();
            this.label12 = new DevExpress.XtraEditors.LabelControl();
            this.df7NotificationArea = new CyroRo.Apps.Pages.DurationFormat();
            this.label9 = new DevExpress.XtraEditors.LabelControl();
            this.label10 = new DevExpress.XtraEditors.LabelControl();
            this.label11 = new DevExpress.XtraEditors.LabelControl();
            this.label8 = new DevExpress.XtraEditors.LabelControl();
            this.label7 = new DevExpress.XtraEditors.LabelControl();
            this.label6 = new DevExpress.XtraEditors.LabelControl();
            this.df6Export = new CyroRo.Apps.Pages.DurationFormat();
            this.df5Taskbar = new CyroRo.Apps.Pages.DurationFormat();
            this.df4TaskController = new CyroRo.Apps.Pages.DurationFormat();
            this.df3WorkItemsSts = new CyroRo.Apps.Pages.DurationFormat();
            this.df2WorkItems = new CyroRo.Apps.Pages.DurationFormat();
            this.df1Tasks = new CyroRo.Apps.Pages.DurationFormat();
            this.tabTaskProjects = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.sspInvoicedFromProject = new DevExpress.XtraEditors.CheckEdit();
            this.sspRateFromProject = new DevExpress.XtraEditors.CheckEdit();
            this.sspEvidenceFromTask = new DevExpress.XtraEditors.CheckEdit();
            this.sspDescriptionFromTask = new DevExpress.XtraEditors.CheckEdit();
            this.sspInvoicedFromTask = new DevExpress.XtraEditors.CheckEdit();
            this.sspRateFromTask = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.gbShortestActivity = new System.Windows.Forms.GroupBox();
            this.chkDbShortestAskBeforeDelete = new DevExpress.XtraEditors.CheckEdit();
            this.lblShortestSec = new DevExpress.XtraEditors.LabelControl();
            this.tbShortest = new DevExpress.XtraEditors.TextEdit();
            this.chkShortestTask = new DevExpress.XtraEditors.CheckEdit();
            this.gbReviewActivity = new System.Windows.Forms.GroupBox();
            this.checkReviewAfterWortkItems = new DevExpress.XtraEditors.CheckEdit();
            this.chkReviewAfterTaskTree = new DevExpress.XtraEditors.CheckEdit();
            this.chkReviewAfterSysTray = new DevExpress.XtraEditors.CheckEdit();
            this.chkReviewAfterJobPad = new DevExpress.XtraEditors.CheckEdit();
            this.lblReviewActDesc = new DevExpress.XtraEditors.LabelControl();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.radioInvoicedFollowAlways = new System.Windows.Forms.RadioButton();
            this.radioInvoicedFollowUntouched = new System.Windows.Forms.RadioButton();
            this.radioInvoicedFollowNever = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.radioRateFollowAlways = new System.Windows.Forms.RadioButton();
            this.radioRateFollowUntouched = new System.Windows.Forms.RadioButton();
            this.radioRateFollowNever = new System.Windows.Forms.RadioButton();
            this.tabConfirm = new System.Windows.Forms.TabPage();
            this.gbConfirmStartCont = new System.Windows.Forms.GroupBox();
            this.chkRestartWorkitemMC = new DevExpress.XtraEditors.CheckEdit();
            this.chkStartTaskContMC = new DevExpress.XtraEditors.CheckEdit();
            this.lblRestartWorkitemMins = new DevExpress.XtraEditors.LabelControl();
            this.tbRestartWorkitemMins = new DevExpress.XtraEditors.TextEdit();
            this.chkRestartWorkitemWarn = new DevExpress.XtraEditors.CheckEdit();
            this.lblStartTaskContMins = new DevExpress.XtraEditors.LabelControl();
            this.tbStartTaskContMins = new DevExpress.XtraEditors.TextEdit();
            this.chkStartTaskContWarn = new DevExpress.XtraEditors.CheckEdit();
            this.gbConfirmations = new System.Windows.Forms.GroupBox();
            this.cmbAskJobCancel = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmbAskDelActivity = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmbAskDelTask = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblAskJobCancel = new DevExpress.XtraEditors.LabelControl();
            this.lblAskDelActivity = new DevExpress.XtraEditors.LabelControl();
            this.lblAskDelTask = new DevExpress.XtraEditors.LabelControl();
            this.tabQuantum = new System.Windows.Forms.TabPage();
            this.gbQuantum = new System.Windows.Forms.GroupBox();
            this.tbQuantumDescriptor = new DevExpress.XtraEditors.TextEdit();
            this.lblDescriptor = new DevExpress.XtraEditors.LabelControl();
            this.radioCalcWhole = new System.Windows.Forms.RadioButton();
            this.radioCalcRound = new System.Windows.Forms.RadioButton();
            this.radioCalcStarted = new System.Windows.Forms.RadioButton();
            this.lblQuantumFormula = new DevExpress.XtraEditors.LabelControl();
            this.cmbTimeQuantum = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblQuantum = new DevExpress.XtraEditors.LabelControl();
            this.tabSysTray = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.comboPolicyIconDoubleClick = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.chkMaintainQuickTasks = new DevExpress.XtraEditors.CheckEdit();
            this.chkAdvancedThumbnailPreview = new DevExpress.XtraEditors.CheckEdit();
            this.chkMaintainStartContinuously = new DevExpress.XtraEditors.CheckEdit();
            this.gbSysTray = new System.Windows.Forms.GroupBox();
            this.taskbarPolicyRestartIndicator = new MustRestartIndicator();
            this.tbPresenceOnlyNArea = new System.Windows.Forms.RadioButton();
            this.tbPresenceWithNArea = new System.Windows.Forms.RadioButton();
            this.tbPresenceRegular = new System.Windows.Forms.RadioButton();
            this.gbBalloonReminders = new System.Windows.Forms.GroupBox();
            this.pckRemindLate = new System.Windows.Forms.DateTimePicker();
            this.lblRemindWorkingLong = new DevExpress.XtraEditors.LabelControl();
            this.txtRemindWorkingLong = new DevExpress.XtraEditors.TextEdit();
            this.lblRemindEveryMins = new DevExpress.XtraEditors.LabelControl();
            this.txtRemindEveryMins = new DevExpress.XtraEditors.TextEdit();
            this.chkRemindLate = new DevExpress.XtraEditors.CheckEdit();
            this.chkRemindTaskTooLong = new DevExpress.XtraEditors.CheckEdit();
            this.chkRemindEveryMins = new DevExpress.XtraEditors.CheckEdit();
            this.tabUpdate = new System.Windows.Forms.TabPage();
            this.updatesNotClickOnce = new CyroRo.Apps.BackStage.UpdatesNonePart();
            this.chkAutomaticUpdates = new DevExpress.XtraEditors.CheckEdit();
            this.gbAutomaticUpdates = new System.Windows.Forms.GroupBox();
            this.chkUpdateInstall = new DevExpress.XtraEditors.CheckEdit();
            this.chkUpdateEvery = new DevExpress.XtraEditors.CheckEdit();
            this.chkUpdateAtLaunch = new DevExpress.XtraEditors.CheckEdit();
            this.cmbUpdateEvery = new DevExpress.XtraEditors.ComboBoxEdit();
            this.settingsError = new System.Windows.Forms.ErrorProvider(this.components);
            this.edtGapAdjacentTasks = new DevExpress.XtraEditors.TextEdit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkRestoreDatabase.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRestoreMainWindow.Properties)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboCurrencyFormatter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbUiLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboDateTimeFormatter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbHelpLanguage.Properties)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkRememberLastDatabaseAlways.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMaxRecentDatabases.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMaxRecentlyUsedDatabases.Properties)).BeginInit();
            this.tabWindows.SuspendLayout();
            this.gbMainWindow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAlwaysStartMinimized.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMinimizeOnClose.Properties)).BeginInit();
            this.gbStatistics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCreationTimeSummary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDropDownCalStats.Properties)).BeginInit();
            this.gbActivitiesRec.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkWiTotalPanel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWiTotalSts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDropDownCal.Properties)).BeginInit();
            this.tabDatabase.SuspendLayout();
            this.gbStatusBar.SuspendLayout();
            this.gbDatabaseClose.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmdActionSysDownRunTask.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdActionAppExitRunTask.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdActionDbCloseRunTask.Properties)).BeginInit();
            this.gbDatabaseOpen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkOpenShared.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDbOpenRestoreWindows.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDbOpenWarnMinutes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDbOpenWarnRunning.Properties)).BeginInit();
            this.tabFormats.SuspendLayout();
            this.gbLabourValue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkLabourValueNotification.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLabourValueTaskbar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLabourValueTaskController.Properties)).BeginInit();
            this.gbFormatActivities.SuspendLayout();
            this.tabTaskProjects.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sspInvoicedFromProject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sspRateFromProject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sspEvidenceFromTask.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sspDescriptionFromTask.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sspInvoicedFromTask.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sspRateFromTask.Properties)).BeginInit();
            this.gbShortestActivity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDbShortestAskBeforeDelete.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbShortest.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShortestTask.Properties)).BeginInit();
            this.gbReviewActivity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkReviewAfterWortkItems.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReviewAfterTaskTree.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReviewAfterSysTray.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReviewAfterJobPad.Properties)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabConfirm.SuspendLayout();
            this.gbConfirmStartCont.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkRestartWorkitemMC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkStartTaskContMC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbRestartWorkitemMins.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRestartWorkitemWarn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbStartTaskContMins.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkStartTaskContWarn.Properties)).BeginInit();
            this.gbConfirmations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAskJobCancel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAskDelActivity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAskDelTask.Properties)).BeginInit();
            this.tabQuantum.SuspendLayout();
            this.gbQuantum.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbQuantumDescriptor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimeQuantum.Properties)).BeginInit();
            this.tabSysTray.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboPolicyIconDoubleClick.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMaintainQuickTasks.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAdvancedThumbnailPreview.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMaintainStartContinuously.Properties)).BeginInit();
            this.gbSysTray.SuspendLayout();
            this.gbBalloonReminders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemindWorkingLong.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemindEveryMins.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemindLate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemindTaskTooLong.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemindEveryMins.Properties)).BeginInit();
            this.tabUpdate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomaticUpdates.Properties)).BeginInit();
            this.gbAutomaticUpdates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkUpdateInstall.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUpdateEvery.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUpdateAtLaunch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbUpdateEvery.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtGapAdjacentTasks.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.chkRestoreDatabase);
            this.groupBox1.Controls.Add(this.chkRestoreMainWindow);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // chkRestoreDatabase
            // 
            resources.ApplyResources(this.chkRestoreDatabase, "chkRestoreDatabase");
            this.chkRestoreDatabase.Name = "chkRestoreDatabase";
            this.chkRestoreDatabase.Properties.Caption = resources.GetString("chkRestoreDatabase.Properties.Caption");
            // 
            // chkRestoreMainWindow
            // 
            resources.ApplyResources(this.chkRestoreMainWindow, "chkRestoreMainWindow");
            this.chkRestoreMainWindow.Name = "chkRestoreMainWindow";
            this.chkRestoreMainWindow.Properties.Caption = resources.GetString("chkRestoreMainWindow.Properties.Caption");
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.comboCurrencyFormatter);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.cmbUiLanguage);
            this.groupBox4.Controls.Add(this.comboDateTimeFormatter);
            this.groupBox4.Controls.Add(this.lblDateTimeFormatter);
            this.groupBox4.Controls.Add(this.lblHelpLanguage);
            this.groupBox4.Controls.Add(this.cmbHelpLanguage);
            this.groupBox4.Controls.Add(this.lblLangChangeAtStartUp);
            this.groupBox4.Controls.Add(this.lblAppLanguage);
            this.groupBox4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // comboCurrencyFormatter
            // 
            resources.ApplyResources(this.comboCurrencyFormatter, "comboCurrencyFormatter");
            this.comboCurrencyFormatter.Name = "comboCurrencyFormatter";
            this.comboCurrencyFormatter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboCurrencyFormatter.Properties.Buttons"))))});
            this.comboCurrencyFormatter.Properties.Sorted = true;
            this.comboCurrencyFormatter.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cmbUiLanguage
            // 
            resources.ApplyResources(this.cmbUiLanguage, "cmbUiLanguage");
            this.cmbUiLanguage.Name = "cmbUiLanguage";
            this.cmbUiLanguage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbUiLanguage.Properties.Buttons"))))});
            this.cmbUiLanguage.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbUiLanguage.SelectedIndexChanged += new System.EventHandler(this.cmbUiLanguage_SelectedIndexChanged);
            // 
            // comboDateTimeFormatter
            // 
            resources.ApplyResources(this.comboDateTimeFormatter, "comboDateTimeFormatter");
            this.comboDateTimeFormatter.Name = "comboDateTimeFormatter";
            this.comboDateTimeFormatter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboDateTimeFormatter.Properties.Buttons"))))});
            this.comboDateTimeFormatter.Properties.Sorted = true;
            this.comboDateTimeFormatter.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblDateTimeFormatter
            // 
            resources.ApplyResources(this.lblDateTimeFormatter, "lblDateTimeFormatter");
            this.lblDateTimeFormatter.Name = "lblDateTimeFormatter";
            // 
            // lblHelpLanguage
            // 
            resources.ApplyResources(this.lblHelpLanguage, "lblHelpLanguage");
            this.lblHelpLanguage.Name = "lblHelpLanguage";
            // 
            // cmbHelpLanguage
            // 
            resources.ApplyResources(this.cmbHelpLanguage, "cmbHelpLanguage");
            this.cmbHelpLanguage.Name = "cmbHelpLanguage";
            this.cmbHelpLanguage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbHelpLanguage.Properties.Buttons"))))});
            this.cmbHelpLanguage.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblLangChangeAtStartUp
            // 
            this.lblLangChangeAtStartUp.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblLangChangeAtStartUp.Appearance.Font")));
            this.lblLangChangeAtStartUp.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblLangChangeAtStartUp.Appearance.ForeColor")));
            this.lblLangChangeAtStartUp.Appearance.Options.UseFont = true;
            this.lblLangChangeAtStartUp.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.lblLangChangeAtStartUp, "lblLangChangeAtStartUp");
            this.lblLangChangeAtStartUp.Name = "lblLangChangeAtStartUp";
            // 
            // lblAppLanguage
            // 
            resources.ApplyResources(this.lblAppLanguage, "lblAppLanguage");
            this.lblAppLanguage.Name = "lblAppLanguage";
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabGeneral);
            this.tabControl.Controls.Add(this.tabWindows);
            this.tabControl.Controls.Add(this.tabDatabase);
            this.tabControl.Controls.Add(this.tabFormats);
            this.tabControl.Controls.Add(this.tabTaskProjects);
            this.tabControl.Controls.Add(this.tabConfirm);
            this.tabControl.Controls.Add(this.tabQuantum);
            this.tabControl.Controls.Add(this.tabSysTray);
            this.tabControl.Controls.Add(this.tabUpdate);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.groupBox5);
            this.tabGeneral.Controls.Add(this.groupBox1);
            this.tabGeneral.Controls.Add(this.groupBox4);
            resources.ApplyResources(this.tabGeneral, "tabGeneral");
            this.tabGeneral.Name = "tabGeneral";
            // 
            // groupBox5
            // 
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Controls.Add(this.chkRememberLastDatabaseAlways);
            this.groupBox5.Controls.Add(this.lblMaxRecentDatabases);
            this.groupBox5.Controls.Add(this.tbMaxRecentDatabases);
            this.groupBox5.Controls.Add(this.chkMaxRecentlyUsedDatabases);
            this.groupBox5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // chkRememberLastDatabaseAlways
            // 
            resources.ApplyResources(this.chkRememberLastDatabaseAlways, "chkRememberLastDatabaseAlways");
            this.chkRememberLastDatabaseAlways.Name = "chkRememberLastDatabaseAlways";
            this.chkRememberLastDatabaseAlways.Properties.Caption = resources.GetString("chkRememberLastDatabaseAlways.Properties.Caption");
            // 
            // lblMaxRecentDatabases
            // 
            resources.ApplyResources(this.lblMaxRecentDatabases, "lblMaxRecentDatabases");
            this.lblMaxRecentDatabases.Name = "lblMaxRecentDatabases";
            // 
            // tbMaxRecentDatabases
            // 
            resources.ApplyResources(this.tbMaxRecentDatabases, "tbMaxRecentDatabases");
            this.tbMaxRecentDatabases.Name = "tbMaxRecentDatabases";
            // 
            // chkMaxRecentlyUsedDatabases
            // 
            resources.ApplyResources(this.chkMaxRecentlyUsedDatabases, "chkMaxRecentlyUsedDatabases");
            this.chkMaxRecentlyUsedDatabases.Name = "chkMaxRecentlyUsedDatabases";
            this.chkMaxRecentlyUsedDatabases.Properties.Caption = resources.GetString("chkMaxRecentlyUsedDatabases.Properties.Caption");
            this.chkMaxRecentlyUsedDatabases.CheckedChanged += new System.EventHandler(this.chkMaxRecentlyUsedDatabases_CheckedChanged);
            // 
            // tabWindows
            // 
            this.tabWindows.Controls.Add(this.gbMainWindow);
            this.tabWindows.Controls.Add(this.gbStatistics);
            this.tabWindows.Controls.Add(this.gbActivitiesRec);
            resources.ApplyResources(this.tabWindows, "tabWindows");
            this.tabWindows.Name = "tabWindows";
            // 
            // gbMainWindow
            // 
            this.gbMainWindow.Controls.Add(this.chkAlwaysStartMinimized);
            this.gbMainWindow.Controls.Add(this.chkMinimizeOnClose);
            this.gbMainWindow.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.gbMainWindow, "gbMainWindow");
            this.gbMainWindow.Name = "gbMainWindow";
            this.gbMainWindow.TabStop = false;
            // 
            // chkAlwaysStartMinimized
            // 
            resources.ApplyResources(this.chkAlwaysStartMinimized, "chkAlwaysStartMinimized");
            this.chkAlwaysStartMinimized.Name = "chkAlwaysStartMinimized";
            this.chkAlwaysStartMinimized.Properties.Caption = resources.GetString("chkAlwaysStartMinimized.Properties.Caption");
            // 
            // chkMinimizeOnClose
            // 
            resources.ApplyResources(this.chkMinimizeOnClose, "chkMinimizeOnClose");
            this.chkMinimizeOnClose.Name = "chkMinimizeOnClose";
            this.chkMinimizeOnClose.Properties.Caption = resources.GetString("chkMinimizeOnClose.Properties.Caption");
            // 
            // gbStatistics
            // 
            this.gbStatistics.Controls.Add(this.chkCreationTimeSummary);
            this.gbStatistics.Controls.Add(this.chkDropDownCalStats);
            this.gbStatistics.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.gbStatistics, "gbStatistics");
            this.gbStatistics.Name = "gbStatistics";
            this.gbStatistics.TabStop = false;
            // 
            // chkCreationTimeSummary
            // 
            resources.ApplyResources(this.chkCreationTimeSummary, "chkCreationTimeSummary");
            this.chkCreationTimeSummary.Name = "chkCreationTimeSummary";
            this.chkCreationTimeSummary.Properties.Caption = resources.GetString("chkCreationTimeSummary.Properties.Caption");
            // 
            // chkDropDownCalStats
            // 
            resources.ApplyResources(this.chkDropDownCalStats, "chkDropDownCalStats");
            this.chkDropDownCalStats.Name = "chkDropDownCalStats";
            this.chkDropDownCalStats.Properties.Caption = resources.GetString("chkDropDownCalStats.Properties.Caption");
            // 
            // gbActivitiesRec
            // 
            resources.ApplyResources(this.gbActivitiesRec, "gbActivitiesRec");
            this.gbActivitiesRec.Controls.Add(this.edtGapAdjacentTasks);
            this.gbActivitiesRec.Controls.Add(this.lblAdjacentTask);
            this.gbActivitiesRec.Controls.Add(this.labelControl10);
            this.gbActivitiesRec.Controls.Add(this.chkWiTotalPanel);
            this.gbActivitiesRec.Controls.Add(this.chkWiTotalSts);
            this.gbActivitiesRec.Controls.Add(this.btnWiColumnDown);
            this.gbActivitiesRec.Controls.Add(this.btnWiColumnUp);
            this.gbActivitiesRec.Controls.Add(this.lvWiColumns);
            this.gbActivitiesRec.Controls.Add(this.label4);
            this.gbActivitiesRec.Controls.Add(this.chkDropDownCal);
            this.gbActivitiesRec.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbActivitiesRec.Name = "gbActivitiesRec";
            this.gbActivitiesRec.TabStop = false;
            // 
            // lblAdjacentTask
            // 
            resources.ApplyResources(this.lblAdjacentTask, "lblAdjacentTask");
            this.lblAdjacentTask.Name = "lblAdjacentTask";
            // 
            // labelControl10
            // 
            resources.ApplyResources(this.labelControl10, "labelControl10");
            this.labelControl10.Name = "labelControl10";
            // 
            // chkWiTotalPanel
            // 
            resources.ApplyResources(this.chkWiTotalPanel, "chkWiTotalPanel");
            this.chkWiTotalPanel.Name = "chkWiTotalPanel";
            this.chkWiTotalPanel.Properties.Caption = resources.GetString("chkWiTotalPanel.Properties.Caption");
            // 
            // chkWiTotalSts
            // 
            resources.ApplyResources(this.chkWiTotalSts, "chkWiTotalSts");
            this.chkWiTotalSts.Name = "chkWiTotalSts";
            this.chkWiTotalSts.Properties.Caption = resources.GetString("chkWiTotalSts.Properties.Caption");
            // 
            // btnWiColumnDown
            // 
            resources.ApplyResources(this.btnWiColumnDown, "btnWiColumnDown");
            this.btnWiColumnDown.Name = "btnWiColumnDown";
            this.btnWiColumnDown.Click += new System.EventHandler(this.btnWiColumnDown_Click);
            // 
            // btnWiColumnUp
            // 
            resources.ApplyResources(this.btnWiColumnUp, "btnWiColumnUp");
            this.btnWiColumnUp.Name = "btnWiColumnUp";
            this.btnWiColumnUp.Click += new System.EventHandler(this.btnWiColumnUp_Click);
            // 
            // lvWiColumns
            // 
            resources.ApplyResources(this.lvWiColumns, "lvWiColumns");
            this.lvWiColumns.Name = "lvWiColumns";
            this.lvWiColumns.SelectedIndexChanged += new System.EventHandler(this.lvWiColumns_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // chkDropDownCal
            // 
            resources.ApplyResources(this.chkDropDownCal, "chkDropDownCal");
            this.chkDropDownCal.Name = "chkDropDownCal";
            this.chkDropDownCal.Properties.Caption = resources.GetString("chkDropDownCal.Properties.Caption");
            // 
            // tabDatabase
            // 
            this.tabDatabase.Controls.Add(this.gbStatusBar);
            this.tabDatabase.Controls.Add(this.gbDatabaseClose);
            this.tabDatabase.Controls.Add(this.gbDatabaseOpen);
            resources.ApplyResources(this.tabDatabase, "tabDatabase");
            this.tabDatabase.Name = "tabDatabase";
            // 
            // gbStatusBar
            // 
            this.gbStatusBar.Controls.Add(this.radioPresentationFileName);
            this.gbStatusBar.Controls.Add(this.radioPresentationSid);
            this.gbStatusBar.Controls.Add(this.label5);
            resources.ApplyResources(this.gbStatusBar, "gbStatusBar");
            this.gbStatusBar.Name = "gbStatusBar";
            this.gbStatusBar.TabStop = false;
            // 
            // radioPresentationFileName
            // 
            resources.ApplyResources(this.radioPresentationFileName, "radioPresentationFileName");
            this.radioPresentationFileName.Name = "radioPresentationFileName";
            this.radioPresentationFileName.TabStop = true;
            this.radioPresentationFileName.UseVisualStyleBackColor = true;
            // 
            // radioPresentationSid
            // 
            resources.ApplyResources(this.radioPresentationSid, "radioPresentationSid");
            this.radioPresentationSid.Name = "radioPresentationSid";
            this.radioPresentationSid.TabStop = true;
            this.radioPresentationSid.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // gbDatabaseClose
            // 
            resources.ApplyResources(this.gbDatabaseClose, "gbDatabaseClose");
            this.gbDatabaseClose.Controls.Add(this.lblSysDownTaskRunning);
            this.gbDatabaseClose.Controls.Add(this.lblAppExitTaskRunning);
            this.gbDatabaseClose.Controls.Add(this.cmdActionSysDownRunTask);
            this.gbDatabaseClose.Controls.Add(this.cmdActionAppExitRunTask);
            this.gbDatabaseClose.Controls.Add(this.cmdActionDbCloseRunTask);
            this.gbDatabaseClose.Controls.Add(this.lblDbCloseTaskRunning);
            this.gbDatabaseClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbDatabaseClose.Name = "gbDatabaseClose";
            this.gbDatabaseClose.TabStop = false;
            // 
            // lblSysDownTaskRunning
            // 
            resources.ApplyResources(this.lblSysDownTaskRunning, "lblSysDownTaskRunning");
            this.lblSysDownTaskRunning.Name = "lblSysDownTaskRunning";
            // 
            // lblAppExitTaskRunning
            // 
            resources.ApplyResources(this.lblAppExitTaskRunning, "lblAppExitTaskRunning");
            this.lblAppExitTaskRunning.Name = "lblAppExitTaskRunning";
            // 
            // cmdActionSysDownRunTask
            // 
            resources.ApplyResources(this.cmdActionSysDownRunTask, "cmdActionSysDownRunTask");
            this.cmdActionSysDownRunTask.Name = "cmdActionSysDownRunTask";
            this.cmdActionSysDownRunTask.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmdActionSysDownRunTask.Properties.Buttons"))))});
            this.cmdActionSysDownRunTask.Properties.Items.AddRange(new object[] {
            resources.GetString("cmdActionSysDownRunTask.Properties.Items"),
            resources.GetString("cmdActionSysDownRunTask.Properties.Items1"),
            resources.GetString("cmdActionSysDownRunTask.Properties.Items2")});
            this.cmdActionSysDownRunTask.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // cmdActionAppExitRunTask
            // 
            resources.ApplyResources(this.cmdActionAppExitRunTask, "cmdActionAppExitRunTask");
            this.cmdActionAppExitRunTask.Name = "cmdActionAppExitRunTask";
            this.cmdActionAppExitRunTask.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmdActionAppExitRunTask.Properties.Buttons"))))});
            this.cmdActionAppExitRunTask.Properties.Items.AddRange(new object[] {
            resources.GetString("cmdActionAppExitRunTask.Properties.Items"),
            resources.GetString("cmdActionAppExitRunTask.Properties.Items1"),
            resources.GetString("cmdActionAppExitRunTask.Properties.Items2"),
            resources.GetString("cmdActionAppExitRunTask.Properties.Items3")});
            this.cmdActionAppExitRunTask.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // cmdActionDbCloseRunTask
            // 
            resources.ApplyResources(this.cmdActionDbCloseRunTask, "cmdActionDbCloseRunTask");
            this.cmdActionDbCloseRunTask.Name = "cmdActionDbCloseRunTask";
            this.cmdActionDbCloseRunTask.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmdActionDbCloseRunTask.Properties.Buttons"))))});
            this.cmdActionDbCloseRunTask.Properties.Items.AddRange(new object[] {
            resources.GetString("cmdActionDbCloseRunTask.Properties.Items"),
            resources.GetString("cmdActionDbCloseRunTask.Properties.Items1"),
            resources.GetString("cmdActionDbCloseRunTask.Properties.Items2"),
            resources.GetString("cmdActionDbCloseRunTask.Properties.Items3")});
            this.cmdActionDbCloseRunTask.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblDbCloseTaskRunning
            // 
            resources.ApplyResources(this.lblDbCloseTaskRunning, "lblDbCloseTaskRunning");
            this.lblDbCloseTaskRunning.Name = "lblDbCloseTaskRunning";
            // 
            // gbDatabaseOpen
            // 
            resources.ApplyResources(this.gbDatabaseOpen, "gbDatabaseOpen");
            this.gbDatabaseOpen.Controls.Add(this.chkOpenShared);
            this.gbDatabaseOpen.Controls.Add(this.chkDbOpenRestoreWindows);
            this.gbDatabaseOpen.Controls.Add(this.lblDbOpenWarnMinutes);
            this.gbDatabaseOpen.Controls.Add(this.cmbDbOpenWarnMinutes);
            this.gbDatabaseOpen.Controls.Add(this.chkDbOpenWarnRunning);
            this.gbDatabaseOpen.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbDatabaseOpen.Name = "gbDatabaseOpen";
            this.gbDatabaseOpen.TabStop = false;
            // 
            // chkOpenShared
            // 
            resources.ApplyResources(this.chkOpenShared, "chkOpenShared");
            this.chkOpenShared.Name = "chkOpenShared";
            this.chkOpenShared.Properties.Caption = resources.GetString("chkOpenShared.Properties.Caption");
            // 
            // chkDbOpenRestoreWindows
            // 
            resources.ApplyResources(this.chkDbOpenRestoreWindows, "chkDbOpenRestoreWindows");
            this.chkDbOpenRestoreWindows.Name = "chkDbOpenRestoreWindows";
            this.chkDbOpenRestoreWindows.Properties.Caption = resources.GetString("chkDbOpenRestoreWindows.Properties.Caption");
            // 
            // lblDbOpenWarnMinutes
            // 
            resources.ApplyResources(this.lblDbOpenWarnMinutes, "lblDbOpenWarnMinutes");
            this.lblDbOpenWarnMinutes.Name = "lblDbOpenWarnMinutes";
            // 
            // cmbDbOpenWarnMinutes
            // 
            resources.ApplyResources(this.cmbDbOpenWarnMinutes, "cmbDbOpenWarnMinutes");
            this.cmbDbOpenWarnMinutes.Name = "cmbDbOpenWarnMinutes";
            this.cmbDbOpenWarnMinutes.Properties.Items.AddRange(new object[] {
            resources.GetString("cmbDbOpenWarnMinutes.Properties.Items"),
            resources.GetString("cmbDbOpenWarnMinutes.Properties.Items1"),
            resources.GetString("cmbDbOpenWarnMinutes.Properties.Items2"),
            resources.GetString("cmbDbOpenWarnMinutes.Properties.Items3"),
            resources.GetString("cmbDbOpenWarnMinutes.Properties.Items4"),
            resources.GetString("cmbDbOpenWarnMinutes.Properties.Items5"),
            resources.GetString("cmbDbOpenWarnMinutes.Properties.Items6"),
            resources.GetString("cmbDbOpenWarnMinutes.Properties.Items7"),
            resources.GetString("cmbDbOpenWarnMinutes.Properties.Items8"),
            resources.GetString("cmbDbOpenWarnMinutes.Properties.Items9")});
            // 
            // chkDbOpenWarnRunning
            // 
            resources.ApplyResources(this.chkDbOpenWarnRunning, "chkDbOpenWarnRunning");
            this.chkDbOpenWarnRunning.Name = "chkDbOpenWarnRunning";
            this.chkDbOpenWarnRunning.Properties.Caption = resources.GetString("chkDbOpenWarnRunning.Properties.Caption");
            this.chkDbOpenWarnRunning.CheckedChanged += new System.EventHandler(this.chkDbOpenWarnRunning_CheckedChanged);
            // 
            // tabFormats
            // 
            this.tabFormats.Controls.Add(this.gbLabourValue);
            this.tabFormats.Controls.Add(this.gbFormatActivities);
            resources.ApplyResources(this.tabFormats, "tabFormats");
            this.tabFormats.Name = "tabFormats";
            // 
            // gbLabourValue
            // 
            resources.ApplyResources(this.gbLabourValue, "gbLabourValue");
            this.gbLabourValue.Controls.Add(this.chkLabourValueNotification);
            this.gbLabourValue.Controls.Add(this.chkLabourValueTaskbar);
            this.gbLabourValue.Controls.Add(this.chkLabourValueTaskController);
            this.gbLabourValue.Name = "gbLabourValue";
            this.gbLabourValue.TabStop = false;
            // 
            // chkLabourValueNotification
            // 
            resources.ApplyResources(this.chkLabourValueNotification, "chkLabourValueNotification");
            this.chkLabourValueNotification.Name = "chkLabourValueNotification";
            this.chkLabourValueNotification.Properties.Caption = resources.GetString("chkLabourValueNotification.Properties.Caption");
            // 
            // chkLabourValueTaskbar
            // 
            resources.ApplyResources(this.chkLabourValueTaskbar, "chkLabourValueTaskbar");
            this.chkLabourValueTaskbar.Name = "chkLabourValueTaskbar";
            this.chkLabourValueTaskbar.Properties.Caption = resources.GetString("chkLabourValueTaskbar.Properties.Caption");
            // 
            // chkLabourValueTaskController
            // 
            resources.ApplyResources(this.chkLabourValueTaskController, "chkLabourValueTaskController");
            this.chkLabourValueTaskController.Name = "chkLabourValueTaskController";
            this.chkLabourValueTaskController.Properties.Caption = resources.GetString("chkLabourValueTaskController.Properties.Caption");
            // 
            // gbFormatActivities
            // 
            resources.ApplyResources(this.gbFormatActivities, "gbFormatActivities");
            this.gbFormatActivities.Controls.Add(this.label13);
            this.gbFormatActivities.Controls.Add(this.df8WorkItemsTotalPanel);
            this.gbFormatActivities.Controls.Add(this.label12);
            this.gbFormatActivities.Controls.Add(this.df7NotificationArea);
            this.gbFormatActivities.Controls.Add(this.label9);
            this.gbFormatActivities.Controls.Add(this.label10);
            this.gbFormatActivities.Controls.Add(this.label11);
            this.gbFormatActivities.Controls.Add(this.label8);
            this.gbFormatActivities.Controls.Add(this.label7);
            this.gbFormatActivities.Controls.Add(this.label6);
            this.gbFormatActivities.Controls.Add(this.df6Export);
            this.gbFormatActivities.Controls.Add(this.df5Taskbar);
            this.gbFormatActivities.Controls.Add(this.df4TaskController);
            this.gbFormatActivities.Controls.Add(this.df3WorkItemsSts);
            this.gbFormatActivities.Controls.Add(this.df2WorkItems);
            this.gbFormatActivities.Controls.Add(this.df1Tasks);
            this.gbFormatActivities.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbFormatActivities.Name = "gbFormatActivities";
            this.gbFormatActivities.TabStop = false;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // df8WorkItemsTotalPanel
            // 
            resources.ApplyResources(this.df8WorkItemsTotalPanel, "df8WorkItemsTotalPanel");
            this.df8WorkItemsTotalPanel.Name = "df8WorkItemsTotalPanel";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // df7NotificationArea
            // 
            resources.ApplyResources(this.df7NotificationArea, "df7NotificationArea");
            this.df7NotificationArea.Name = "df7NotificationArea";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // df6Export
            // 
            resources.ApplyResources(this.df6Export, "df6Export");
            this.df6Export.Name = "df6Export";
            // 
            // df5Taskbar
            // 
            resources.ApplyResources(this.df5Taskbar, "df5Taskbar");
            this.df5Taskbar.Name = "df5Taskbar";
            // 
            // df4TaskController
            // 
            resources.ApplyResources(this.df4TaskController, "df4TaskController");
            this.df4TaskController.Name = "df4TaskController";
            // 
            // df3WorkItemsSts
            // 
            resources.ApplyResources(this.df3WorkItemsSts, "df3WorkItemsSts");
            this.df3WorkItemsSts.Name = "df3WorkItemsSts";
            // 
            // df2WorkItems
            // 
            resources.ApplyResources(this.df2WorkItems, "df2WorkItems");
            this.df2WorkItems.Name = "df2WorkItems";
            // 
            // df1Tasks
            // 
            resources.ApplyResources(this.df1Tasks, "df1Tasks");
            this.df1Tasks.Name = "df1Tasks";
            // 
            // tabTaskProjects
            // 
            this.tabTaskProjects.Controls.Add(this.groupBox6);
            this.tabTaskProjects.Controls.Add(this.gbShortestActivity);
            this.tabTaskProjects.Controls.Add(this.gbReviewActivity);
            this.tabTaskProjects.Controls.Add(this.groupBox3);
            resources.ApplyResources(this.tabTaskProjects, "tabTaskProjects");
            this.tabTaskProjects.Name = "tabTaskProjects";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.sspInvoicedFromProject);
            this.groupBox6.Controls.Add(this.sspRateFromProject);
            this.groupBox6.Controls.Add(this.sspEvidenceFromTask);
            this.groupBox6.Controls.Add(this.sspDescriptionFromTask);
            this.groupBox6.Controls.Add(this.sspInvoicedFromTask);
            this.groupBox6.Controls.Add(this.sspRateFromTask);
            this.groupBox6.Controls.Add(this.labelControl9);
            this.groupBox6.Controls.Add(this.labelControl8);
            this.groupBox6.Controls.Add(this.labelControl7);
            this.groupBox6.Controls.Add(this.labelControl6);
            this.groupBox6.Controls.Add(this.labelControl5);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // sspInvoicedFromProject
            // 
            resources.ApplyResources(this.sspInvoicedFromProject, "sspInvoicedFromProject");
            this.sspInvoicedFromProject.Name = "sspInvoicedFromProject";
            this.sspInvoicedFromProject.Properties.AutoWidth = true;
            this.sspInvoicedFromProject.Properties.Caption = resources.GetString("sspInvoicedFromProject.Properties.Caption");
            this.sspInvoicedFromProject.CheckedChanged += new System.EventHandler(this.sspInvoicedFromProject_CheckedChanged);
            // 
            // sspRateFromProject
            // 
            resources.ApplyResources(this.sspRateFromProject, "sspRateFromProject");
            this.sspRateFromProject.Name = "sspRateFromProject";
            this.sspRateFromProject.Properties.AutoWidth = true;
            this.sspRateFromProject.Properties.Caption = resources.GetString("sspRateFromProject.Properties.Caption");
            this.sspRateFromProject.CheckedChanged += new System.EventHandler(this.sspRateFromProject_CheckedChanged);
            // 
            // sspEvidenceFromTask
            // 
            resources.ApplyResources(this.sspEvidenceFromTask, "sspEvidenceFromTask");
            this.sspEvidenceFromTask.Name = "sspEvidenceFromTask";
            this.sspEvidenceFromTask.Properties.AutoWidth = true;
            this.sspEvidenceFromTask.Properties.Caption = resources.GetString("sspEvidenceFromTask.Properties.Caption");
            // 
            // sspDescriptionFromTask
            // 
            resources.ApplyResources(this.sspDescriptionFromTask, "sspDescriptionFromTask");
            this.sspDescriptionFromTask.Name = "sspDescriptionFromTask";
            this.sspDescriptionFromTask.Properties.AutoWidth = true;
            this.sspDescriptionFromTask.Properties.Caption = resources.GetString("sspDescriptionFromTask.Properties.Caption");
            // 
            // sspInvoicedFromTask
            // 
            resources.ApplyResources(this.sspInvoicedFromTask, "sspInvoicedFromTask");
            this.sspInvoicedFromTask.Name = "sspInvoicedFromTask";
            this.sspInvoicedFromTask.Properties.AutoWidth = true;
            this.sspInvoicedFromTask.Properties.Caption = resources.GetString("sspInvoicedFromTask.Properties.Caption");
            this.sspInvoicedFromTask.CheckedChanged += new System.EventHandler(this.sspInvoicedFromTask_CheckedChanged);
            // 
            // sspRateFromTask
            // 
            resources.ApplyResources(this.sspRateFromTask, "sspRateFromTask");
            this.sspRateFromTask.Name = "sspRateFromTask";
            this.sspRateFromTask.Properties.AutoWidth = true;
            this.sspRateFromTask.Properties.Caption = resources.GetString("sspRateFromTask.Properties.Caption");
            this.sspRateFromTask.CheckedChanged += new System.EventHandler(this.sspRateFromTask_CheckedChanged);
            // 
            // labelControl9
            // 
            resources.ApplyResources(this.labelControl9, "labelControl9");
            this.labelControl9.Name = "labelControl9";
            // 
            // labelControl8
            // 
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // labelControl7
            // 
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // gbShortestActivity
            // 
            resources.ApplyResources(this.gbShortestActivity, "gbShortestActivity");
            this.gbShortestActivity.Controls.Add(this.chkDbShortestAskBeforeDelete);
            this.gbShortestActivity.Controls.Add(this.lblShortestSec);
            this.gbShortestActivity.Controls.Add(this.tbShortest);
            this.gbShortestActivity.Controls.Add(this.chkShortestTask);
            this.gbShortestActivity.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbShortestActivity.Name = "gbShortestActivity";
            this.gbShortestActivity.TabStop = false;
            // 
            // chkDbShortestAskBeforeDelete
            // 
            resources.ApplyResources(this.chkDbShortestAskBeforeDelete, "chkDbShortestAskBeforeDelete");
            this.chkDbShortestAskBeforeDelete.Name = "chkDbShortestAskBeforeDelete";
            this.chkDbShortestAskBeforeDelete.Properties.Caption = resources.GetString("chkDbShortestAskBeforeDelete.Properties.Caption");
            // 
            // lblShortestSec
            // 
            resources.ApplyResources(this.lblShortestSec, "lblShortestSec");
            this.lblShortestSec.Name = "lblShortestSec";
            // 
            // tbShortest
            // 
            resources.ApplyResources(this.tbShortest, "tbShortest");
            this.tbShortest.Name = "tbShortest";
            this.tbShortest.Properties.Appearance.Options.UseTextOptions = true;
            this.tbShortest.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            // 
            // chkShortestTask
            // 
            resources.ApplyResources(this.chkShortestTask, "chkShortestTask");
            this.chkShortestTask.Name = "chkShortestTask";
            this.chkShortestTask.Properties.Caption = resources.GetString("chkShortestTask.Properties.Caption");
            this.chkShortestTask.CheckedChanged += new System.EventHandler(this.chkShortestTask_CheckedChanged);
            // 
            // gbReviewActivity
            // 
            this.gbReviewActivity.Controls.Add(this.checkReviewAfterWortkItems);
            this.gbReviewActivity.Controls.Add(this.chkReviewAfterTaskTree);
            this.gbReviewActivity.Controls.Add(this.chkReviewAfterSysTray);
            this.gbReviewActivity.Controls.Add(this.chkReviewAfterJobPad);
            this.gbReviewActivity.Controls.Add(this.lblReviewActDesc);
            this.gbReviewActivity.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.gbReviewActivity, "gbReviewActivity");
            this.gbReviewActivity.Name = "gbReviewActivity";
            this.gbReviewActivity.TabStop = false;
            // 
            // checkReviewAfterWortkItems
            // 
            resources.ApplyResources(this.checkReviewAfterWortkItems, "checkReviewAfterWortkItems");
            this.checkReviewAfterWortkItems.Name = "checkReviewAfterWortkItems";
            this.checkReviewAfterWortkItems.Properties.AutoWidth = true;
            this.checkReviewAfterWortkItems.Properties.Caption = resources.GetString("checkReviewAfterWortkItems.Properties.Caption");
            // 
            // chkReviewAfterTaskTree
            // 
            resources.ApplyResources(this.chkReviewAfterTaskTree, "chkReviewAfterTaskTree");
            this.chkReviewAfterTaskTree.Name = "chkReviewAfterTaskTree";
            this.chkReviewAfterTaskTree.Properties.AutoWidth = true;
            this.chkReviewAfterTaskTree.Properties.Caption = resources.GetString("chkReviewAfterTaskTree.Properties.Caption");
            // 
            // chkReviewAfterSysTray
            // 
            resources.ApplyResources(this.chkReviewAfterSysTray, "chkReviewAfterSysTray");
            this.chkReviewAfterSysTray.Name = "chkReviewAfterSysTray";
            this.chkReviewAfterSysTray.Properties.AutoWidth = true;
            this.chkReviewAfterSysTray.Properties.Caption = resources.GetString("chkReviewAfterSysTray.Properties.Caption");
            // 
            // chkReviewAfterJobPad
            // 
            resources.ApplyResources(this.chkReviewAfterJobPad, "chkReviewAfterJobPad");
            this.chkReviewAfterJobPad.Name = "chkReviewAfterJobPad";
            this.chkReviewAfterJobPad.Properties.AutoWidth = true;
            this.chkReviewAfterJobPad.Properties.Caption = resources.GetString("chkReviewAfterJobPad.Properties.Caption");
            // 
            // lblReviewActDesc
            // 
            resources.ApplyResources(this.lblReviewActDesc, "lblReviewActDesc");
            this.lblReviewActDesc.Name = "lblReviewActDesc";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.panel2);
            this.groupBox3.Controls.Add(this.panel1);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.labelControl4);
            this.panel2.Controls.Add(this.radioInvoicedFollowAlways);
            this.panel2.Controls.Add(this.radioInvoicedFollowUntouched);
            this.panel2.Controls.Add(this.radioInvoicedFollowNever);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl4.Appearance.Font")));
            this.labelControl4.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // radioInvoicedFollowAlways
            // 
            resources.ApplyResources(this.radioInvoicedFollowAlways, "radioInvoicedFollowAlways");
            this.radioInvoicedFollowAlways.Name = "radioInvoicedFollowAlways";
            this.radioInvoicedFollowAlways.TabStop = true;
            this.radioInvoicedFollowAlways.UseVisualStyleBackColor = true;
            // 
            // radioInvoicedFollowUntouched
            // 
            resources.ApplyResources(this.radioInvoicedFollowUntouched, "radioInvoicedFollowUntouched");
            this.radioInvoicedFollowUntouched.Name = "radioInvoicedFollowUntouched";
            this.radioInvoicedFollowUntouched.TabStop = true;
            this.radioInvoicedFollowUntouched.UseVisualStyleBackColor = true;
            // 
            // radioInvoicedFollowNever
            // 
            resources.ApplyResources(this.radioInvoicedFollowNever, "radioInvoicedFollowNever");
            this.radioInvoicedFollowNever.Name = "radioInvoicedFollowNever";
            this.radioInvoicedFollowNever.TabStop = true;
            this.radioInvoicedFollowNever.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelControl3);
            this.panel1.Controls.Add(this.radioRateFollowAlways);
            this.panel1.Controls.Add(this.radioRateFollowUntouched);
            this.panel1.Controls.Add(this.radioRateFollowNever);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl3.Appearance.Font")));
            this.labelControl3.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // radioRateFollowAlways
            // 
            resources.ApplyResources(this.radioRateFollowAlways, "radioRateFollowAlways");
            this.radioRateFollowAlways.Name = "radioRateFollowAlways";
            this.radioRateFollowAlways.TabStop = true;
            this.radioRateFollowAlways.UseVisualStyleBackColor = true;
            // 
            // radioRateFollowUntouched
            // 
            resources.ApplyResources(this.radioRateFollowUntouched, "radioRateFollowUntouched");
            this.radioRateFollowUntouched.Name = "radioRateFollowUntouched";
            this.radioRateFollowUntouched.TabStop = true;
            this.radioRateFollowUntouched.UseVisualStyleBackColor = true;
            // 
            // radioRateFollowNever
            // 
            resources.ApplyResources(this.radioRateFollowNever, "radioRateFollowNever");
            this.radioRateFollowNever.Name = "radioRateFollowNever";
            this.radioRateFollowNever.TabStop = true;
            this.radioRateFollowNever.UseVisualStyleBackColor = true;
            // 
            // tabConfirm
            // 
            this.tabConfirm.Controls.Add(this.gbConfirmStartCont);
            this.tabConfirm.Controls.Add(this.gbConfirmations);
            resources.ApplyResources(this.tabConfirm, "tabConfirm");
            this.tabConfirm.Name = "tabConfirm";
            // 
            // gbConfirmStartCont
            // 
            resources.ApplyResources(this.gbConfirmStartCont, "gbConfirmStartCont");
            this.gbConfirmStartCont.Controls.Add(this.chkRestartWorkitemMC);
            this.gbConfirmStartCont.Controls.Add(this.chkStartTaskContMC);
            this.gbConfirmStartCont.Controls.Add(this.lblRestartWorkitemMins);
            this.gbConfirmStartCont.Controls.Add(this.tbRestartWorkitemMins);
            this.gbConfirmStartCont.Controls.Add(this.chkRestartWorkitemWarn);
            this.gbConfirmStartCont.Controls.Add(this.lblStartTaskContMins);
            this.gbConfirmStartCont.Controls.Add(this.tbStartTaskContMins);
            this.gbConfirmStartCont.Controls.Add(this.chkStartTaskContWarn);
            this.gbConfirmStartCont.Name = "gbConfirmStartCont";
            this.gbConfirmStartCont.TabStop = false;
            // 
            // chkRestartWorkitemMC
            // 
            resources.ApplyResources(this.chkRestartWorkitemMC, "chkRestartWorkitemMC");
            this.chkRestartWorkitemMC.Name = "chkRestartWorkitemMC";
            this.chkRestartWorkitemMC.Properties.Caption = resources.GetString("chkRestartWorkitemMC.Properties.Caption");
            // 
            // chkStartTaskContMC
            // 
            resources.ApplyResources(this.chkStartTaskContMC, "chkStartTaskContMC");
            this.chkStartTaskContMC.Name = "chkStartTaskContMC";
            this.chkStartTaskContMC.Properties.Caption = resources.GetString("chkStartTaskContMC.Properties.Caption");
            // 
            // lblRestartWorkitemMins
            // 
            resources.ApplyResources(this.lblRestartWorkitemMins, "lblRestartWorkitemMins");
            this.lblRestartWorkitemMins.Name = "lblRestartWorkitemMins";
            // 
            // tbRestartWorkitemMins
            // 
            resources.ApplyResources(this.tbRestartWorkitemMins, "tbRestartWorkitemMins");
            this.tbRestartWorkitemMins.Name = "tbRestartWorkitemMins";
            // 
            // chkRestartWorkitemWarn
            // 
            resources.ApplyResources(this.chkRestartWorkitemWarn, "chkRestartWorkitemWarn");
            this.chkRestartWorkitemWarn.Name = "chkRestartWorkitemWarn";
            this.chkRestartWorkitemWarn.Properties.Caption = resources.GetString("chkRestartWorkitemWarn.Properties.Caption");
            this.chkRestartWorkitemWarn.CheckedChanged += new System.EventHandler(this.chkRestartWorkitemWarn_CheckedChanged);
            // 
            // lblStartTaskContMins
            // 
            resources.ApplyResources(this.lblStartTaskContMins, "lblStartTaskContMins");
            this.lblStartTaskContMins.Name = "lblStartTaskContMins";
            // 
            // tbStartTaskContMins
            // 
            resources.ApplyResources(this.tbStartTaskContMins, "tbStartTaskContMins");
            this.tbStartTaskContMins.Name = "tbStartTaskContMins";
            // 
            // chkStartTaskContWarn
            // 
            resources.ApplyResources(this.chkStartTaskContWarn, "chkStartTaskContWarn");
            this.chkStartTaskContWarn.Name = "chkStartTaskContWarn";
            this.chkStartTaskContWarn.Properties.Caption = resources.GetString("chkStartTaskContWarn.Properties.Caption");
            this.chkStartTaskContWarn.CheckedChanged += new System.EventHandler(this.chkStartTaskContWarn_CheckedChanged);
            // 
            // gbConfirmations
            // 
            resources.ApplyResources(this.gbConfirmations, "gbConfirmations");
            this.gbConfirmations.Controls.Add(this.cmbAskJobCancel);
            this.gbConfirmations.Controls.Add(this.cmbAskDelActivity);
            this.gbConfirmations.Controls.Add(this.cmbAskDelTask);
            this.gbConfirmations.Controls.Add(this.lblAskJobCancel);
            this.gbConfirmations.Controls.Add(this.lblAskDelActivity);
            this.gbConfirmations.Controls.Add(this.lblAskDelTask);
            this.gbConfirmations.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbConfirmations.Name = "gbConfirmations";
            this.gbConfirmations.TabStop = false;
            // 
            // cmbAskJobCancel
            // 
            resources.ApplyResources(this.cmbAskJobCancel, "cmbAskJobCancel");
            this.cmbAskJobCancel.Name = "cmbAskJobCancel";
            this.cmbAskJobCancel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbAskJobCancel.Properties.Buttons"))))});
            this.cmbAskJobCancel.Properties.Items.AddRange(new object[] {
            resources.GetString("cmbAskJobCancel.Properties.Items"),
            resources.GetString("cmbAskJobCancel.Properties.Items1")});
            this.cmbAskJobCancel.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // cmbAskDelActivity
            // 
            resources.ApplyResources(this.cmbAskDelActivity, "cmbAskDelActivity");
            this.cmbAskDelActivity.Name = "cmbAskDelActivity";
            this.cmbAskDelActivity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbAskDelActivity.Properties.Buttons"))))});
            this.cmbAskDelActivity.Properties.Items.AddRange(new object[] {
            resources.GetString("cmbAskDelActivity.Properties.Items"),
            resources.GetString("cmbAskDelActivity.Properties.Items1")});
            this.cmbAskDelActivity.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // cmbAskDelTask
            // 
            resources.ApplyResources(this.cmbAskDelTask, "cmbAskDelTask");
            this.cmbAskDelTask.Name = "cmbAskDelTask";
            this.cmbAskDelTask.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbAskDelTask.Properties.Buttons"))))});
            this.cmbAskDelTask.Properties.Items.AddRange(new object[] {
            resources.GetString("cmbAskDelTask.Properties.Items"),
            resources.GetString("cmbAskDelTask.Properties.Items1"),
            resources.GetString("cmbAskDelTask.Properties.Items2")});
            this.cmbAskDelTask.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblAskJobCancel
            // 
            resources.ApplyResources(this.lblAskJobCancel, "lblAskJobCancel");
            this.lblAskJobCancel.Name = "lblAskJobCancel";
            // 
            // lblAskDelActivity
            // 
            resources.ApplyResources(this.lblAskDelActivity, "lblAskDelActivity");
            this.lblAskDelActivity.Name = "lblAskDelActivity";
            // 
            // lblAskDelTask
            // 
            resources.ApplyResources(this.lblAskDelTask, "lblAskDelTask");
            this.lblAskDelTask.Name = "lblAskDelTask";
            // 
            // tabQuantum
            // 
            this.tabQuantum.Controls.Add(this.gbQuantum);
            resources.ApplyResources(this.tabQuantum, "tabQuantum");
            this.tabQuantum.Name = "tabQuantum";
            // 
            // gbQuantum
            // 
            resources.ApplyResources(this.gbQuantum, "gbQuantum");
            this.gbQuantum.Controls.Add(this.tbQuantumDescriptor);
            this.gbQuantum.Controls.Add(this.lblDescriptor);
            this.gbQuantum.Controls.Add(this.radioCalcWhole);
            this.gbQuantum.Controls.Add(this.radioCalcRound);
            this.gbQuantum.Controls.Add(this.radioCalcStarted);
            this.gbQuantum.Controls.Add(this.lblQuantumFormula);
            this.gbQuantum.Controls.Add(this.cmbTimeQuantum);
            this.gbQuantum.Controls.Add(this.lblQuantum);
            this.gbQuantum.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbQuantum.Name = "gbQuantum";
            this.gbQuantum.TabStop = false;
            // 
            // tbQuantumDescriptor
            // 
            resources.ApplyResources(this.tbQuantumDescriptor, "tbQuantumDescriptor");
            this.tbQuantumDescriptor.Name = "tbQuantumDescriptor";
            this.tbQuantumDescriptor.Properties.ReadOnly = true;
            this.tbQuantumDescriptor.TabStop = false;
            // 
            // lblDescriptor
            // 
            resources.ApplyResources(this.lblDescriptor, "lblDescriptor");
            this.lblDescriptor.Name = "lblDescriptor";
            // 
            // radioCalcWhole
            // 
            resources.ApplyResources(this.radioCalcWhole, "radioCalcWhole");
            this.radioCalcWhole.Name = "radioCalcWhole";
            this.radioCalcWhole.CheckedChanged += new System.EventHandler(this.radioCalcWhole_CheckedChanged);
            // 
            // radioCalcRound
            // 
            resources.ApplyResources(this.radioCalcRound, "radioCalcRound");
            this.radioCalcRound.Name = "radioCalcRound";
            this.radioCalcRound.CheckedChanged += new System.EventHandler(this.radioCalcRound_CheckedChanged);
            // 
            // radioCalcStarted
            // 
            resources.ApplyResources(this.radioCalcStarted, "radioCalcStarted");
            this.radioCalcStarted.Name = "radioCalcStarted";
            this.radioCalcStarted.CheckedChanged += new System.EventHandler(this.radioCalcStarted_CheckedChanged);
            // 
            // lblQuantumFormula
            // 
            resources.ApplyResources(this.lblQuantumFormula, "lblQuantumFormula");
            this.lblQuantumFormula.Name = "lblQuantumFormula";
            // 
            // cmbTimeQuantum
            // 
            resources.ApplyResources(this.cmbTimeQuantum, "cmbTimeQuantum");
            this.cmbTimeQuantum.Name = "cmbTimeQuantum";
            this.cmbTimeQuantum.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbTimeQuantum.Properties.Buttons"))))});
            this.cmbTimeQuantum.Properties.Items.AddRange(new object[] {
            resources.GetString("cmbTimeQuantum.Properties.Items"),
            resources.GetString("cmbTimeQuantum.Properties.Items1"),
            resources.GetString("cmbTimeQuantum.Properties.Items2"),
            resources.GetString("cmbTimeQuantum.Properties.Items3"),
            resources.GetString("cmbTimeQuantum.Properties.Items4"),
            resources.GetString("cmbTimeQuantum.Properties.Items5"),
            resources.GetString("cmbTimeQuantum.Properties.Items6"),
            resources.GetString("cmbTimeQuantum.Properties.Items7"),
            resources.GetString("cmbTimeQuantum.Properties.Items8"),
            resources.GetString("cmbTimeQuantum.Properties.Items9"),
            resources.GetString("cmbTimeQuantum.Properties.Items10"),
            resources.GetString("cmbTimeQuantum.Properties.Items11"),
            resources.GetString("cmbTimeQuantum.Properties.Items12"),
            resources.GetString("cmbTimeQuantum.Properties.Items13"),
            resources.GetString("cmbTimeQuantum.Properties.Items14")});
            this.cmbTimeQuantum.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbTimeQuantum.SelectedIndexChanged += new System.EventHandler(this.cmbTimeQuantum_SelectedIndexChanged);
            // 
            // lblQuantum
            // 
            resources.ApplyResources(this.lblQuantum, "lblQuantum");
            this.lblQuantum.Name = "lblQuantum";
            // 
            // tabSysTray
            // 
            this.tabSysTray.Controls.Add(this.groupBox2);
            this.tabSysTray.Controls.Add(this.gbSysTray);
            this.tabSysTray.Controls.Add(this.gbBalloonReminders);
            resources.ApplyResources(this.tabSysTray, "tabSysTray");
            this.tabSysTray.Name = "tabSysTray";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.labelControl2);
            this.groupBox2.Controls.Add(this.comboPolicyIconDoubleClick);
            this.groupBox2.Controls.Add(this.labelControl1);
            this.groupBox2.Controls.Add(this.chkMaintainQuickTasks);
            this.groupBox2.Controls.Add(this.chkAdvancedThumbnailPreview);
            this.groupBox2.Controls.Add(this.chkMaintainStartContinuously);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl2.Appearance.Font")));
            this.labelControl2.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // comboPolicyIconDoubleClick
            // 
            resources.ApplyResources(this.comboPolicyIconDoubleClick, "comboPolicyIconDoubleClick");
            this.comboPolicyIconDoubleClick.Name = "comboPolicyIconDoubleClick";
            this.comboPolicyIconDoubleClick.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboPolicyIconDoubleClick.Properties.Buttons"))))});
            this.comboPolicyIconDoubleClick.Properties.Items.AddRange(new object[] {
            resources.GetString("comboPolicyIconDoubleClick.Properties.Items"),
            resources.GetString("comboPolicyIconDoubleClick.Properties.Items1")});
            this.comboPolicyIconDoubleClick.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // chkMaintainQuickTasks
            // 
            resources.ApplyResources(this.chkMaintainQuickTasks, "chkMaintainQuickTasks");
            this.chkMaintainQuickTasks.Name = "chkMaintainQuickTasks";
            this.chkMaintainQuickTasks.Properties.Caption = resources.GetString("chkMaintainQuickTasks.Properties.Caption");
            // 
            // chkAdvancedThumbnailPreview
            // 
            resources.ApplyResources(this.chkAdvancedThumbnailPreview, "chkAdvancedThumbnailPreview");
            this.chkAdvancedThumbnailPreview.Name = "chkAdvancedThumbnailPreview";
            this.chkAdvancedThumbnailPreview.Properties.Caption = resources.GetString("chkAdvancedThumbnailPreview.Properties.Caption");
            // 
            // chkMaintainStartContinuously
            // 
            resources.ApplyResources(this.chkMaintainStartContinuously, "chkMaintainStartContinuously");
            this.chkMaintainStartContinuously.Name = "chkMaintainStartContinuously";
            this.chkMaintainStartContinuously.Properties.Caption = resources.GetString("chkMaintainStartContinuously.Properties.Caption");
            // 
            // gbSysTray
            // 
            resources.ApplyResources(this.gbSysTray, "gbSysTray");
            this.gbSysTray.Controls.Add(this.taskbarPolicyRestartIndicator);
            this.gbSysTray.Controls.Add(this.tbPresenceOnlyNArea);
            this.gbSysTray.Controls.Add(this.tbPresenceWithNArea);
            this.gbSysTray.Controls.Add(this.tbPresenceRegular);
            this.gbSysTray.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbSysTray.Name = "gbSysTray";
            this.gbSysTray.TabStop = false;
            // 
            // taskbarPolicyRestartIndicator
            // 
            resources.ApplyResources(this.taskbarPolicyRestartIndicator, "taskbarPolicyRestartIndicator");
            this.taskbarPolicyRestartIndicator.Name = "taskbarPolicyRestartIndicator";
            // 
            // tbPresenceOnlyNArea
            // 
            resources.ApplyResources(this.tbPresenceOnlyNArea, "tbPresenceOnlyNArea");
            this.tbPresenceOnlyNArea.Name = "tbPresenceOnlyNArea";
            this.tbPresenceOnlyNArea.CheckedChanged += new System.EventHandler(this.tbPresence_CheckedChanged);
            // 
            // tbPresenceWithNArea
            // 
            resources.ApplyResources(this.tbPresenceWithNArea, "tbPresenceWithNArea");
            this.tbPresenceWithNArea.Name = "tbPresenceWithNArea";
            this.tbPresenceWithNArea.CheckedChanged += new System.EventHandler(this.tbPresence_CheckedChanged);
            // 
            // tbPresenceRegular
            // 
            resources.ApplyResources(this.tbPresenceRegular, "tbPresenceRegular");
            this.tbPresenceRegular.Name = "tbPresenceRegular";
            this.tbPresenceRegular.CheckedChanged += new System.EventHandler(this.tbPresence_CheckedChanged);
            // 
            // gbBalloonReminders
            // 
            resources.ApplyResources(this.gbBalloonReminders, "gbBalloonReminders");
            this.gbBalloonReminders.Controls.Add(this.pckRemindLate);
            this.gbBalloonReminders.Controls.Add(this.lblRemindWorkingLong);
            this.gbBalloonReminders.Controls.Add(this.txtRemindWorkingLong);
            this.gbBalloonReminders.Controls.Add(this.lblRemindEveryMins);
            this.gbBalloonReminders.Controls.Add(this.txtRemindEveryMins);
            this.gbBalloonReminders.Controls.Add(this.chkRemindLate);
            this.gbBalloonReminders.Controls.Add(this.chkRemindTaskTooLong);
            this.gbBalloonReminders.Controls.Add(this.chkRemindEveryMins);
            this.gbBalloonReminders.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbBalloonReminders.Name = "gbBalloonReminders";
            this.gbBalloonReminders.TabStop = false;
            // 
            // pckRemindLate
            // 
            this.pckRemindLate.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            resources.ApplyResources(this.pckRemindLate, "pckRemindLate");
            this.pckRemindLate.Name = "pckRemindLate";
            this.pckRemindLate.ShowUpDown = true;
            // 
            // lblRemindWorkingLong
            // 
            resources.ApplyResources(this.lblRemindWorkingLong, "lblRemindWorkingLong");
            this.lblRemindWorkingLong.Name = "lblRemindWorkingLong";
            // 
            // txtRemindWorkingLong
            // 
            resources.ApplyResources(this.txtRemindWorkingLong, "txtRemindWorkingLong");
            this.txtRemindWorkingLong.Name = "txtRemindWorkingLong";
            // 
            // lblRemindEveryMins
            // 
            resources.ApplyResources(this.lblRemindEveryMins, "lblRemindEveryMins");
            this.lblRemindEveryMins.Name = "lblRemindEveryMins";
            // 
            // txtRemindEveryMins
            // 
            resources.ApplyResources(this.txtRemindEveryMins, "txtRemindEveryMins");
            this.txtRemindEveryMins.Name = "txtRemindEveryMins";
            // 
            // chkRemindLate
            // 
            resources.ApplyResources(this.chkRemindLate, "chkRemindLate");
            this.chkRemindLate.Name = "chkRemindLate";
            this.chkRemindLate.Properties.Caption = resources.GetString("chkRemindLate.Properties.Caption");
            this.chkRemindLate.CheckedChanged += new System.EventHandler(this.chkRemindLate_CheckedChanged);
            // 
            // chkRemindTaskTooLong
            // 
            resources.ApplyResources(this.chkRemindTaskTooLong, "chkRemindTaskTooLong");
            this.chkRemindTaskTooLong.Name = "chkRemindTaskTooLong";
            this.chkRemindTaskTooLong.Properties.Caption = resources.GetString("chkRemindTaskTooLong.Properties.Caption");
            this.chkRemindTaskTooLong.CheckedChanged += new System.EventHandler(this.chkRemindTaskTooLong_CheckedChanged);
            // 
            // chkRemindEveryMins
            // 
            resources.ApplyResources(this.chkRemindEveryMins, "chkRemindEveryMins");
            this.chkRemindEveryMins.Name = "chkRemindEveryMins";
            this.chkRemindEveryMins.Properties.Caption = resources.GetString("chkRemindEveryMins.Properties.Caption");
            this.chkRemindEveryMins.CheckedChanged += new System.EventHandler(this.chkRemindEveryMins_CheckedChanged);
            // 
            // tabUpdate
            // 
            this.tabUpdate.Controls.Add(this.updatesNotClickOnce);
            this.tabUpdate.Controls.Add(this.chkAutomaticUpdates);
            this.tabUpdate.Controls.Add(this.gbAutomaticUpdates);
            resources.ApplyResources(this.tabUpdate, "tabUpdate");
            this.tabUpdate.Name = "tabUpdate";
            // 
            // updatesNotClickOnce
            // 
            resources.ApplyResources(this.updatesNotClickOnce, "updatesNotClickOnce");
            this.updatesNotClickOnce.Name = "updatesNotClickOnce";
            // 
            // chkAutomaticUpdates
            // 
            resources.ApplyResources(this.chkAutomaticUpdates, "chkAutomaticUpdates");
            this.chkAutomaticUpdates.Name = "chkAutomaticUpdates";
            this.chkAutomaticUpdates.Properties.Caption = resources.GetString("chkAutomaticUpdates.Properties.Caption");
            this.chkAutomaticUpdates.CheckedChanged += new System.EventHandler(this.chkAutomaticUpdates_CheckedChanged);
            // 
            // gbAutomaticUpdates
            // 
            resources.ApplyResources(this.gbAutomaticUpdates, "gbAutomaticUpdates");
            this.gbAutomaticUpdates.Controls.Add(this.chkUpdateInstall);
            this.gbAutomaticUpdates.Controls.Add(this.chkUpdateEvery);
            this.gbAutomaticUpdates.Controls.Add(this.chkUpdateAtLaunch);
            this.gbAutomaticUpdates.Controls.Add(this.cmbUpdateEvery);
            this.gbAutomaticUpdates.Name = "gbAutomaticUpdates";
            this.gbAutomaticUpdates.TabStop = false;
            // 
            // chkUpdateInstall
            // 
            resources.ApplyResources(this.chkUpdateInstall, "chkUpdateInstall");
            this.chkUpdateInstall.Name = "chkUpdateInstall";
            this.chkUpdateInstall.Properties.Caption = resources.GetString("chkUpdateInstall.Properties.Caption");
            // 
            // chkUpdateEvery
            // 
            resources.ApplyResources(this.chkUpdateEvery, "chkUpdateEvery");
            this.chkUpdateEvery.Name = "chkUpdateEvery";
            this.chkUpdateEvery.Properties.Caption = resources.GetString("chkUpdateEvery.Properties.Caption");
            this.chkUpdateEvery.CheckedChanged += new System.EventHandler(this.chkUpdateEvery_CheckedChanged);
            // 
            // chkUpdateAtLaunch
            // 
            resources.ApplyResources(this.chkUpdateAtLaunch, "chkUpdateAtLaunch");
            this.chkUpdateAtLaunch.Name = "chkUpdateAtLaunch";
            this.chkUpdateAtLaunch.Properties.Caption = resources.GetString("chkUpdateAtLaunch.Properties.Caption");
            this.chkUpdateAtLaunch.CheckedChanged += new System.EventHandler(this.chkUpdateAtLaunch_CheckedChanged);
            // 
            // cmbUpdateEvery
            // 
            resources.ApplyResources(this.cmbUpdateEvery, "cmbUpdateEvery");
            this.cmbUpdateEvery.Name = "cmbUpdateEvery";
            this.cmbUpdateEvery.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbUpdateEvery.Properties.Buttons"))))});
            this.cmbUpdateEvery.Properties.Items.AddRange(new object[] {
            resources.GetString("cmbUpdateEvery.Properties.Items"),
            resources.GetString("cmbUpdateEvery.Properties.Items1"),
            resources.GetString("cmbUpdateEvery.Properties.Items2"),
            resources.GetString("cmbUpdateEvery.Properties.Items3")});
            this.cmbUpdateEvery.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // settingsError
            // 
            this.settingsError.ContainerControl = this;
            resources.ApplyResources(this.settingsError, "settingsError");
            // 
            // edtGapAdjacentTasks
            // 
            resources.ApplyResources(this.edtGapAdjacentTasks, "edtGapAdjacentTasks");
            this.edtGapAdjacentTasks.Name = "edtGapAdjacentTasks";
            this.edtGapAdjacentTasks.Properties.Appearance.Options.UseTextOptions = true;
            this.edtGapAdjacentTasks.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.HelpButton = true;
            this.Name = "SettingsForm";
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkRestoreDatabase.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRestoreMainWindow.Properties)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboCurrencyFormatter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbUiLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboDateTimeFormatter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbHelpLanguage.Properties)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkRememberLastDatabaseAlways.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMaxRecentDatabases.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMaxRecentlyUsedDatabases.Properties)).EndInit();
            this.tabWindows.ResumeLayout(false);
            this.gbMainWindow.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkAlwaysStartMinimized.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMinimizeOnClose.Properties)).EndInit();
            this.gbStatistics.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkCreationTimeSummary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDropDownCalStats.Properties)).EndInit();
            this.gbActivitiesRec.ResumeLayout(false);
            this.gbActivitiesRec.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkWiTotalPanel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWiTotalSts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDropDownCal.Properties)).EndInit();
            this.tabDatabase.ResumeLayout(false);
            this.gbStatusBar.ResumeLayout(false);
            this.gbStatusBar.PerformLayout();
            this.gbDatabaseClose.ResumeLayout(false);
            this.gbDatabaseClose.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmdActionSysDownRunTask.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdActionAppExitRunTask.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdActionDbCloseRunTask.Properties)).EndInit();
            this.gbDatabaseOpen.ResumeLayout(false);
            this.gbDatabaseOpen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkOpenShared.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDbOpenRestoreWindows.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDbOpenWarnMinutes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDbOpenWarnRunning.Properties)).EndInit();
            this.tabFormats.ResumeLayout(false);
            this.gbLabourValue.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkLabourValueNotification.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLabourValueTaskbar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLabourValueTaskController.Properties)).EndInit();
            this.gbFormatActivities.ResumeLayout(false);
            this.gbFormatActivities.PerformLayout();
            this.tabTaskProjects.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sspInvoicedFromProject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sspRateFromProject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sspEvidenceFromTask.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sspDescriptionFromTask.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sspInvoicedFromTask.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sspRateFromTask.Properties)).EndInit();
            this.gbShortestActivity.ResumeLayout(false);
            this.gbShortestActivity.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDbShortestAskBeforeDelete.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbShortest.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShortestTask.Properties)).EndInit();
            this.gbReviewActivity.ResumeLayout(false);
            this.gbReviewActivity.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkReviewAfterWortkItems.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReviewAfterTaskTree.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReviewAfterSysTray.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReviewAfterJobPad.Properties)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabConfirm.ResumeLayout(false);
            this.gbConfirmStartCont.ResumeLayout(false);
            this.gbConfirmStartCont.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkRestartWorkitemMC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkStartTaskContMC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbRestartWorkitemMins.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRestartWorkitemWarn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbStartTaskContMins.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkStartTaskContWarn.Properties)).EndInit();
            this.gbConfirmations.ResumeLayout(false);
            this.gbConfirmations.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAskJobCancel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAskDelActivity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAskDelTask.Properties)).EndInit();
            this.tabQuantum.ResumeLayout(false);
            this.gbQuantum.ResumeLayout(false);
            this.gbQuantum.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbQuantumDescriptor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimeQuantum.Properties)).EndInit();
            this.tabSysTray.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboPolicyIconDoubleClick.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMaintainQuickTasks.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAdvancedThumbnailPreview.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMaintainStartContinuously.Properties)).EndInit();
            this.gbSysTray.ResumeLayout(false);
            this.gbSysTray.PerformLayout();
            this.gbBalloonReminders.ResumeLayout(false);
            this.gbBalloonReminders.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemindWorkingLong.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemindEveryMins.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemindLate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemindTaskTooLong.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemindEveryMins.Properties)).EndInit();
            this.tabUpdate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomaticUpdates.Properties)).EndInit();
            this.gbAutomaticUpdates.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkUpdateInstall.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUpdateEvery.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUpdateAtLaunch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbUpdateEvery.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtGapAdjacentTasks.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Returns the help topic for the selected tab. The tab with notification-area and reminder
        /// options maps to SettingsPolicies, and an unmatched tab defers to the base dialog.
        /// </summary>
        protected override BelsavoHelpId HelpContextId()
        {
            if (tabControl.SelectedTab == tabGeneral) return BelsavoHelpId.SettingsGeneral;
            if (tabControl.SelectedTab == tabFormats) return BelsavoHelpId.SettingsData;
            if (tabControl.SelectedTab == tabDatabase) return BelsavoHelpId.SettingsDatabase;
            if (tabControl.SelectedTab == tabSysTray) return BelsavoHelpId.SettingsPolicies;
            if (tabControl.SelectedTab == tabConfirm) return BelsavoHelpId.SettingsMessages;
            if (tabControl.SelectedTab == tabQuantum) return BelsavoHelpId.SettingsQuantum;
            if (tabControl.SelectedTab == tabWindows) return BelsavoHelpId.SettingsWindows;
            if (tabControl.SelectedTab == tabUpdate) return BelsavoHelpId.SettingsUpdates;
            if (tabControl.SelectedTab == tabTaskProjects) return BelsavoHelpId.SettingsProjects;
            return base.HelpContextId();
        }

        /// <summary>
        /// Re-syncs the warning minutes combo whenever its check box changes.
        /// </summary>
        private void chkDbOpenWarnRunning_CheckedChanged(object sender, EventArgs e)
        {
            AdjustDbOpen();
        }

        private void chkShortestTask_CheckedChanged(object sender, EventArgs e)
        {
            AdjustShortestActivity(); 
        }

        /// <summary>
        /// The threshold box, its label and the ask-before-delete box are usable only while the
        /// shortest-task option is on. Their values are kept, and the threshold is still parsed on
        /// save.
        /// </summary>
        private void AdjustShortestActivity()
        {
            tbShortest.Enabled = chkShortestTask.Checked;
            lblShortestSec.Enabled = chkShortestTask.Checked;
            chkDbShortestAskBeforeDelete.Enabled = chkShortestTask.Checked; 
        }

        /// <summary>
        /// Not among the Adjust calls at the end of LoadSettings. It runs from the check box
        /// handler, and LoadSettings disables the box itself for the unchecked case.
        /// </summary>
        private void AdjustMaxRecentlyUsedDatabases()
        {
            tbMaxRecentDatabases.Enabled = chkMaxRecentlyUsedDatabases.Checked;
        }

        /// <summary>
        /// The minutes box follows its warning check box; SaveSettings reads it either way.
        /// </summary>
        private void AdjustStartTaskContWarner()
        {
            tbStartTaskContMins.Enabled = chkStartTaskContWarn.Checked;
        }

        private void AdjustRestartWorkItemWarner()
        {
            tbRestartWorkitemMins.Enabled = chkRestartWorkitemWarn.Checked;
        }

        /// <summary>
        /// Without an installation reported by UpdateCenter, both the master check box and the
        /// option group are disabled whatever their saved values. With one, the group follows the
        /// master check box. The check states are saved in either case.
        /// </summary>
        private void AdjustAutomaticUpdates()
        {
            bool isInstalled = UpdateCenter.IsInstalled;
            chkAutomaticUpdates.Enabled = isInstalled;
            if (!isInstalled)
            {
                gbAutomaticUpdates.Enabled = false;
            }
            else
            {
                gbAutomaticUpdates.Enabled = chkAutomaticUpdates.Checked;
            }
        }

        private void AdjustUpdatesCheckEvery()
        {
            cmbUpdateEvery.Enabled = chkUpdateEvery.Checked;
        }

        /// <summary>
        /// A validation failure leaves the dialog open on the tab VerifyDialog selected; only
        /// success sets DialogResult.OK and closes the dialog.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!VerifyDialog())
            {
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Runs every validator first, so each invalid field gets marked through settingsError. It
        /// then selects the tab of the first failure in a fixed order: general, windows, database,
        /// formats, confirmations, task projects, notification area. Example: with both a bad
        /// reminder interval and a bad gap value, the windows tab is shown, and the reminder error
        /// surfaces only after the gap is corrected.
        /// </summary>
        private bool VerifyDialog()
        {
            bool maxRecentDatabasesOk = CyroRo.UiValidator.SettingMaxRecentDatabases(settingsError, tbMaxRecentDatabases, lblMaxRecentDatabases);
            bool dbOpenWarnMinutesOk = CyroRo.UiValidator.SettingRunningTask(settingsError, cmbDbOpenWarnMinutes, lblDbOpenWarnMinutes);
            bool shortestActivityOk = CyroRo.UiValidator.SettingShortestAct(settingsError, tbShortest, lblShortestSec);
            bool remindEveryMinsOk = CyroRo.UiValidator.SettingReminderEveryMins(settingsError, txtRemindEveryMins, lblRemindEveryMins);
            bool remindTooLongOk = CyroRo.UiValidator.SettingReminderTooLong(settingsError, txtRemindWorkingLong, lblRemindWorkingLong);
            // These two validators also receive the state of their warning check box, unlike the
            // others.
            bool startTaskContOk = CyroRo.UiValidator.SettingStartTaskCont(settingsError, tbStartTaskContMins, lblStartTaskContMins, chkStartTaskContWarn.Checked);
            bool restartWorkItemOk = CyroRo.UiValidator.SettingRestartWorkitem(settingsError, tbRestartWorkitemMins, lblRestartWorkitemMins, chkRestartWorkitemWarn.Checked);
            bool gapAdjacentTasksOk = CyroRo.UiValidator.SettingGapAdjacentTask(settingsError, edtGapAdjacentTasks, lblAdjacentTask);
            // Uses & rather than && so all eight duration controls validate even after one of them
            // fails.
            bool durationFormatsOk = (
                df1Tasks.ValidateDurationControl() &
                df2WorkItems.ValidateDurationControl() &
                df3WorkItemsSts.ValidateDurationControl() &
                df4TaskController.ValidateDurationControl() &
                df5Taskbar.ValidateDurationControl() &
                df6Export.ValidateDurationControl() &
                df7NotificationArea.ValidateDurationControl() &
                df8WorkItemsTotalPanel.ValidateDurationControl()
                );

            // To show any error messages, we need to make sure the affected
            // tab is going to be selected.
            if (!maxRecentDatabasesOk)
            {
                // The first failing group wins, and the later flags are not consulted for the tab
                // choice.
                tabControl.SelectedTab = tabGeneral;
                return false;
            }

            if (!gapAdjacentTasksOk)
            {
                // The gui tab
                tabControl.SelectedTab = tabWindows;
                return false;
            }

            if (!dbOpenWarnMinutesOk)
            {
                // The database tab
                tabControl.SelectedTab = tabDatabase;
                return false;
            }

            if (!durationFormatsOk)
            {
                tabControl.SelectedTab = tabFormats;
                return false;
            }

            // A failure in either confirmation minutes field shows the confirmations tab.
            if (!startTaskContOk || !restartWorkItemOk)
            {
                tabControl.SelectedTab = tabConfirm;
                return false;
            }

            if (!shortestActivityOk)
            {
                tabControl.SelectedTab = tabTaskProjects;
                return false;
            }

            // Either reminder minutes field failing shows the tab holding the reminders.
            if (!remindEveryMinsOk || !remindTooLongOk)
            {
                tabControl.SelectedTab = tabSysTray;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Any selection change shows lblLangChangeAtStartUp, including a change made by
        /// LoadSettings.
        /// </summary>
        private void cmbUiLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblLangChangeAtStartUp.Visible = true;
        }

        private void chkRemindEveryMins_CheckedChanged(object sender, EventArgs e)
        {
            AdjustReminderEveryMins();
        }

        private void chkRemindTaskTooLong_CheckedChanged(object sender, EventArgs e)
        {
            AdjustReminderTooLong();
        }

        private void chkRemindLate_CheckedChanged(object sender, EventArgs e)
        {
            AdjustReminderTooLate();
        }

        private void chkMaxRecentlyUsedDatabases_CheckedChanged(object sender, EventArgs e)
        {
            AdjustMaxRecentlyUsedDatabases();
        }

        private void chkStartTaskContWarn_CheckedChanged(object sender, EventArgs e)
        {
            AdjustStartTaskContWarner();
        }

        private void chkRestartWorkitemWarn_CheckedChanged(object sender, EventArgs e)
        {
            AdjustRestartWorkItemWarner();
        }

        /// <summary>
        /// The three formula radios and the quantum combo all rebuild the descriptor. A radio fires
        /// both when cleared and when set, which only repeats the same computation.
        /// </summary>
        private void radioCalcStarted_CheckedChanged(object sender, EventArgs e)
        {
            AdjustQuantumDescriptor();
        }

        /// <summary>
        /// Builds the read-only description from the current combo index and formula radios via
        /// PolicyQuantumDescriptor, so it reflects choices that are not yet saved.
        /// </summary>
        private void AdjustQuantumDescriptor()
        {
            Config.Specific.PolicyTimeQuantum quantum = GetTimeQuantum();
            Config.Specific.PolicyQuantumFormula formula = GetQuantumFormula();
            tbQuantumDescriptor.Text = PolicyQuantumDescriptor.ToString(quantum, formula);
        }

        private void radioCalcRound_CheckedChanged(object sender, EventArgs e)
        {
            AdjustQuantumDescriptor();
        }

        private void radioCalcWhole_CheckedChanged(object sender, EventArgs e)
        {
            AdjustQuantumDescriptor();
        }

        private void cmbTimeQuantum_SelectedIndexChanged(object sender, EventArgs e)
        {
            AdjustQuantumDescriptor();
        }

        private void chkAutomaticUpdates_CheckedChanged(object sender, EventArgs e)
        {
            AdjustAutomaticUpdates();
        }

        /// <summary>
        /// Turning off periodic checks forces the at-launch check on. That may raise
        /// chkUpdateAtLaunch_CheckedChanged, which sees the box checked and does nothing.
        /// </summary>
        private void chkUpdateEvery_CheckedChanged(object sender, EventArgs e)
        {
            if (!chkUpdateEvery.Checked)
            {
                chkUpdateAtLaunch.Checked = true;
            }
            AdjustUpdatesCheckEvery();
        }

        /// <summary>
        /// Mirror rule: clearing the at-launch check turns periodic checking back on, so together
        /// the two handlers stop the user from clearing both boxes.
        /// </summary>
        private void chkUpdateAtLaunch_CheckedChanged(object sender, EventArgs e)
        {
            if (!chkUpdateAtLaunch.Checked)
            {
                // Freq and Atlaunch cannot be both off. Force correct user tampering
                chkUpdateEvery.Checked = true;
            }
        }

        private void tbPresence_CheckedChanged(object sender, EventArgs e)
        {
            AdjustPolicyPresenceRestartIcon();
        }

        /// <summary>
        /// Compares the presence chosen on the radios with CoreCtx.TaskbarPresenceRunning. For
        /// example, running with Taskbar and choosing SysTrayOnly shows the indicator, and choosing
        /// Taskbar again hides it.
        /// </summary>
        private void AdjustPolicyPresenceRestartIcon()
        {
            taskbarPolicyRestartIndicator.Visible = (CoreCtx.TaskbarPresenceRunning != GetTaskbarPresencePolicyFromButtons());
        }

        private void lvWiColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateWiButtonStatus();
        }

        private void btnWiColumnUp_Click(object sender, EventArgs e)
        {
            moveWiColumn(-1);
        }

        private void btnWiColumnDown_Click(object sender, EventArgs e)
        {
            moveWiColumn(+1);
        }

        /// <summary>
        /// Down needs a selection that is not the last item, and Up needs a selection after the
        /// first. With four items, index 3 disables Down, index 0 disables Up, and no selection
        /// (-1) disables both.
        /// </summary>
        private void updateWiButtonStatus()
        {
            int i = lvWiColumns.SelectedIndex;
            btnWiColumnDown.Enabled = i >= 0 && i < lvWiColumns.Items.Count - 1;
            btnWiColumnUp.Enabled = i > 0;
        }

        /// <summary>
        /// Moves the selected column one place by removing and reinserting the same proxy. The
        /// check state is saved first because RemoveAt drops it. Example: with three items and
        /// index 0 selected, step +1 moves the item to index 1; at index 2, step +1 gives 3, which
        /// is out of range, so nothing moves. The buttons are refreshed either way.
        /// </summary>
        private void moveWiColumn(int step)
        {
            int i1 = lvWiColumns.SelectedIndex;
            int i2 = i1 + step;
            if (i1 != -1 && i2 >= 0 && i2 < lvWiColumns.Items.Count)
            {
                var a = lvWiColumns.Items[i1];
                bool c = lvWiColumns.GetItemChecked(i1);

                lvWiColumns.Items.RemoveAt(i1);
                lvWiColumns.Items.Insert(i2, a);
                lvWiColumns.SetItemChecked(i2, c);

                // Reselecting the moved item lets repeated clicks keep moving the same column.
                lvWiColumns.SelectedIndex = i2;
            }
            updateWiButtonStatus();
        }

        /// <summary>
        /// Builds the column list in the list box's current order, pairing each proxy's Id with the
        /// check state at the same position. The counter tracks that position because foreach gives
        /// no index.
        /// </summary>
        private List<WiColumnInfoVis> getWiColumns()
        {
            List<WiColumnInfoVis> ltr = new List<WiColumnInfoVis>();
            int i = 0;
            foreach (WiColumnInfoProxy p in this.lvWiColumns.Items)
            {
                ltr.Add(new WiColumnInfoVis(p.Id, this.lvWiColumns.GetItemChecked(i)));
                i += 1;
            }
            return ltr;
        }

        /// <summary>
        /// The rate source is either the reference task or the project. Checking one box clears the
        /// other, while clearing one leaves the other as it is, so both may be off.
        /// </summary>
        private void sspRateFromTask_CheckedChanged(object sender, EventArgs e)
        {
            if (sspRateFromTask.Checked)
            {
                sspRateFromProject.Checked = false;
            }
        }

        private void sspRateFromProject_CheckedChanged(object sender, EventArgs e)
        {
            if (sspRateFromProject.Checked)
            {
                sspRateFromTask.Checked = false;
            }
        }

        /// <summary>
        /// The invoiced source keeps the same exclusivity.
        /// </summary>
        private void sspInvoicedFromTask_CheckedChanged(object sender, EventArgs e)
        {
            if (sspInvoicedFromTask.Checked)
            {
                sspInvoicedFromProject.Checked = false;
            }
        }

        private void sspInvoicedFromProject_CheckedChanged(object sender, EventArgs e)
        {
            if (sspInvoicedFromProject.Checked)
            {
                sspInvoicedFromTask.Checked = false;
            }
        }

        /// <summary>
        /// List item that wraps a WiColumnInfoVis so the CheckedListBox shows a localized column
        /// name. Only the Id is used again when saving; visibility lives in the list box's check
        /// state instead.
        /// </summary>
        private class WiColumnInfoProxy
        {
            private WiColumnInfoVis clmInfo;
            private string clmName;
            public WiColumnInfoProxy(WiColumnInfoVis clmInfo)
            {
                this.clmInfo = clmInfo;
            }

            public WiColumnId Id
            {
                get
                {
                    return clmInfo.Id;
                }
            }

            public override string ToString()
            {
                if (clmName == null)
                {
                    // The name is looked up once, under the key "ClmName" followed by the Id's
                    // enum name, and then cached. When no resource has that key, GetString returns
                    // null, so the lookup repeats on the next call.
                    clmName = WiColumnNameResx.ResourceManager.GetString("ClmName" + clmInfo.Id.ToString());
                }
                return clmName;
            }
        }

    }
}
