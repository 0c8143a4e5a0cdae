/*
 * Gives the rest of the program one static path to its settings: each property getter reads, and
 * each setter assigns, the Value of a matching entry in one of three groups held by
 * CoreCtx.Config, named User, Virtual and Database. Nested static classes sort the settings by
 * topic, but the group behind a property does not follow the topic, so one topic can mix entries
 * from different groups. Methods holds the calls that act on whole groups: SaveUser and
 * SaveVirtual on CoreCtx.Config, and Load, Save and NeedsSaving on its Database group. Except for
 * the null check in SaveVirtualConfiguration, every member dereferences CoreCtx.Config directly,
 * so it must be set before any of them is used.
 */
using System;

namespace CyroRo.Apps.Config {
    /// <summary>
    /// Holds no fields. Each property goes through to CoreCtx.Config on every access, so nothing is
    /// cached here and a value changed elsewhere shows up on the next read.
    /// </summary>
    public static class ConfigProxy {
        #region Window configurations
        /// <summary>
        /// Window settings come from three groups. Main, HelpWindow and the column widths are read
        /// from Virtual, JobPad, TasksPrv and WorkItemsPrv from Database, and WorkItemsClmVisCls
        /// from User. Moving one of them to another group means editing both its getter and its
        /// setter.
        /// </summary>
        public static class Window {
            public static Specific.CvWindow Main {
                get { return CoreCtx.Config.Virtual.WindowMain.Value; }
                set { CoreCtx.Config.Virtual.WindowMain.Value = value; }
            }

            public static Specific.CvHelpWindow HelpWindow {
                get { return CoreCtx.Config.Virtual.WindowHelpWindow.Value; }
                set { CoreCtx.Config.Virtual.WindowHelpWindow.Value = value; }
            }

            /// <summary>
            /// Held in CoreCtx.Config.Database, the same object that LoadDatabaseConfiguration and
            /// SaveDatabaseConfiguration call Load and Save on, unlike Main above, which is held in
            /// Virtual.
            /// </summary>
            public static Specific.CvWindow JobPad {
                get { return CoreCtx.Config.Database.WindowJobPad.Value; }
                set { CoreCtx.Config.Database.WindowJobPad.Value = value; }
            }

            public static Specific.CvWindowTasks TasksPrv {
                get { return CoreCtx.Config.Database.WindowTasksPrv.Value; }
                set { CoreCtx.Config.Database.WindowTasksPrv.Value = value; }
            }

            public static Specific.CvWindowWorkItems WorkItemsPrv {
                get { return CoreCtx.Config.Database.WindowWorkItemsPrv.Value; }
                set { CoreCtx.Config.Database.WindowWorkItemsPrv.Value = value; }
            }

            /// <summary>
            /// Getter only, as for WorkItemsClmVisCls below: callers get the stored object but
            /// cannot swap in another one through this class.
            /// </summary>
            public static Specific.CvWiColumnsWidth WorkItemsClmWidth => CoreCtx.Config.Virtual.WindowWorkItemsClmWidth.Value;

            /// <summary>
            /// Read from the User group, while the widths beside it come from Virtual.
            /// </summary>
            public static Specific.CvWiColumnsVisCls WorkItemsClmVisCls => CoreCtx.Config.User.WindowWorkItemsClmVisCls.Value;

            /// <summary>
            /// Every Gui entry is in the User group.
            /// </summary>
            public static class Gui {
                public static bool MainMinimizeOnClose {
                    get { return CoreCtx.Config.User.WindowGuiMainMinimizeOnClose.Value; }
                    set { CoreCtx.Config.User.WindowGuiMainMinimizeOnClose.Value = value; }
                }

                public static bool AlwaysStartMinimized {
                    get { return CoreCtx.Config.User.WindowGuiAlwaysStartMinimized.Value; }
                    set { CoreCtx.Config.User.WindowGuiAlwaysStartMinimized.Value = value; }
                }

                public static bool WorkItemsDropDownCalendar {
                    get { return CoreCtx.Config.User.WindowGuiWorkItemsDropDownCalendar.Value; }
                    set { CoreCtx.Config.User.WindowGuiWorkItemsDropDownCalendar.Value = value; }
                }

