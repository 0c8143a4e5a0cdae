/*
 * Gives the program one static place to subscribe to change notifications, grouped by source:
 * settings, update and restart state, and the info center. Each event is public to subscribe to,
 * but it is raised only through an internal Rs_ method of its group, so only this assembly can
 * raise it. Raising is synchronous: the handlers run on the raising thread, in subscription order,
 * before the Rs_ method returns.
 */
using System;

namespace CyroRo.Apps
{
    /// <summary>
    /// Application-wide events. Settings events are raised by ConfigNotifier when a setting
    /// changes; the "2" events come after FormattingCenter already follows the new culture.
    /// </summary>
    public static class CoreEvents
    {
        public static class Settings
        {
            /// <summary>
            /// A static event keeps every handler, and the object behind it, reachable until the
            /// handler is removed. A subscriber that goes away before the program ends must
            /// unsubscribe.
            /// </summary>
            public static event Action AdjacentTaskMinutes;
            public static event Action AutomaticUpdates;
            public static event Action CompilationInfoInTitle;
            public static event Action DbPresentation;
            public static event Action DropDownPickerInTasks;
            public static event Action DropDownPickerInWorkItems;
            public static event Action DurFmtTasks;
            public static event Action DurFmtTaskController;
            public static event Action DurFmtWorkItems;
            public static event Action DurFmtWorkItemsPanel;
            public static event Action DurFmtWorkItemsSts;
            public static event Action LanguageCultureForCurrencies2;
            public static event Action LanguageCultureForDates2;
            public static event Action MaintainMenuStartContinuously;
            public static event Action MaintainQuickTasks;
            public static event Action NotificationSettings;
            public static event Action NumberOfRecentDatabases;
            public static event Action PolicyIconDoubleClick;
            public static event Action TaskCreateTimeShownInStatus;
            public static event Action TaskbarPresenceConfigured;
            public static event Action ThumbnailPreview;
            public static event Action TimeQuantumDefinition;
            public static event Action WiShowTotalsPanel;
            public static event Action WorkItemColumns;

            /// <summary>
            /// The ?. reads the delegate once, so raising with no handlers does nothing. A handler
            /// removed on another thread between the check and the call cannot cause a null
            /// dereference. A handler that throws stops the handlers after it and passes the
            /// exception to the caller of the Rs_ method.
            /// </summary>
            internal static void Rs_AdjacentTaskMinutes() { AdjacentTaskMinutes?.Invoke(); }
            internal static void Rs_AutomaticUpdates() { AutomaticUpdates?.Invoke(); }
            internal static void Rs_CompilationInfoInTitle() { CompilationInfoInTitle?.Invoke(); }
            internal static void Rs_DbPresentation() { DbPresentation?.Invoke(); }
            /// <summary>
            /// These two raisers use the plural Pickers, while the events they raise use the
            /// singular Picker, so a trace between raiser and subscriber has to match both
            /// spellings.
            /// </summary>
            internal static void Rs_DropDownPickersInTasks() { DropDownPickerInTasks?.Invoke(); }
            internal static void Rs_DropDownPickersInWorkItems() { DropDownPickerInWorkItems?.Invoke(); }
            internal static void Rs_DurFmtTasks() { DurFmtTasks?.Invoke(); }
            internal static void Rs_DurFmtTaskController() { DurFmtTaskController?.Invoke(); }
            internal static void Rs_DurFmtWorkItems() { DurFmtWorkItems?.Invoke(); }
            internal static void Rs_DurFmtWorkItemsPanel() { DurFmtWorkItemsPanel?.Invoke(); }
            internal static void Rs_DurFmtWorkItemsSts() { DurFmtWorkItemsSts?.Invoke(); }
            /// <summary>
            /// These raisers have no 2 in their names but raise LanguageCultureForCurrencies2 and
            /// LanguageCultureForDates2.
            /// </summary>
            internal static void Rs_LanguageCultureForCurrencies() { LanguageCultureForCurrencies2?.Invoke(); }
            internal static void Rs_LanguageCultureForDates() { LanguageCultureForDates2?.Invoke(); }
            internal static void Rs_MaintainMenuStartContinuously() { MaintainMenuStartContinuously?.Invoke(); }
            internal static void Rs_MaintainQuickTasks() { MaintainQuickTasks?.Invoke(); }
            internal static void Rs_NotificationSettings() { NotificationSettings?.Invoke(); }
            internal static void Rs_NumberOfRecentDatabases() { NumberOfRecentDatabases?.Invoke(); }
            internal static void Rs_PolicyIconDoubleClick() { PolicyIconDoubleClick?.Invoke(); }
            internal static void Rs_TaskCreateTimeShownInStatus() { TaskCreateTimeShownInStatus?.Invoke(); }
            internal static void Rs_TaskbarPresenceConfigured() { TaskbarPresenceConfigured?.Invoke(); }
            internal static void Rs_ThumbnailPreview() { ThumbnailPreview?.Invoke(); }
            internal static void Rs_TimeQuantumDefinition() { TimeQuantumDefinition?.Invoke(); }
            internal static void Rs_WiShowTotalsPanel() { WiShowTotalsPanel?.Invoke(); }
            internal static void Rs_WorkItemColumns() { WorkItemColumns?.Invoke(); }
        }

        public static class Updates
        {
            public static event Action IconChanged;
            /// <summary>
            /// RestartManager.UpdateReason raises this only when the set of flags actually changes,
            /// and only after its lock is released.
            /// </summary>
            public static event Action RestartChanged;
            public static event Action StatusChanged;

            internal static void Rs_IconChanged() { IconChanged?.Invoke(); }
            internal static void Rs_RestartChanged() { RestartChanged?.Invoke(); }
            internal static void Rs_StatusChanged() { StatusChanged?.Invoke(); }
        }

        public static class InfoCenter
        {
            public static event Action InfoChanged;

            /// <summary>
            /// InfoCenter raises this after releasing its lock, on the thread that made the change,
            /// which may not be the UI thread. A handler that touches controls has to switch to the
            /// UI thread itself.
            /// </summary>
            internal static void Rs_InfoChanged() { InfoChanged?.Invoke(); }
        }
    }
}
