/*
 * Holds the per-user settings as one typed configuration item per setting. The constructor builds
 * every item with this node as its owner, a lowercase string key and a default value. Items whose
 * changes matter elsewhere get a Changer lambda that calls CoreCtx.ConfigNtf.Notify with a
 * ConfigNotifier.Id, and several items share one id. Four items also get a Normalizator method:
 * one clamps the recent-database count, and the others restrict which running-task policies are
 * kept. GetFile supplies the backing location from LocationManager.FileSettingsUser, and callers
 * reach each setting through the read-only properties.
 */
using System;

using Soldetix.Builder.Framework.Config;
using Soldetix.Builder.Serialization;
using CyroRo.Apps.Config.Specific;

namespace CyroRo.Apps.Config
{
	/// <summary>
	/// The class passes the serializer straight to ConfigurationNodeFile. Every item below is
	/// created with this instance as its first argument, which attaches the items to this node.
	/// GetFile is the only base member overridden here.
	/// </summary>
	internal sealed class NodeUser
		: ConfigurationNodeFile
	{
		/// <summary>
		/// Each key is passed to the matching item's constructor and is the property name
		/// lowercased without its underscore, for example WindowWorkItemsClmVisCls with
		/// "windowworkitemsclmviscls". The item is created with the string, not the property name.
		/// Renaming a property therefore leaves its key alone, while editing a string gives the
		/// item a different key.
		/// </summary>
		private const string _WindowWorkItemsClmVisCls = "windowworkitemsclmviscls";
		private const string _WindowGuiMainMinimizeOnClose = "windowguimainminimizeonclose";
		private const string _WindowGuiAlwaysStartMinimized = "windowguialwaysstartminimized";
		private const string _WindowGuiWorkItemsDropDownCalendar = "windowguiworkitemsdropdowncalendar";
		/// <summary>
		/// This key's item notifies DurFmtWorkItemsSts, an id it shares with the work-items status
		/// duration format item further down.
		/// </summary>
		private const string _WindowGuiWorkItemsTotalSts = "windowguiworkitemstotalsts";
		private const string _WindowGuiWorkItemsTotalPanel = "windowguiworkitemstotalpanel";
		private const string _WindowGuiTasksDropDownCalendar = "windowguitasksdropdowncalendar";
		private const string _WindowGuiTaskCreateTimeOnStatus = "windowguitaskcreatetimeonstatus";
		/// <summary>
		/// This setting is stored as a ushort, like the two confirmation minute settings and the
		/// short-job threshold.
		/// </summary>
		private const string _WindowGuiTaskControlAdjacentMinutes = "windowguitaskcontroladjacentminutes";
		//
		private const string _PoliciesRunningTaskCloseDb = "policiesrunningtaskclosedb";
		/// <summary>
		/// The three running-task keys all use PolicyRunningTask, but the shutdown one is paired
		/// with a different normalizer from the other two.
		/// </summary>
		private const string _PoliciesRunningTaskExitApp = "policiesrunningtaskexitapp";
		private const string _PoliciesRunningTaskShutDown = "policiesrunningtaskshutdown";
		private const string _PoliciesShortJob = "policiesshortjob";
		private const string _PoliciesShortJobThreshold = "policiesshortjobthreshold";
		/// <summary>
		/// The quantum formula and the time quantum, declared next, notify the same ConfigNotifier
		/// id.
		/// </summary>
		private const string _PoliciesQuantumFormula = "policiesquantumformula";
		private const string _PoliciesTimeQuantum = "policiestimequantum";
		private const string _PoliciesTaskbarPresenceConfigured = "policiestaskbarpresenceconfigured";
		private const string _PoliciesTaskRateFollowProject = "policiestaskratefollowproject";
		private const string _PoliciesTaskInvoicedFollowProject = "policiestaskinvoicedfollowproject";
		private const string _PoliciesStartSameProjectInitRate = "policiesstartsameprojectinitrate";
		private const string _PoliciesStartSameProjectInitInvoiced = "policiesstartsameprojectinitinvoiced";
		private const string _PoliciesStartSameProjectInitDescription = "policiesstartsameprojectinitdescription";
		private const string _PoliciesStartSameProjectInitEvidence = "policiesstartsameprojectinitevidence";
		//
		private const string _ConfirmationsDeleteTask = "confirmationsdeletetask";
		private const string _ConfirmationsDeleteWorkItem = "confirmationsdeleteworkitem";
		private const string _ConfirmationsCancelJob = "confirmationscanceljob";
		private const string _ConfirmationsStartTaskContWarningEnabled = "confirmationsstarttaskcontwarningenabled";
		/// <summary>
		/// Minute values for the two warnings are kept apart from their enabled flags, so a warning
		/// can be disabled while its minutes stay stored.
		/// </summary>
		private const string _ConfirmationsStartTaskContWarningMinutes = "confirmationsstarttaskcontwarningminutes";
		private const string _ConfirmationsStartTaskContMessageCenter = "confirmationsstarttaskcontmessagecenter";
		private const string _ConfirmationsRestartWorkItemWarningEnabled = "confirmationsrestartworkitemwarningenabled";
		private const string _ConfirmationsRestartWorkItemWarningMinutes = "confirmationsrestartworkitemwarningminutes";
		private const string _ConfirmationsRestartWorkItemMessageCenter = "confirmationsrestartworkitemmessagecenter";
		//
		private const string _DatabaseDbMaxRecentDatabases = "databasedbmaxrecentdatabases";
		private const string _DatabaseDbOpenWarnMinutes = "databasedbopenwarnminutes";
		private const string _DatabaseDbOpenWarnIfRunning = "databasedbopenwarnifrunning";
		private const string _DatabaseDbOpenRestoreWindows = "databasedbopenrestorewindows";
		private const string _DatabaseReviewActivityWhenFromJobPad = "databasereviewactivitywhenfromjobpad";
		private const string _DatabaseReviewActivityWhenFromSysTray = "databasereviewactivitywhenfromsystray";
		private const string _DatabaseReviewActivityWhenFromTaskTree = "databasereviewactivitywhenfromtasktree";
		private const string _DatabaseReviewActivityWhenFromWorkItems = "databasereviewactivitywhenfromworkitems";
		private const string _DatabasePresentationAsLogicalName = "databasepresentationaslogicalname";
		private const string _DatabaseRememberLastDatabaseAlways = "databaserememberlastdatabasealways";
		private const string _DatabaseOpenDatabaseShared = "databaseopendatabaseshared";
		//
		private const string _UpdatesAutomationEnabled = "updatesautomationenabled";
		private const string _UpdatesAutomaticInstall = "updatesautomaticinstall";
		private const string _UpdatesCheckAtLaunch = "updatescheckatlaunch";
		private const string _UpdatesCheckEveryEnabled = "updatescheckeveryenabled";
		private const string _UpdatesCheckEveryFrequency = "updatescheckeveryfrequency";
		//
		private const string _GeneralFmtFmtDurationTasks = "generalfmtfmtdurationtasks";
		private const string _GeneralFmtFmtDurationWorkItems = "generalfmtfmtdurationworkitems";
		private const string _GeneralFmtFmtDurationWorkItemsSts = "generalfmtfmtdurationworkitemssts";
		private const string _GeneralFmtFmtDurationWorkItemsPanel = "generalfmtfmtdurationworkitemspanel";
		private const string _GeneralFmtFmtDurationTaskController = "generalfmtfmtdurationtaskcontroller";
		private const string _GeneralFmtFmtDurationExport = "generalfmtfmtdurationexport";
		private const string _GeneralFmtFmtDurationTaskbar = "generalfmtfmtdurationtaskbar";
		private const string _GeneralFmtFmtDurationNotification = "generalfmtfmtdurationnotification";
		private const string _GeneralFmtFmtShowLabourValueTaskController = "generalfmtfmtshowlabourvaluetaskcontroller";
		private const string _GeneralFmtFmtShowLabourValueTaskbar = "generalfmtfmtshowlabourvaluetaskbar";
		private const string _GeneralFmtFmtShowLabourValueNotification = "generalfmtfmtshowlabourvaluenotification";
		//
		private const string _GeneralRegionalHelpLanguageCode = "generalregionalhelplanguagecode";
		private const string _GeneralRegionalAppLanguageCode = "generalregionalapplanguagecode";
		private const string _GeneralRegionalDateTimeFormatter = "generalregionaldatetimeformatter";
		private const string _GeneralRegionalCurrencyFormatter = "generalregionalcurrencyformatter";
		//
		private const string _GeneralReminderTooLateTime = "generalremindertoolatetime";
		private const string _GeneralReminderTooLongMins = "generalremindertoolongmins";
		private const string _GeneralReminderEveryMinMins = "generalremindereveryminmins";
		private const string _GeneralReminderTooLateCheck = "generalremindertoolatecheck";
		private const string _GeneralReminderTooLongCheck = "generalremindertoolongcheck";
		private const string _GeneralReminderEveryMinCheck = "generalremindereverymincheck";
		/// <summary>
		/// The two restore-at-start-up flags have no Changer.
		/// </summary>
		private const string _GeneralRestoreMainWindow = "generalrestoremainwindow";
		private const string _GeneralRestoreDatabase = "generalrestoredatabase";
		/// <summary>
		/// Each of the four notification-area keys belongs to an item with its own ConfigNotifier
		/// id.
		/// </summary>
		private const string _GeneralNotificationAreaMaintainStartContinuously = "generalnotificationareamaintainstartcontinuously";
		private const string _GeneralNotificationAreaMaintainQuickTasks = "generalnotificationareamaintainquicktasks";
		private const string _GeneralNotificationAreaAdvancedThumbnailPreview = "generalnotificationareaadvancedthumbnailpreview";
		private const string _GeneralNotificationAreaDoubleClickAction = "generalnotificationareadoubleclickaction";

		/// <summary>
		/// The base constructor runs first with the serializer, then the body assigns every
		/// property with a new item, so no property is null once construction ends. The body itself
		/// only builds items and does no file access. Each Changer lambda reads CoreCtx.ConfigNtf
		/// when it runs, not when it is created, so the notifier does not have to exist while this
		/// node is being constructed.
		/// </summary>
		internal NodeUser( IQsSerializer serializer )
			: base( serializer )
		{
			// Window / Column visibility (work items)
			//
			WindowWorkItemsClmVisCls = new ConfigurationItemClass<CvWiColumnsVisCls>( this, _WindowWorkItemsClmVisCls );
			//
			// Window / Options
			//
			WindowGuiMainMinimizeOnClose = new ConfigurationItemStruct<bool>( this, _WindowGuiMainMinimizeOnClose, false );
			// Both this flag and MinimizeOnClose default to false and have no Changer, unlike the
			// window items that follow.
			WindowGuiAlwaysStartMinimized = new ConfigurationItemStruct<bool>( this, _WindowGuiAlwaysStartMinimized, false );
			//
			WindowGuiWorkItemsDropDownCalendar =
				new ConfigurationItemStruct<bool>( this, _WindowGuiWorkItemsDropDownCalendar, true ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.DropDownPickersInWorkItems ),
				};
			//
			WindowGuiWorkItemsTotalSts =
				new ConfigurationItemStruct<bool>( this, _WindowGuiWorkItemsTotalSts, true ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.DurFmtWorkItemsSts ),
				};
			// The status-bar total toggle just above reuses DurFmtWorkItemsSts, but this panel
			// toggle has its own WiShowTotalsPanel id.
			WindowGuiWorkItemsTotalPanel =
				new ConfigurationItemStruct<bool>( this, _WindowGuiWorkItemsTotalPanel, true ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.WiShowTotalsPanel ),
				};
			//
			WindowGuiTasksDropDownCalendar =
				new ConfigurationItemStruct<bool>( this, _WindowGuiTasksDropDownCalendar, true ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.DropDownPickersInTasks ),
				};
			//
			WindowGuiTaskCreateTimeOnStatus =
				new ConfigurationItemStruct<bool>( this, _WindowGuiTaskCreateTimeOnStatus, false ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.TaskCreateTimeShownInStatus ),
				};
			//
			WindowGuiTaskControlAdjacentMinutes =
				new ConfigurationItemStruct<ushort>( this, _WindowGuiTaskControlAdjacentMinutes, 0 ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.AdjacentTaskMinutes ),
				};
			//
			// Policies / Tasking
			//
			PoliciesRunningTaskCloseDb =
				new ConfigurationItemStruct<PolicyRunningTask>(
					this,
					_PoliciesRunningTaskCloseDb,
					PolicyRunningTask.Leave
				) {
					Normalizator = NormalizeRunningTaskPolicyUIA,
				};
			//
			PoliciesRunningTaskExitApp =
				new ConfigurationItemStruct<PolicyRunningTask>(
					this,
					_PoliciesRunningTaskExitApp,
					PolicyRunningTask.Leave
				) {
					Normalizator = NormalizeRunningTaskPolicyUIA,
				};
			//
			PoliciesRunningTaskShutDown =
				new ConfigurationItemStruct<PolicyRunningTask>(
					this,
					_PoliciesRunningTaskShutDown,
					PolicyRunningTask.Leave
				) {
					Normalizator = NormalizeRunningTaskPolicyNUI,
				};

			// The short-job policy and its threshold have neither a Changer nor a Normalizator, so
			// no value is restricted or announced here. The policy defaults to RegisterAll.
			PoliciesShortJob =
				new ConfigurationItemStruct<PolicyShortJob>(
					this,
					_PoliciesShortJob,
					PolicyShortJob.RegisterAll
				);
			// The threshold is a ushort defaulting to 0, so it cannot hold negative values and
			// tops out at 65535. No unit is fixed by this code.
			PoliciesShortJobThreshold =
				new ConfigurationItemStruct<ushort>(
					this,
					_PoliciesShortJobThreshold,
					0
				);
			//
			PoliciesQuantumFormula =
				new ConfigurationItemStruct<PolicyQuantumFormula>(
					this,
					_PoliciesQuantumFormula,
					PolicyQuantumFormula.Ceil
				) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.TimeQuantumDefinition ),
				};
			//
			PoliciesTimeQuantum =
				new ConfigurationItemStruct<PolicyTimeQuantum>(
					this,
					_PoliciesTimeQuantum,
					PolicyTimeQuantum.Q1s
				) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.TimeQuantumDefinition ),
				};
			//
			// Policies / GUI
			//
			PoliciesTaskbarPresenceConfigured =
				new ConfigurationItemStruct<PolicyTaskbarPresence>(
					this,
					_PoliciesTaskbarPresenceConfigured,
					PolicyTaskbarPresence.Taskbar
				) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.TaskbarPresenceConfigured ),
				};
			//
			// Policies / Switch to another task
			//
			PoliciesTaskRateFollowProject =
				new ConfigurationItemStruct<PolicyTaskToFollowProject>(
					this,
					_PoliciesTaskRateFollowProject,
					PolicyTaskToFollowProject.Never
				);
			//
			PoliciesTaskInvoicedFollowProject =
				new ConfigurationItemStruct<PolicyTaskToFollowProject>(
					this,
					_PoliciesTaskInvoicedFollowProject,
					PolicyTaskToFollowProject.Never
				);
			//
			PoliciesStartSameProjectInitRate =
				new ConfigurationItemStruct<PolicyCopyPropertiesFrom>(
					this,
					_PoliciesStartSameProjectInitRate,
					PolicyCopyPropertiesFrom.FromRespectiveProject
				);
			//
			PoliciesStartSameProjectInitInvoiced =
				new ConfigurationItemStruct<PolicyCopyPropertiesFrom>(
					this,
					_PoliciesStartSameProjectInitInvoiced,
					PolicyCopyPropertiesFrom.FromRespectiveProject
				);
			//
			PoliciesStartSameProjectInitDescription =
				new ConfigurationItemStruct<PolicyCopyPropertiesFrom>(
					this,
					_PoliciesStartSameProjectInitDescription,
					PolicyCopyPropertiesFrom.FromReferenceTask
				);
			//
			PoliciesStartSameProjectInitEvidence =
				new ConfigurationItemStruct<PolicyCopyPropertiesFrom>(
					this,
					_PoliciesStartSameProjectInitEvidence,
					PolicyCopyPropertiesFrom.DoNotCopy
				);
			//
			// Confirmations
			//
			ConfirmationsDeleteTask =
				new ConfigurationItemStruct<PolicyDeleteTask>(
					this,
					_ConfirmationsDeleteTask,
					PolicyDeleteTask.AlwaysAsk
				);
			//
			ConfirmationsDeleteWorkItem =
				new ConfigurationItemStruct<PolicyDeleteWorkItem>(
					this,
					_ConfirmationsDeleteWorkItem,
					PolicyDeleteWorkItem.AlwaysAsk
				);
			//
			ConfirmationsCancelJob =
				new ConfigurationItemStruct<PolicyCancelJob>(
					this,
					_ConfirmationsCancelJob,
					PolicyCancelJob.AlwaysAsk
				);
			//
			ConfirmationsStartTaskContWarningEnabled =
				new ConfigurationItemStruct<bool>( this, _ConfirmationsStartTaskContWarningEnabled, false );
			// The start-task continuation warning is split into three items: enabled (false),
			// minutes (ushort, 0) and message center (true). None of them has a Changer.
			ConfirmationsStartTaskContWarningMinutes =
				new ConfigurationItemStruct<ushort>( this, _ConfirmationsStartTaskContWarningMinutes, 0 );
			// This flag defaults to true even though the warning it belongs to starts disabled.
			ConfirmationsStartTaskContMessageCenter =
				new ConfigurationItemStruct<bool>( this, _ConfirmationsStartTaskContMessageCenter,true );
			//
			ConfirmationsRestartWorkItemWarningEnabled =
				new ConfigurationItemStruct<bool>( this, _ConfirmationsRestartWorkItemWarningEnabled, false );
			// The minutes mirror the start-task warning: ushort, default 0, no Changer.
			ConfirmationsRestartWorkItemWarningMinutes =
				new ConfigurationItemStruct<ushort>( this, _ConfirmationsRestartWorkItemWarningMinutes, 0 );
			// Like its start-task counterpart, this flag defaults to true while the warning itself
			// is off.
			ConfirmationsRestartWorkItemMessageCenter =
				new ConfigurationItemStruct<bool>( this, _ConfirmationsRestartWorkItemMessageCenter, true );
			//
			// Databases and update behaviour
			//
			DatabaseDbMaxRecentDatabases =
				new ConfigurationItemStruct<int>(
					this,
					_DatabaseDbMaxRecentDatabases,
					 4
				) {
					Normalizator = NormalizeMaxRecentDatabases,
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.NumberOfRecentDatabases ),
				};
			//
			DatabaseDbOpenWarnMinutes =
				new ConfigurationItemStruct<int>( this, _DatabaseDbOpenWarnMinutes, 0 );
			// The open warning minutes item above is an int, unlike the ushort minute items, so it
			// can hold negative numbers, and no normalizer limits it. This flag and the
			// restore-windows flag default to false with no Changer.
			DatabaseDbOpenWarnIfRunning =
				new ConfigurationItemStruct<bool>( this, _DatabaseDbOpenWarnIfRunning, false );
			// This flag defaults to false and, like the other open-related items, does not notify.
			DatabaseDbOpenRestoreWindows =
				new ConfigurationItemStruct<bool>( this, _DatabaseDbOpenRestoreWindows, false );
			//
			DatabaseReviewActivityWhenFromJobPad =
				new ConfigurationItemStruct<bool>( this, _DatabaseReviewActivityWhenFromJobPad, false );
			// The four review-activity flags share the same shape: bool, default false, no
			// Changer.
			DatabaseReviewActivityWhenFromSysTray =
				new ConfigurationItemStruct<bool>( this, _DatabaseReviewActivityWhenFromSysTray, false );
			// Like the other review-activity flags, this one defaults to false and has no Changer.
			DatabaseReviewActivityWhenFromTaskTree =
				new ConfigurationItemStruct<bool>( this, _DatabaseReviewActivityWhenFromTaskTree, false );
			// This is the last of the four review-activity flags and follows the same pattern.
			DatabaseReviewActivityWhenFromWorkItems =
				new ConfigurationItemStruct<bool>( this, _DatabaseReviewActivityWhenFromWorkItems, false );
			// This is the only bool in the database group that notifies, using
			// DatabasePresentation.
			DatabasePresentationAsLogicalName =
				new ConfigurationItemStruct<bool>( this, _DatabasePresentationAsLogicalName, false ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.DatabasePresentation ),
				};
			//
			DatabaseRememberLastDatabaseAlways =
				new ConfigurationItemStruct<bool>( this, _DatabaseRememberLastDatabaseAlways, false );
			// RememberLastDatabaseAlways and this shared-open flag both default to false and
			// neither notifies.
			DatabaseOpenDatabaseShared =
				new ConfigurationItemStruct<bool>( this, _DatabaseOpenDatabaseShared, false );
			//
			UpdatesAutomationEnabled =
				new ConfigurationItemStruct<bool>( this, _UpdatesAutomationEnabled, true ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.AutomaticUpdates ),
				};
			// Automatic install defaults to false, while the enablement and the two check flags
			// default to true. All of them notify AutomaticUpdates.
			UpdatesAutomaticInstall =
				new ConfigurationItemStruct<bool>( this, _UpdatesAutomaticInstall, false ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.AutomaticUpdates ),
				};
			// Check-at-launch defaults to true and notifies the shared AutomaticUpdates id.
			UpdatesCheckAtLaunch =
				new ConfigurationItemStruct<bool>( this, _UpdatesCheckAtLaunch, true ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.AutomaticUpdates ),
				};
			// The enabled flag and the frequency below notify the same id, so a change to either
			// raises AutomaticUpdates.
			UpdatesCheckEveryEnabled =
				new ConfigurationItemStruct<bool>( this, _UpdatesCheckEveryEnabled, true ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.AutomaticUpdates ),
				};
			// The frequency defaults to Daily and, like the other update items, has no normalizer.
			UpdatesCheckEveryFrequency =
				new ConfigurationItemStruct<PolicyUpdateFrequency>(
					this,
					_UpdatesCheckEveryFrequency,
					PolicyUpdateFrequency.Daily
				) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.AutomaticUpdates ),
				};
			//
			// Local settings / Formatting and Appearance / Formatting
			//
			GeneralFmtFmtDurationTasks =
				new ConfigurationItemStruct<CvDurationFmt>(
					this,
					_GeneralFmtFmtDurationTasks,
					CvDurationFmt.Default
				) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.DurFmtTasks ),
				};
			// Every duration format starts at CvDurationFmt.Default. The tasks and work-items
			// formats each notify an id of their own.
			GeneralFmtFmtDurationWorkItems =
				new ConfigurationItemStruct<CvDurationFmt>(
					this,
					_GeneralFmtFmtDurationWorkItems,
					CvDurationFmt.Default
				) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.DurFmtWorkItems ),
				};
			// This item shares DurFmtWorkItemsSts with WindowGuiWorkItemsTotalSts, so changing
			// either one raises the same notification.
			GeneralFmtFmtDurationWorkItemsSts =
				new ConfigurationItemStruct<CvDurationFmt>(
					this,
					_GeneralFmtFmtDurationWorkItemsSts,
					CvDurationFmt.Default
				) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.DurFmtWorkItemsSts ),
				};
			// The work-items panel format notifies DurFmtWorkItemsPanel, which is distinct from
			// WiShowTotalsPanel used by the panel visibility toggle.
			GeneralFmtFmtDurationWorkItemsPanel =
					new ConfigurationItemStruct<CvDurationFmt>(
						this,
						_GeneralFmtFmtDurationWorkItemsPanel,
						CvDurationFmt.Default
					) {
						Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.DurFmtWorkItemsPanel ),
					};
			// This is the last duration format with a Changer.
			GeneralFmtFmtDurationTaskController =
				new ConfigurationItemStruct<CvDurationFmt>(
					this,
					_GeneralFmtFmtDurationTaskController,
					CvDurationFmt.Default
				) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.DurFmtTaskController ),
				};
			// The export, taskbar and notification formats are plain items with no Changer.
			GeneralFmtFmtDurationExport =
				new ConfigurationItemStruct<CvDurationFmt>(
					this,
					_GeneralFmtFmtDurationExport,
					CvDurationFmt.Default
				);
			// The taskbar format has no Changer, like the export and notification formats.
			GeneralFmtFmtDurationTaskbar =
				new ConfigurationItemStruct<CvDurationFmt>(
					this,
					_GeneralFmtFmtDurationTaskbar,
					CvDurationFmt.Default
				);
			// The notification format is built the same way as the export and taskbar formats.
			GeneralFmtFmtDurationNotification =
				new ConfigurationItemStruct<CvDurationFmt>(
					this,
					_GeneralFmtFmtDurationNotification,
					CvDurationFmt.Default
				);
			// The three labour-value flags default to true and have no Changer.
			GeneralFmtFmtShowLabourValueTaskController =
				new ConfigurationItemStruct<bool>(
					this,
					_GeneralFmtFmtShowLabourValueTaskController,
					true
				);
			// The taskbar labour-value flag follows the same pattern as the task-controller one.
			GeneralFmtFmtShowLabourValueTaskbar =
				new ConfigurationItemStruct<bool>(
					this,
					_GeneralFmtFmtShowLabourValueTaskbar,
					true
				);
			// This is the last labour-value flag: default true, no Changer.
			GeneralFmtFmtShowLabourValueNotification =
				new ConfigurationItemStruct<bool>(
					this,
					_GeneralFmtFmtShowLabourValueNotification,
					true
				);
			//
			// Local settings / Formatting and Appearance / Regional
			//
			GeneralRegionalHelpLanguageCode =
				new ConfigurationItemString( this, _GeneralRegionalHelpLanguageCode, "" );
			// Both language codes are ConfigurationItemString items built with an empty default
			// and no Changer.
			GeneralRegionalAppLanguageCode =
				new ConfigurationItemString( this, _GeneralRegionalAppLanguageCode, "" );
			// The date-time and currency formatters are strings that notify separate culture ids
			// when changed.
			GeneralRegionalDateTimeFormatter =
				new ConfigurationItemString( this, _GeneralRegionalDateTimeFormatter, "" ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.LanguageCultureForDates ),
				};
			// LanguageCultureForCurrencies is used only by this item.
			GeneralRegionalCurrencyFormatter =
				new ConfigurationItemString( this, _GeneralRegionalCurrencyFormatter, "" ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.LanguageCultureForCurrencies ),
				};
			//
			// Local settings / Reminders
			//
			GeneralReminderTooLateTime =
				new ConfigurationItemStruct<TimeSpan>( this, _GeneralReminderTooLateTime, TimeSpan.FromSeconds(0) ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.NotificationSettings ),
				};
			// The too-late time is a TimeSpan defaulting to zero, while the too-long and
			// every-minute values are ints defaulting to 120 and 5. None of them is normalized.
			GeneralReminderTooLongMins =
				new ConfigurationItemStruct<int>( this, _GeneralReminderTooLongMins, 120 ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.NotificationSettings ),
				};
			// This value notifies NotificationSettings, like every other reminder item.
			GeneralReminderEveryMinMins =
				new ConfigurationItemStruct<int>( this, _GeneralReminderEveryMinMins, 5 ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.NotificationSettings ),
				};
			// Each check flag defaults to false, so with the defaults none of the three reminders
			// is switched on, whatever their values.
			GeneralReminderTooLateCheck =
				new ConfigurationItemStruct<bool>( this, _GeneralReminderTooLateCheck, false ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.NotificationSettings ),
				};
			// The too-long check flag follows the same default and notification as the too-late
			// one.
			GeneralReminderTooLongCheck =
				new ConfigurationItemStruct<bool>( this, _GeneralReminderTooLongCheck, false ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.NotificationSettings ),
				};
			// This is the last reminder item. It notifies NotificationSettings like the other
			// five.
			GeneralReminderEveryMinCheck =
				new ConfigurationItemStruct<bool>( this, _GeneralReminderEveryMinCheck, false ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.NotificationSettings ),
				};
			//
			// Local settings / Restore at start-up
			//
			GeneralRestoreMainWindow =
				new ConfigurationItemStruct<bool>( this, _GeneralRestoreMainWindow, false );
			// The restore flags default to false and do not notify.
			GeneralRestoreDatabase =
				new ConfigurationItemStruct<bool>( this, _GeneralRestoreDatabase, false );
			//
			// Local settings / Notification Area
			//
			GeneralNotificationAreaMaintainStartContinuously =
				new ConfigurationItemStruct<bool>( this, _GeneralNotificationAreaMaintainStartContinuously , true) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.MaintainMenuStartContinuously ),
				};
			// The quick-tasks flag defaults to true and notifies MaintainQuickTasks.
			GeneralNotificationAreaMaintainQuickTasks =
				new ConfigurationItemStruct<bool>( this, _GeneralNotificationAreaMaintainQuickTasks, true ) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.MaintainQuickTasks ),
				};
			// The thumbnail preview defaults to false, unlike the two maintain flags above.
			GeneralNotificationAreaAdvancedThumbnailPreview =
				new ConfigurationItemStruct<bool>(
					this,
					_GeneralNotificationAreaAdvancedThumbnailPreview,
					false
				) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.AdvancedThumbnailPreview ),
				};
			// The double-click action defaults to OpenMainWindow and has no normalizer, so any
			// stored PolicyIconDoubleClick value is left as is by this code.
			GeneralNotificationAreaDoubleClickAction =
				new ConfigurationItemStruct<PolicyIconDoubleClick>(
					this,
					_GeneralNotificationAreaDoubleClickAction,
					PolicyIconDoubleClick.OpenMainWindow
				) {
					Changer = () => CoreCtx.ConfigNtf.Notify( ConfigNotifier.Id.PolicyIconDoubleClick ),
				};
		}

		/// <summary>
		/// This is the only ConfigurationItemClass in the node. Its constructor call passes no
		/// default value, unlike every struct and string item.
		/// </summary>
		internal ConfigurationItemClass<CvWiColumnsVisCls> WindowWorkItemsClmVisCls { get; private set; }
		//
		internal ConfigurationItemStruct<bool> WindowGuiMainMinimizeOnClose { get; private set; }
		/// <summary>
		/// Setters are private and each property is assigned once, in the constructor. Callers
		/// therefore share the same item instances for the life of the node.
		/// </summary>
		internal ConfigurationItemStruct<bool> WindowGuiAlwaysStartMinimized { get; private set; }
		internal ConfigurationItemStruct<bool> WindowGuiWorkItemsDropDownCalendar { get; private set; }
		internal ConfigurationItemStruct<bool> WindowGuiWorkItemsTotalSts { get; private set; }
		internal ConfigurationItemStruct<bool> WindowGuiWorkItemsTotalPanel { get; private set; }
		internal ConfigurationItemStruct<bool> WindowGuiTasksDropDownCalendar { get; private set; }
		internal ConfigurationItemStruct<bool> WindowGuiTaskCreateTimeOnStatus { get; private set; }
		/// <summary>
		/// The type is ushort, so the value ranges from 0 to 65535 with no further clamp here.
		/// </summary>
		internal ConfigurationItemStruct<ushort> WindowGuiTaskControlAdjacentMinutes { get; private set; }
		//
		internal ConfigurationItemStruct<PolicyRunningTask> PoliciesRunningTaskCloseDb { get; private set; }
		internal ConfigurationItemStruct<PolicyRunningTask> PoliciesRunningTaskExitApp { get; private set; }
		/// <summary>
		/// This is the only running-task item normalized by NormalizeRunningTaskPolicyNUI.
		/// </summary>
		internal ConfigurationItemStruct<PolicyRunningTask> PoliciesRunningTaskShutDown { get; private set; }
		internal ConfigurationItemStruct<PolicyShortJob> PoliciesShortJob { get; private set; }
		internal ConfigurationItemStruct<ushort> PoliciesShortJobThreshold { get; private set; }
		internal ConfigurationItemStruct<PolicyQuantumFormula> PoliciesQuantumFormula { get; private set; }
		/// <summary>
		/// This item and PoliciesQuantumFormula notify the same TimeQuantumDefinition id.
		/// </summary>
		internal ConfigurationItemStruct<PolicyTimeQuantum> PoliciesTimeQuantum { get; private set; }
		internal ConfigurationItemStruct<PolicyTaskbarPresence> PoliciesTaskbarPresenceConfigured { get; private set; }
		internal ConfigurationItemStruct<PolicyTaskToFollowProject> PoliciesTaskRateFollowProject { get; private set; }
		internal ConfigurationItemStruct<PolicyTaskToFollowProject> PoliciesTaskInvoicedFollowProject { get; private set; }
		internal ConfigurationItemStruct<PolicyCopyPropertiesFrom> PoliciesStartSameProjectInitRate { get; private set; }
		internal ConfigurationItemStruct<PolicyCopyPropertiesFrom> PoliciesStartSameProjectInitInvoiced { get; private set; }
		internal ConfigurationItemStruct<PolicyCopyPropertiesFrom> PoliciesStartSameProjectInitDescription { get; private set; }
		/// <summary>
		/// Evidence defaults to DoNotCopy, while description copies from the reference task, and
		/// rate and invoiced copy from the respective project.
		/// </summary>
		internal ConfigurationItemStruct<PolicyCopyPropertiesFrom> PoliciesStartSameProjectInitEvidence { get; private set; }
		//
		internal ConfigurationItemStruct<PolicyDeleteTask> ConfirmationsDeleteTask { get; private set; }
		internal ConfigurationItemStruct<PolicyDeleteWorkItem> ConfirmationsDeleteWorkItem { get; private set; }
		internal ConfigurationItemStruct<PolicyCancelJob> ConfirmationsCancelJob { get; private set; }
		internal ConfigurationItemStruct<bool> ConfirmationsStartTaskContWarningEnabled { get; private set; }
		/// <summary>
		/// The minute values are unsigned, so they never go below zero.
		/// </summary>
		internal ConfigurationItemStruct<ushort> ConfirmationsStartTaskContWarningMinutes { get; private set; }
		internal ConfigurationItemStruct<bool> ConfirmationsStartTaskContMessageCenter { get; private set; }
		internal ConfigurationItemStruct<bool> ConfirmationsRestartWorkItemWarningEnabled { get; private set; }
		internal ConfigurationItemStruct<ushort> ConfirmationsRestartWorkItemWarningMinutes { get; private set; }
		internal ConfigurationItemStruct<bool> ConfirmationsRestartWorkItemMessageCenter { get; private set; }
		//
		internal ConfigurationItemStruct<int> DatabaseDbMaxRecentDatabases { get; private set; }
		/// <summary>
		/// This is an int with no normalizer, unlike the ushort minute items in the confirmations
		/// group.
		/// </summary>
		internal ConfigurationItemStruct<int> DatabaseDbOpenWarnMinutes { get; private set; }
		internal ConfigurationItemStruct<bool> DatabaseDbOpenWarnIfRunning { get; private set; }
		internal ConfigurationItemStruct<bool> DatabaseDbOpenRestoreWindows { get; private set; }
		//
		internal ConfigurationItemStruct<bool> DatabaseReviewActivityWhenFromJobPad { get; private set; }
		internal ConfigurationItemStruct<bool> DatabaseReviewActivityWhenFromSysTray { get; private set; }
		internal ConfigurationItemStruct<bool> DatabaseReviewActivityWhenFromTaskTree { get; private set; }
		internal ConfigurationItemStruct<bool> DatabaseReviewActivityWhenFromWorkItems { get; private set; }
		internal ConfigurationItemStruct<bool> DatabasePresentationAsLogicalName { get; private set; }
		//
		internal ConfigurationItemStruct<bool> DatabaseRememberLastDatabaseAlways { get; private set; }
		internal ConfigurationItemStruct<bool> DatabaseOpenDatabaseShared { get; private set; }
		//
		internal ConfigurationItemStruct<bool> UpdatesAutomationEnabled { get; private set; }
		internal ConfigurationItemStruct<bool> UpdatesAutomaticInstall { get; private set; }
		internal ConfigurationItemStruct<bool> UpdatesCheckAtLaunch { get; private set; }
		internal ConfigurationItemStruct<bool> UpdatesCheckEveryEnabled { get; private set; }
		/// <summary>
		/// The frequency is the only non-bool update item.
		/// </summary>
		internal ConfigurationItemStruct<PolicyUpdateFrequency> UpdatesCheckEveryFrequency { get; private set; }
		//
		internal ConfigurationItemStruct<CvDurationFmt> GeneralFmtFmtDurationTasks { get; private set; }
		internal ConfigurationItemStruct<CvDurationFmt> GeneralFmtFmtDurationWorkItems { get; private set; }
		/// <summary>
		/// This item and WindowGuiWorkItemsTotalSts share one notification id.
		/// </summary>
		internal ConfigurationItemStruct<CvDurationFmt> GeneralFmtFmtDurationWorkItemsSts { get; private set; }
		internal ConfigurationItemStruct<CvDurationFmt> GeneralFmtFmtDurationWorkItemsPanel { get; private set; }
		internal ConfigurationItemStruct<CvDurationFmt> GeneralFmtFmtDurationTaskController { get; private set; }
		internal ConfigurationItemStruct<CvDurationFmt> GeneralFmtFmtDurationExport { get; private set; }
		internal ConfigurationItemStruct<CvDurationFmt> GeneralFmtFmtDurationTaskbar { get; private set; }
		internal ConfigurationItemStruct<CvDurationFmt> GeneralFmtFmtDurationNotification { get; private set; }
		internal ConfigurationItemStruct<bool> GeneralFmtFmtShowLabourValueTaskController { get; private set; }
		internal ConfigurationItemStruct<bool> GeneralFmtFmtShowLabourValueTaskbar { get; private set; }
		internal ConfigurationItemStruct<bool> GeneralFmtFmtShowLabourValueNotification { get; private set; }
		//
		internal ConfigurationItemString GeneralRegionalHelpLanguageCode { get; private set; }
		internal ConfigurationItemString GeneralRegionalAppLanguageCode { get; private set; }
		internal ConfigurationItemString GeneralRegionalDateTimeFormatter { get; private set; }
		/// <summary>
		/// Only the two formatter strings carry a Changer; the language codes do not.
		/// </summary>
		internal ConfigurationItemString GeneralRegionalCurrencyFormatter { get; private set; }
		//
		internal ConfigurationItemStruct<TimeSpan> GeneralReminderTooLateTime { get; private set; }
		internal ConfigurationItemStruct<int> GeneralReminderTooLongMins { get; private set; }
		internal ConfigurationItemStruct<int> GeneralReminderEveryMinMins { get; private set; }
		internal ConfigurationItemStruct<bool> GeneralReminderTooLateCheck { get; private set; }
		internal ConfigurationItemStruct<bool> GeneralReminderTooLongCheck { get; private set; }
		internal ConfigurationItemStruct<bool> GeneralReminderEveryMinCheck { get; private set; }
		internal ConfigurationItemStruct<bool> GeneralRestoreMainWindow { get; private set; }
		internal ConfigurationItemStruct<bool> GeneralRestoreDatabase { get; private set; }
		internal ConfigurationItemStruct<bool> GeneralNotificationAreaMaintainStartContinuously { get; private set; }
		internal ConfigurationItemStruct<bool> GeneralNotificationAreaMaintainQuickTasks { get; private set; }
		internal ConfigurationItemStruct<bool> GeneralNotificationAreaAdvancedThumbnailPreview { get; private set; }
		/// <summary>
		/// This enum item notifies PolicyIconDoubleClick, an id named after the enum type itself.
		/// </summary>
		internal ConfigurationItemStruct<PolicyIconDoubleClick> GeneralNotificationAreaDoubleClickAction { get; private set; }

		/// <summary>
		/// The base class calls this to learn where the user settings live.
		/// </summary>
		protected override string GetFile()
		{
			// The location is read on each call, so a different FileSettingsUser value is picked
			// up the next time this runs.
			return LocationManager.FileSettingsUser;
		}

		/// <summary>
		/// Keeps the sign and clamps the magnitude into 1 to 9, and the value is never returned as
		/// 0. Traced: 12 returns 9, 5 returns 5, -3 returns -3, -20 returns -9, and 0 takes the
		/// else branch and returns -1.
		/// </summary>
		private int NormalizeMaxRecentDatabases( int mrd )
		{
			// Strictly positive input ends up in 1 to 9. The upper clamp is the only check that
			// can change it.
			if ( mrd > 0 ) {
				// For example, 10 or 1000 both come back as 9.
				if ( mrd > 9 ) {
					return 9;
				}
				if ( mrd < 1 ) {
					return 1;
				}
			} else {
				// Zero and negative input go to this branch, so 0 is treated as non-positive.
				if ( mrd < -9 ) {
					// For example, -10 returns -9.
					return -9;
				}
				// Only 0 reaches this return in practice, because every negative int is already at
				// most -1.
				if ( mrd > -1 ) {
					return -1;
				}
			}
			// Values already in 1 to 9 or -9 to -1 are returned unchanged.
			return mrd;
		}

		/// <summary>
		/// Running-task policy normalizer for closing a database and exiting the app. Cancel,
		/// CancelAction, Stop and Ask are kept. Any other value, including one unknown to the enum, is
		/// replaced by Leave. This matches the default given to both items.
		/// </summary>
		private PolicyRunningTask NormalizeRunningTaskPolicyUIA( PolicyRunningTask policy )
		{
			// The closing-database and exit-app items both use this method.
			if (
				policy == PolicyRunningTask.Cancel
				|| policy == PolicyRunningTask.CancelAction
				|| policy == PolicyRunningTask.Stop
				|| policy == PolicyRunningTask.Ask
			) {
				return policy;
			}
			// Leave itself also falls through to here, so it maps to itself.
			return PolicyRunningTask.Leave;
		}

		/// <summary>
		/// Keeps only Cancel, CancelAction and Stop, and is used by PoliciesRunningTaskShutDown
		/// alone. Unlike the UIA variant, Ask is not kept: a stored Ask for shutdown comes back as
		/// Leave, while the same Ask for closing a database or exiting is kept.
		/// </summary>
		private PolicyRunningTask NormalizeRunningTaskPolicyNUI( PolicyRunningTask policy )
		{
			// The list repeats the UIA variant's list without Ask. Changing one list does not
			// change the other.
			if (
				policy == PolicyRunningTask.Cancel
				|| policy == PolicyRunningTask.CancelAction
				|| policy == PolicyRunningTask.Stop
			) {
				return policy;
			}
			// Leave is the fallback for Ask, Leave and any value outside the enum, and it matches
			// the shutdown item's default.
			return PolicyRunningTask.Leave;
		}
	}
}