                public static bool WorkItemsTotalSts {
                    get { return CoreCtx.Config.User.WindowGuiWorkItemsTotalSts.Value; }
                    set { CoreCtx.Config.User.WindowGuiWorkItemsTotalSts.Value = value; }
                }

                public static bool WorkItemsTotalPanel {
                    get { return CoreCtx.Config.User.WindowGuiWorkItemsTotalPanel.Value; }
                    set { CoreCtx.Config.User.WindowGuiWorkItemsTotalPanel.Value = value; }
                }

                public static bool TasksDropDownCalendar {
                    get { return CoreCtx.Config.User.WindowGuiTasksDropDownCalendar.Value; }
                    set { CoreCtx.Config.User.WindowGuiTasksDropDownCalendar.Value = value; }
                }

                public static bool TaskCreateTimeOnStatus {
                    get { return CoreCtx.Config.User.WindowGuiTaskCreateTimeOnStatus.Value; }
                    set { CoreCtx.Config.User.WindowGuiTaskCreateTimeOnStatus.Value = value; }
                }

                /// <summary>
                /// Being a ushort, it holds 0 to 65535 and takes no negative value without an
                /// explicit cast. In an unchecked context, (ushort)-1 wraps to 65535.
                /// </summary>
                public static ushort TaskControlAdjacentMinutes {
                    get { return CoreCtx.Config.User.WindowGuiTaskControlAdjacentMinutes.Value; }
                    set { CoreCtx.Config.User.WindowGuiTaskControlAdjacentMinutes.Value = value; }
                }
            }
        }
        #endregion

        #region Policies configurations
        /// <summary>
        /// Every policy here is a User entry. The three RunningTask properties share
        /// PolicyRunningTask, so closing the database, exiting and shutting down can each get a
        /// different one of its five members.
        /// </summary>
        public static class Policies {
            public static Specific.PolicyRunningTask RunningTaskCloseDb {
                get { return CoreCtx.Config.User.PoliciesRunningTaskCloseDb.Value; }
                set { CoreCtx.Config.User.PoliciesRunningTaskCloseDb.Value = value; }
            }

            public static Specific.PolicyRunningTask RunningTaskExitApp {
                get { return CoreCtx.Config.User.PoliciesRunningTaskExitApp.Value; }
                set { CoreCtx.Config.User.PoliciesRunningTaskExitApp.Value = value; }
            }

            public static Specific.PolicyRunningTask RunningTaskShutDown {
                get { return CoreCtx.Config.User.PoliciesRunningTaskShutDown.Value; }
                set { CoreCtx.Config.User.PoliciesRunningTaskShutDown.Value = value; }
            }

            /// <summary>
            /// ShortJob and ShortJobThreshold are separate entries. The threshold is a ushort, 0 to
            /// 65535, and this class passes both through unchanged without tying one to the other.
            /// </summary>
            public static Specific.PolicyShortJob ShortJob {
                get { return CoreCtx.Config.User.PoliciesShortJob.Value; }
                set { CoreCtx.Config.User.PoliciesShortJob.Value = value; }
            }

            public static ushort ShortJobThreshold {
                get { return CoreCtx.Config.User.PoliciesShortJobThreshold.Value; }
                set { CoreCtx.Config.User.PoliciesShortJobThreshold.Value = value; }
            }

            /// <summary>
            /// Ceil is member 0 of PolicyQuantumFormula, so default(PolicyQuantumFormula) is Ceil.
            /// </summary>
            public static Specific.PolicyQuantumFormula QuantumFormula {
                get { return CoreCtx.Config.User.PoliciesQuantumFormula.Value; }
                set { CoreCtx.Config.User.PoliciesQuantumFormula.Value = value; }
            }

            public static Specific.PolicyTimeQuantum TimeQuantum {
                get { return CoreCtx.Config.User.PoliciesTimeQuantum.Value; }
                set { CoreCtx.Config.User.PoliciesTimeQuantum.Value = value; }
            }
            
            public static Specific.PolicyTaskbarPresence TaskbarPresenceConfigured {
                get { return CoreCtx.Config.User.PoliciesTaskbarPresenceConfigured.Value; }
                set { CoreCtx.Config.User.PoliciesTaskbarPresenceConfigured.Value = value; }
            }

            /// <summary>
            /// Rate and invoiced use the same enum (Never, NotModified, Always) but are stored as
            /// two independent entries, so each can take a different value.
            /// </summary>
            public static Specific.PolicyTaskToFollowProject TaskRateFollowProject {
                get { return CoreCtx.Config.User.PoliciesTaskRateFollowProject.Value; }
                set { CoreCtx.Config.User.PoliciesTaskRateFollowProject.Value = value; }
            }

            public static Specific.PolicyTaskToFollowProject TaskInvoicedFollowProject {
                get { return CoreCtx.Config.User.PoliciesTaskInvoicedFollowProject.Value; }
                set { CoreCtx.Config.User.PoliciesTaskInvoicedFollowProject.Value = value; }
            }

            /// <summary>
            /// The four StartSameProjectInit properties each hold their own
            /// PolicyCopyPropertiesFrom. Each of the four can therefore name a different source, or
            /// DoNotCopy, independently of the other three.
            /// </summary>
            public static Specific.PolicyCopyPropertiesFrom StartSameProjectInitRate {
                get { return CoreCtx.Config.User.PoliciesStartSameProjectInitRate.Value; }
                set { CoreCtx.Config.User.PoliciesStartSameProjectInitRate.Value = value; }
            }

            public static Specific.PolicyCopyPropertiesFrom StartSameProjectInitInvoiced {
                get { return CoreCtx.Config.User.PoliciesStartSameProjectInitInvoiced.Value; }
                set { CoreCtx.Config.User.PoliciesStartSameProjectInitInvoiced.Value = value; }
            }

            public static Specific.PolicyCopyPropertiesFrom StartSameProjectInitDescription {
                get { return CoreCtx.Config.User.PoliciesStartSameProjectInitDescription.Value; }
                set { CoreCtx.Config.User.PoliciesStartSameProjectInitDescription.Value = value; }
            }

            public static Specific.PolicyCopyPropertiesFrom StartSameProjectInitEvidence {
                get { return CoreCtx.Config.User.PoliciesStartSameProjectInitEvidence.Value; }
                set { CoreCtx.Config.User.PoliciesStartSameProjectInitEvidence.Value = value; }
            }

        }
        #endregion

        #region Confirmations configurations
        /// <summary>
        /// All confirmation settings are User entries. The delete and cancel ones use enums whose
        /// member 0 is AlwaysAsk, so that is each enum's default value.
        /// </summary>
        public static class Confirmations {
            /// <summary>
            /// PolicyDeleteTask has a third member, AskIfBusy, that PolicyDeleteWorkItem and
            /// PolicyCancelJob lack, so the two delete settings cannot share one enum.
            /// </summary>
            public static Specific.PolicyDeleteTask DeleteTask {
                get { return CoreCtx.Config.User.ConfirmationsDeleteTask.Value; }
                set { CoreCtx.Config.User.ConfirmationsDeleteTask.Value = value; }
            }

            public static Specific.PolicyDeleteWorkItem DeleteWorkItem {
                get { return CoreCtx.Config.User.ConfirmationsDeleteWorkItem.Value; }
                set { CoreCtx.Config.User.ConfirmationsDeleteWorkItem.Value = value; }
            }

            public static Specific.PolicyCancelJob CancelJob {
                get { return CoreCtx.Config.User.ConfirmationsCancelJob.Value; }
                set { CoreCtx.Config.User.ConfirmationsCancelJob.Value = value; }
            }

            /// <summary>
            /// StartTaskCont and RestartWorkItem each come as three separate entries: an enable
            /// flag, a ushort minute count of 0 to 65535, and a message center flag. The proxy
            /// neither links nor checks them.
            /// </summary>
            public static bool StartTaskContWarningEnabled {
                get { return CoreCtx.Config.User.ConfirmationsStartTaskContWarningEnabled.Value; }
                set { CoreCtx.Config.User.ConfirmationsStartTaskContWarningEnabled.Value = value; }
            }

            public static ushort StartTaskContWarningMinutes {
                get { return CoreCtx.Config.User.ConfirmationsStartTaskContWarningMinutes.Value; }
                set { CoreCtx.Config.User.ConfirmationsStartTaskContWarningMinutes.Value = value; }
            }

            public static bool StartTaskContMessageCenter {
                get { return CoreCtx.Config.User.ConfirmationsStartTaskContMessageCenter.Value; }
                set { CoreCtx.Config.User.ConfirmationsStartTaskContMessageCenter.Value = value; }
            }

            public static bool RestartWorkItemWarningEnabled {
                get { return CoreCtx.Config.User.ConfirmationsRestartWorkItemWarningEnabled.Value; }
                set { CoreCtx.Config.User.ConfirmationsRestartWorkItemWarningEnabled.Value = value; }
            }

            public static ushort RestartWorkItemWarningMinutes {
                get { return CoreCtx.Config.User.ConfirmationsRestartWorkItemWarningMinutes.Value; }
                set { CoreCtx.Config.User.ConfirmationsRestartWorkItemWarningMinutes.Value = value; }
            }

            public static bool RestartWorkItemMessageCenter {
                get { return CoreCtx.Config.User.ConfirmationsRestartWorkItemMessageCenter.Value; }
                set { CoreCtx.Config.User.ConfirmationsRestartWorkItemMessageCenter.Value = value; }
            }

        }
        #endregion

        #region Export configurations
        /// <summary>
        /// Its only entry is kept in the Database group.
        /// </summary>
        public static class Export {
            /// <summary>
            /// The namespace is written out in full because inside this nested class the simple
            /// name Export binds to the class ConfigProxy.Export itself, so Export.CvExportCls
            /// would be looked up as a member of that class and not found.
            /// </summary>
            public static CyroRo.Apps.Config.Export.CvExportCls LastCls {
                get { return CoreCtx.Config.Database.ExportLastCls.Value; }
                set { CoreCtx.Config.Database.ExportLastCls.Value = value; }
            }
        }
        #endregion

        #region Operations configurations
        /// <summary>
        /// All three Operations entries live in the Virtual group, as do Window.Main and
        /// Updates.LastUpdateCheck.
        /// </summary>
        public static class Operations {
            /// <summary>
            /// A WorkItemCopyToClipboard flag set, so one stored value carries the row choice, the
            /// header flag and the column bits together. TotalClassic, for example, is 0xFFF5.
            /// </summary>
            public static WorkItemCopyToClipboard ClipboardCls {
                get { return CoreCtx.Config.Virtual.OperationsClipboardCls.Value; }
                set { CoreCtx.Config.Virtual.OperationsClipboardCls.Value = value; }
            }

            public static Belsavo.Apps.Defs.UI.PolicyPasteStructure PasteStructurePolicy {
                get { return CoreCtx.Config.Virtual.OperationsPasteStructurePolicy.Value; }
                set { CoreCtx.Config.Virtual.OperationsPasteStructurePolicy.Value = value; }
            }

            /// <summary>
            /// A string property, so null or any other string reaches the Virtual entry, because no
            /// check is made here.
            /// </summary>
            public static string PasteStructureSuffix {
                get { return CoreCtx.Config.Virtual.OperationsPasteStructureSuffix.Value; }
                set { CoreCtx.Config.Virtual.OperationsPasteStructureSuffix.Value = value; }
            }
        }
        #endregion

        #region Database configurations
        /// <summary>
        /// Mostly User entries. RecentDbsClassic alone is read from Virtual and has no setter.
        /// </summary>
        public static class Database {
            /// <summary>
            /// Declared int, so nothing in this class stops a zero or negative count from being
            /// stored. The same holds for DbOpenWarnMinutes.
            /// </summary>
            public static int DbMaxRecentDatabases {
                get { return CoreCtx.Config.User.DatabaseDbMaxRecentDatabases.Value; }
                set { CoreCtx.Config.User.DatabaseDbMaxRecentDatabases.Value = value; }
            }

            public static int DbOpenWarnMinutes {
                get { return CoreCtx.Config.User.DatabaseDbOpenWarnMinutes.Value; }
                set { CoreCtx.Config.User.DatabaseDbOpenWarnMinutes.Value = value; }
            }

            public static bool DbOpenWarnIfRunning {
                get { return CoreCtx.Config.User.DatabaseDbOpenWarnIfRunning.Value; }
                set { CoreCtx.Config.User.DatabaseDbOpenWarnIfRunning.Value = value; }
            }

            public static bool DbOpenRestoreWindows {
                get { return CoreCtx.Config.User.DatabaseDbOpenRestoreWindows.Value; }
                set { CoreCtx.Config.User.DatabaseDbOpenRestoreWindows.Value = value; }
            }

            /// <summary>
            /// Each of the four ReviewActivityWhenFrom flags is a separate User entry, so each
            /// source named in the property names is switched on or off on its own.
            /// </summary>
            public static bool ReviewActivityWhenFromJobPad {
                get { return CoreCtx.Config.User.DatabaseReviewActivityWhenFromJobPad.Value; }
                set { CoreCtx.Config.User.DatabaseReviewActivityWhenFromJobPad.Value = value; }
            }

            public static bool ReviewActivityWhenFromSysTray {
                get { return CoreCtx.Config.User.DatabaseReviewActivityWhenFromSysTray.Value; }
                set { CoreCtx.Config.User.DatabaseReviewActivityWhenFromSysTray.Value = value; }
            }

            public static bool ReviewActivityWhenFromTaskTree {
                get { return CoreCtx.Config.User.DatabaseReviewActivityWhenFromTaskTree.Value; }
                set { CoreCtx.Config.User.DatabaseReviewActivityWhenFromTaskTree.Value = value; }
            }

            public static bool ReviewActivityWhenFromWorkItems {
                get { return CoreCtx.Config.User.DatabaseReviewActivityWhenFromWorkItems.Value; }
                set { CoreCtx.Config.User.DatabaseReviewActivityWhenFromWorkItems.Value = value; }
            }

            public static bool PresentationAsLogicalName {
                get { return CoreCtx.Config.User.DatabasePresentationAsLogicalName.Value; }
                set { CoreCtx.Config.User.DatabasePresentationAsLogicalName.Value = value; }
            }

            /// <summary>
            /// No setter, so the list object can be read but not replaced through this proxy.
            /// </summary>
            public static Specific.CvRecentDatabases RecentDbsClassic {
                get { return CoreCtx.Config.Virtual.DatabaseRecentDbsClassic.Value; }
            }

            public static bool RememberLastDatabaseAlways {
                get { return CoreCtx.Config.User.DatabaseRememberLastDatabaseAlways.Value; }
                set { CoreCtx.Config.User.DatabaseRememberLastDatabaseAlways.Value = value; }
            }

            public static bool OpenDatabaseShared {
                get { return CoreCtx.Config.User.DatabaseOpenDatabaseShared.Value; }
                set { CoreCtx.Config.User.DatabaseOpenDatabaseShared.Value = value; }
            }
        }
        #endregion

        #region Coalescent configurations
        /// <summary>
        /// Updates mixes groups. The four switches and the frequency are User entries, while
        /// LastUpdateCheck is held in Virtual.
        /// </summary>
        public static class Updates {
            public static bool AutomationEnabled {
                get { return CoreCtx.Config.User.UpdatesAutomationEnabled.Value; }
                set { CoreCtx.Config.User.UpdatesAutomationEnabled.Value = value; }
            }

            public static bool AutomaticInstall {
                get { return CoreCtx.Config.User.UpdatesAutomaticInstall.Value; }
                set { CoreCtx.Config.User.UpdatesAutomaticInstall.Value = value; }
            }

            public static bool CheckAtLaunch {
                get { return CoreCtx.Config.User.UpdatesCheckAtLaunch.Value; }
                set { CoreCtx.Config.User.UpdatesCheckAtLaunch.Value = value; }
            }

            public static bool CheckEveryEnabled {
                get { return CoreCtx.Config.User.UpdatesCheckEveryEnabled.Value; }
                set { CoreCtx.Config.User.UpdatesCheckEveryEnabled.Value = value; }
            }

            public static Specific.PolicyUpdateFrequency CheckEveryFrequency {
                get { return CoreCtx.Config.User.UpdatesCheckEveryFrequency.Value; }
                set { CoreCtx.Config.User.UpdatesCheckEveryFrequency.Value = value; }
            }

            /// <summary>
            /// Uses DbTimeWn rather than DateTime, and sits with the Virtual entries.
            /// </summary>
            public static Soldetix.Auriga.Db.Types.DbTimeWn LastUpdateCheck {
                get { return CoreCtx.Config.Virtual.UpdatesLastUpdateCheck.Value; }
                set { CoreCtx.Config.Virtual.UpdatesLastUpdateCheck.Value = value; }
            }
        }
        #endregion

        #region Configurations methods
        /// <summary>
        /// Gathers the calls that act on CoreCtx.Config or its groups as a whole rather than on a
        /// single entry.
        /// </summary>
        public static class Methods {
            /// <summary>
            /// Lock and Unlock forward straight to CoreCtx.ConfigNtf, a different object from
            /// CoreCtx.Config. This class tracks nothing itself, so matching a Lock with an Unlock
            /// rests on the caller and on ConfigNtf.
            /// </summary>
            public static void Lock() {
                CoreCtx.ConfigNtf.Lock();
            }

            public static void Unlock() {
                CoreCtx.ConfigNtf.Unlock();
            }

            /// <summary>
            /// The folder step runs before SaveUser, so the save has a directory to write into.
            /// Unlike SaveVirtualConfiguration, this method makes no null check on CoreCtx.Config.
            /// </summary>
            public static void SaveUserConfiguration() {
                LocationManager.EnsureUserAppFolder();
                CoreCtx.Config.SaveUser();
            }

            public static void SaveVirtualConfiguration() {
                // Returns quietly when no configuration exists, so this method and VProperty.Save
                // can be called before CoreCtx.Config is set without throwing. Because the check
                // comes first, no folder is created in that case.
                if (CoreCtx.Config == null) {
                    return;
                }

                LocationManager.EnsureUserAppFolder();
                CoreCtx.Config.SaveVirtual();
            }

            /// <summary>
            /// The Exception from Database.Load is handed back as a value, not thrown, so callers
            /// must check the result. There is no try/catch here, so anything Load itself throws
            /// still propagates.
            /// </summary>
            public static Exception LoadDatabaseConfiguration(string xmlAsString) {
                return CoreCtx.Config.Database.Load(xmlAsString);
            }

            /// <summary>
            /// Whatever Save does with the builder happens on the caller's own instance, and its
            /// Exception result is returned unchanged.
            /// </summary>
            public static Exception SaveDatabaseConfiguration(System.Text.StringBuilder configXml) {
                return CoreCtx.Config.Database.Save(configXml);
            }

            /// <summary>
            /// Passes NeedsSaving straight through, so a caller can skip SaveDatabaseConfiguration
            /// when it returns false.
            /// </summary>
            public static bool DatabaseConfigurationNeedsSave() {
                return CoreCtx.Config.Database.NeedsSaving();
            }
        }
        #endregion

        #region Exportable virtual properties
        /// <summary>
        /// Save is a second name for Methods.SaveVirtualConfiguration. It shares that method's
        /// early return when CoreCtx.Config is null and its folder step.
        /// </summary>
        public static class VProperty
        {
            public static void Save()
            {
                ConfigProxy.Methods.SaveVirtualConfiguration();
            }
        }
        #endregion

        #region General configurations
        /// <summary>
        /// Every General subsection reads and writes the User group only.
        /// </summary>
        public static class General {
            #region Format subsection
            /// <summary>
            /// Eight CvDurationFmt entries, one for each place named in the property names, each
            /// set independently. The three FmtShowLabourValue flags likewise cover the task
            /// controller, taskbar and notification separately.
            /// </summary>
            public static class Fmt {
                public static Specific.CvDurationFmt FmtDurationTasks {
                    get { return CoreCtx.Config.User.GeneralFmtFmtDurationTasks.Value; }
                    set { CoreCtx.Config.User.GeneralFmtFmtDurationTasks.Value = value; }
                }

                public static Specific.CvDurationFmt FmtDurationWorkItems {
                    get { return CoreCtx.Config.User.GeneralFmtFmtDurationWorkItems.Value; }
                    set { CoreCtx.Config.User.GeneralFmtFmtDurationWorkItems.Value = value; }
                }

                public static Specific.CvDurationFmt FmtDurationWorkItemsSts {
                    get { return CoreCtx.Config.User.GeneralFmtFmtDurationWorkItemsSts.Value; }
                    set { CoreCtx.Config.User.GeneralFmtFmtDurationWorkItemsSts.Value = value; }
                }

                public static Specific.CvDurationFmt FmtDurationWorkItemsPanel {
                    get { return CoreCtx.Config.User.GeneralFmtFmtDurationWorkItemsPanel.Value; }
                    set { CoreCtx.Config.User.GeneralFmtFmtDurationWorkItemsPanel.Value = value; }
                }

                public static Specific.CvDurationFmt FmtDurationTaskController {
                    get { return CoreCtx.Config.User.GeneralFmtFmtDurationTaskController.Value; }
                    set { CoreCtx.Config.User.GeneralFmtFmtDurationTaskController.Value = value; }
                }

                public static Specific.CvDurationFmt FmtDurationExport {
                    get { return CoreCtx.Config.User.GeneralFmtFmtDurationExport.Value; }
                    set { CoreCtx.Config.User.GeneralFmtFmtDurationExport.Value = value; }
                }

                public static Specific.CvDurationFmt FmtDurationTaskbar {
                    get { return CoreCtx.Config.User.GeneralFmtFmtDurationTaskbar.Value; }
                    set { CoreCtx.Config.User.GeneralFmtFmtDurationTaskbar.Value = value; }
                }

                public static Specific.CvDurationFmt FmtDurationNotification {
                    get { return CoreCtx.Config.User.GeneralFmtFmtDurationNotification.Value; }
                    set { CoreCtx.Config.User.GeneralFmtFmtDurationNotification.Value = value; }
                }

                public static bool FmtShowLabourValueTaskController {
                    get { return CoreCtx.Config.User.GeneralFmtFmtShowLabourValueTaskController.Value; }
                    set { CoreCtx.Config.User.GeneralFmtFmtShowLabourValueTaskController.Value = value; }
                }

                public static bool FmtShowLabourValueTaskbar {
                    get { return CoreCtx.Config.User.GeneralFmtFmtShowLabourValueTaskbar.Value; }
                    set { CoreCtx.Config.User.GeneralFmtFmtShowLabourValueTaskbar.Value = value; }
                }

                public static bool FmtShowLabourValueNotification {
                    get { return CoreCtx.Config.User.GeneralFmtFmtShowLabourValueNotification.Value; }
                    set { CoreCtx.Config.User.GeneralFmtFmtShowLabourValueNotification.Value = value; }
                }
            }
            #endregion

            #region Regional settings subsection
            /// <summary>
            /// Four strings with no checking here, so null or empty values pass through to their
            /// entries unchanged.
            /// </summary>
            public static class Regional {
                public static string HelpLanguageCode {
                    get { return CoreCtx.Config.User.GeneralRegionalHelpLanguageCode.Value; }
                    set { CoreCtx.Config.User.GeneralRegionalHelpLanguageCode.Value = value; }
                }

                public static string AppLanguageCode {
                    get { return CoreCtx.Config.User.GeneralRegionalAppLanguageCode.Value; }
                    set { CoreCtx.Config.User.GeneralRegionalAppLanguageCode.Value = value; }
                }

                public static string DateTimeFormatter {
                    get { return CoreCtx.Config.User.GeneralRegionalDateTimeFormatter.Value; }
                    set { CoreCtx.Config.User.GeneralRegionalDateTimeFormatter.Value = value; }
                }

                public static string CurrencyFormatter {
                    get { return CoreCtx.Config.User.GeneralRegionalCurrencyFormatter.Value; }
                    set { CoreCtx.Config.User.GeneralRegionalCurrencyFormatter.Value = value; }
                }
            }
            #endregion

            #region Reminder configurations subsection
            /// <summary>
            /// Each Check flag sits beside a value of matching name. TooLateTime is a TimeSpan,
            /// while TooLongMins and EveryMinMins are ints, which, unlike the ushort minute
            /// settings elsewhere, can hold negative numbers.
            /// </summary>
            public static class Reminder {
                public static TimeSpan TooLateTime {
                    get { return CoreCtx.Config.User.GeneralReminderTooLateTime.Value; }
                    set { CoreCtx.Config.User.GeneralReminderTooLateTime.Value = value; }
                }

                public static int TooLongMins {
                    get { return CoreCtx.Config.User.GeneralReminderTooLongMins.Value; }
                    set { CoreCtx.Config.User.GeneralReminderTooLongMins.Value = value; }
                }

                public static int EveryMinMins {
                    get { return CoreCtx.Config.User.GeneralReminderEveryMinMins.Value; }
                    set { CoreCtx.Config.User.GeneralReminderEveryMinMins.Value = value; }
                }

                public static bool TooLateCheck {
                    get { return CoreCtx.Config.User.GeneralReminderTooLateCheck.Value; }
                    set { CoreCtx.Config.User.GeneralReminderTooLateCheck.Value = value; }
                }

                public static bool TooLongCheck {
                    get { return CoreCtx.Config.User.GeneralReminderTooLongCheck.Value; }
                    set { CoreCtx.Config.User.GeneralReminderTooLongCheck.Value = value; }
                }

                public static bool EveryMinCheck {
                    get { return CoreCtx.Config.User.GeneralReminderEveryMinCheck.Value; }
                    set { CoreCtx.Config.User.GeneralReminderEveryMinCheck.Value = value; }
                }
            }
            #endregion

            #region Restore subsection
            /// <summary>
            /// Restore.Database is a property nested inside General, not the ConfigProxy.Database
            /// class. Inside Restore, the simple name Database binds to this property.
            /// </summary>
            public static class Restore {
                public static bool MainWindow {
                    get { return CoreCtx.Config.User.GeneralRestoreMainWindow.Value; }
                    set { CoreCtx.Config.User.GeneralRestoreMainWindow.Value = value; }
                }

                public static bool Database {
                    get { return CoreCtx.Config.User.GeneralRestoreDatabase.Value; }
                    set { CoreCtx.Config.User.GeneralRestoreDatabase.Value = value; }
                }
            }
            #endregion

            #region Notification area options
            /// <summary>
            /// DoubleClickAction uses PolicyIconDoubleClick, whose member 0 is OpenMainWindow, so
            /// that is the enum's default value.
            /// </summary>
            public static class NotificationArea {
                public static bool MaintainStartContinuously {
                    get { return CoreCtx.Config.User.GeneralNotificationAreaMaintainStartContinuously.Value; }
                    set { CoreCtx.Config.User.GeneralNotificationAreaMaintainStartContinuously.Value = value; }
                }

                public static bool MaintainQuickTasks {
                    get { return CoreCtx.Config.User.GeneralNotificationAreaMaintainQuickTasks.Value; }
                    set { CoreCtx.Config.User.GeneralNotificationAreaMaintainQuickTasks.Value = value; }
                }

                public static bool AdvancedThumbnailPreview {
                    get { return CoreCtx.Config.User.GeneralNotificationAreaAdvancedThumbnailPreview.Value; }
                    set { CoreCtx.Config.User.GeneralNotificationAreaAdvancedThumbnailPreview.Value = value; }
                }

                public static Specific.PolicyIconDoubleClick DoubleClickAction {
                    get { return CoreCtx.Config.User.GeneralNotificationAreaDoubleClickAction.Value; }
                    set { CoreCtx.Config.User.GeneralNotificationAreaDoubleClickAction.Value = value; }
                }
            }
            #endregion
        }
        #endregion
    }
}
