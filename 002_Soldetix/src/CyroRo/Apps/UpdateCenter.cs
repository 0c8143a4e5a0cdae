/*
 * Runs the application's update checks and installs, started either by the manual public methods
 * or by a repeating System.Timers timer. A check moves Status from Waiting to Checking and hands
 * the work to the version manager. Its completion callback either returns to Waiting or, when
 * installing is wanted and a newer release-channel version exists, moves to Installing and starts
 * a NewVersionInstaller. Every completion path ends in OnCompleteAsyncCalls, which stamps and
 * saves the last-check time, resets Status to Waiting and raises the status and icon events.
 * Checks do nothing until Initialize has set Status to Waiting, and the stored tasks are polled on
 * idle so that a faulted one is raised as an exception.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;

using Belsavo.Apps.Defs;

using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.Db.Types;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Auriga.Bs.Tools.Extensions;
using Soldetix.Auriga.Bs.Win32;
using Soldetix.Auriga.Bs.Win32.Enum;

using Soldetix.Builder.Framework.Forms;
using Soldetix.Builder.ServicesUI.WinTools;

using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;

using Timer = System.Timers.Timer;

namespace CyroRo.Apps
{
    public sealed class UpdateCenter
    {
        /// <summary>
        /// ChechOnly never installs, InstallIfConfigured follows the AutomaticInstall setting, and
        /// ForceInstall always installs once a newer version is found.
        /// </summary>
        private enum InstallOption { ChechOnly, InstallIfConfigured, ForceInstall }
        /// <summary>
        /// Taken with TryEnter only while a check is being started, so an overlapping timer tick
        /// and manual call make the later one return at once; the Status test in
        /// CheckAndInstallCore covers the time the check is running.
        /// </summary>
        private readonly object _lockObject = new object();
        /// <summary>
        /// Set by Dispose; CheckAndInstallCore and both completion callbacks test it, so no state
        /// change or event follows disposal.
        /// </summary>
        private bool _isDisposing;

        public Version VersionCurrent { get; }
        /// <summary>
        /// Newest version reported by the last check that found one; left unchanged when a check
        /// fails or finds nothing, and empty until the first such check.
        /// </summary>
        public Version VersionSeen { get; private set; }
        /// <summary>
        /// Set only after a successful install, then compared with VersionCurrent to choose the
        /// icon, the tooltip and the restart reason.
        /// </summary>
        public Version VersionInstalled { get; private set; }

        public UpdateCenterLog Log { get; }

        public UpdateCenterStatus Status { get; private set; }
        public OperationStatus LastOperationStatus { get; private set; }

        /// <summary>
        /// Persisted time of the last completed check; it can be null when nothing was stored yet.
        /// </summary>
        private DbTimeWn _lastUpdateCheck;
        /// <summary>
        /// Base time for scheduling; it falls back to the start time when nothing was stored, so
        /// the first scheduled check comes one interval after Initialize.
        /// </summary>
        private DbTime _lastUpdateCheckCalc;

        /// <summary>
        /// Tasks returned by the async calls; they are never awaited, only polled by
        /// CheckContinuationTask.
        /// </summary>
        private Task _continuationTaskCheck;
        private Task _continuationTaskInstall;

        public DbTimeWn LastUpdateCheck
        {
            get { return _lastUpdateCheck; }
            // Every assignment writes through to the configuration and saves it, so each completed
            // operation persists its time.
            private set
            {
                _lastUpdateCheck = value;
                ConfigProxy.Updates.LastUpdateCheck = value;
                ConfigProxy.Methods.SaveVirtualConfiguration();
            }
        }

        public DateTime NextScheduledCheck
        {
            get
            {
                // Base time plus the configured interval, e.g. a last check at 08:00 with Hourly
                // gives 09:00.
                return ( _lastUpdateCheckCalc + scheduleInterval2TimeSpan( ConfigProxy.Updates.CheckEveryFrequency ) ).ValueNative;
            }
        }

        /// <summary>
        /// Timer call ids are seconds of the day and so never negative, which lets -1 mark a manual
        /// call.
        /// </summary>
        private const int TmCallIdManual = -1;
        /// <summary>
        /// Cleared on the first timer tick, which is the one that handles the check-at-launch
        /// setting.
        /// </summary>
        private bool _firstTimerCall = true;
        private Timer _nxTimer;

        internal UpdateCenter()
        {
            VersionCurrent = ServiceHub.Ptr.Get<IEntryAssemblyInfo>( false ).Version;
            VersionSeen = new Version();
            VersionInstalled = new Version();
            Status = UpdateCenterStatus.None;
            Log = new UpdateCenterLog();
            LastOperationStatus = new OperationStatus();
        }

        internal void Initialize()
        {
            if( IsInstalled == false )
            {
                Log.AddEntryNoAutomaticUpdates();
                return;
            }

            _lastUpdateCheck = ConfigProxy.Updates.LastUpdateCheck;
            // With no stored time, scheduling counts from now instead of treating a check as
            // overdue.
            _lastUpdateCheckCalc = _lastUpdateCheck.IsNotNull ? _lastUpdateCheck.ValueNative : DbTime.Now;
            Status = UpdateCenterStatus.Waiting;
            LastOperationStatus = getStatusOpInit();

            // The idle handler polls the stored tasks so that a fault in either is raised from the
            // idle callback.
            ServiceHub.Ptr.Get<IOnIdle>( false ).IdleWorker += OnIdleWorker;
            CreateTimer();
        }

        private void OnIdleWorker()
        {
            this.CheckContinuationTask( false );
        }

        internal void Dispose()
        {
            // Set before anything is torn down so callbacks that arrive during or after teardown
            // return early.
            _isDisposing = true;

            ServiceHub.Ptr.Get<IOnIdle>( false ).IdleWorker -= OnIdleWorker;
            Disposer.Dispose( ref _nxTimer );
        }

        private static OperationStatus getStatusCore( string line )
        {
            // The text is the formatted current time, then one line per argument, each indented
            // with a "»" marker.
            return new OperationStatus( $"{FormattingCenter.Date.Format( DateTime.Now )}\n »  {line}" );
        }

        private OperationStatus getStatusCore( string line1, string line2 )
        {
            return new OperationStatus( $"{FormattingCenter.Date.Format( DateTime.Now )}\n »  {line1}\n »  {line2}" );
        }

        private OperationStatus getStatusCore( string line, Exception exception )
        {
            return new OperationStatus( $"{FormattingCenter.Date.Format( DateTime.Now )}\n »  {line}", exception );
        }


        private static OperationStatus getStatusOpInit()
        {
            return getStatusCore( UpdateCenterResx.statusInit );
        }

        private static OperationStatus getStatusStartCheck( bool fAutomatic )
        {
            return getStatusCore( fAutomatic ? UpdateCenterResx.statusStartCheckAuto : UpdateCenterResx.statusStartCheckMan );
        }

        private OperationStatus getStatusCheckNoUpdate( bool fAutomatic )
        {
            return getStatusCore( fAutomatic ? UpdateCenterResx.statusCheckNoUpdateAuto : UpdateCenterResx.statusCheckNoUpdateMan );
        }

        private OperationStatus getStatusCheckError( bool fAutomatic, Exception exception )
        {
            return getStatusCore( fAutomatic ? UpdateCenterResx.statusCheckErrorAuto : UpdateCenterResx.statusCheckErrorMan, exception );
        }

        private OperationStatus getStatusStartDownload( bool fAutomatic )
        {
            return getStatusCore( fAutomatic ? UpdateCenterResx.statusStartDownloadAuto : UpdateCenterResx.statusStartDownloadMan );
        }

        private OperationStatus getStatusDownloadError( bool fAutomatic, Exception exception )
        {
            return getStatusCore( fAutomatic ? UpdateCenterResx.statusDownloadErrorAuto : UpdateCenterResx.statusDownloadErrorMan, exception );
        }

        private OperationStatus getStatusCheckUpdateWaiting( bool fAutomatic, Version ver )
        {
            return getStatusCore( fAutomatic ? UpdateCenterResx.statusCheckUpdateWaitingAuto : UpdateCenterResx.statusCheckUpdateWaitingMan, ver.ToString( 3 ) );
        }

        private OperationStatus getStatusDownloadInstallFinished( bool fAutomatic )
        {
            return getStatusCore( fAutomatic ? UpdateCenterResx.statusDownloadInstallFinishedAuto : UpdateCenterResx.statusDownloadInstallFinishedMan );
        }

        public void CheckUpdatesManual()
        {
            CheckAndInstall( TmCallIdManual, InstallOption.ChechOnly );
        }

        public void CheckAndInstallManual()
        {
            CheckAndInstall( TmCallIdManual, InstallOption.ForceInstall );
        }

        /// <summary>
        /// Polling the tasks first returns false while a previous check or install is still running
        /// and throws if one faulted; only then is the start lock tried.
        /// </summary>
        private void CheckAndInstall( int timerCallId, InstallOption installOption )
        {
            if( this.CheckContinuationTask(false) == false )
                return;

            if( Monitor.TryEnter( _lockObject ) == false )
                return;

            try
            {
                CheckAndInstallCore( timerCallId, installOption );
            }
            finally
            {
                Monitor.Exit( _lockObject );
            }
        }

        private void CheckAndInstallCore( int timerCallId, InstallOption installOption )
        {
            // Only a Waiting center starts a check, so a running check or install makes this call
            // a no-op.
            if( IsInstalled == false || Status != UpdateCenterStatus.Waiting || _isDisposing == true )
                return;

            var fAutomatic = timerCallId != TmCallIdManual;
            // Maps the option to a flag: InstallIfConfigured reads AutomaticInstall, ForceInstall
            // gives true and ChechOnly gives false.
            var fInstall = installOption == InstallOption.InstallIfConfigured
                ? ConfigProxy.Updates.AutomaticInstall
                : installOption == InstallOption.ForceInstall
                    ? true
                    : false;
            Log.AddEntryStart( fAutomatic, false );
            LastOperationStatus = getStatusStartCheck( fAutomatic );
            Status = UpdateCenterStatus.Checking;
            // The callback receives the failure exception, or null on success, together with the
            // flags captured here.
            _continuationTaskCheck = CoreCtx.VerManager.UpdateAsync( ( Exception exc ) => OnUpdateComplete( fAutomatic, fInstall, exc ) );
            CoreEvents.Updates.Rs_StatusChanged();
        }

        private void OnUpdateComplete( bool fAutomatic, bool fInstall, Exception exc )
        {
            if( _isDisposing == true )
                return;

            if( exc != null )
            {
                LastOperationStatus = getStatusCheckError( fAutomatic, exc );
                Log.AddEntryCompleteError( false, exc );

                OnCompleteAsyncCalls();
                return;
            }

            // Only the release channel (Rtm) is considered when looking for a newer version.
            var nvInfo = CoreCtx.VerManager.GetMostRecent( ApkChannelId.Rtm );
            // A missing or not-newer version counts as no update; e.g. current 2.4.1 and found
            // 2.4.1 still records 2.4.1 as seen.
            if( nvInfo == null || nvInfo.Version <= VersionCurrent )
            {
                LastOperationStatus = getStatusCheckNoUpdate( fAutomatic );
                Log.AddEntryCompleteNotAvailable( false );

                OnCompleteAsyncCalls( verSeen: nvInfo?.Version );
                return;
            }

            LastOperationStatus = getStatusCheckUpdateWaiting( fAutomatic, nvInfo.Version );
            Log.AddEntryCompleteOk( false, nvInfo.Version );

            // The check is closed first, setting Status back to Waiting and stamping the time,
            // before any install moves Status on to Installing.
            OnCompleteAsyncCalls( verSeen: nvInfo.Version );
            if( fInstall == false )
                return;

            // Fails while an install task is still running or the in-progress flag is set, e.g. by
            // InstallFromWeb; Status then stays Waiting.
            if( EnterInstaller() == false )
            {
                Log.AddEntryInstallerAlreadyRunning( fAutomatic );

                CoreEvents.Updates.Rs_StatusChanged();
                return;
            }

            Log.AddEntryStart( fAutomatic, true );
            LastOperationStatus = getStatusStartDownload( fAutomatic );
            Status = UpdateCenterStatus.Installing;
            // Progress percentages go through InstallProgressCallback to whatever UI callback is
            // registered.
            _continuationTaskInstall = new NewVersionInstaller( nvInfo, InstallProgressCallback, ex => OnInstallComplete( fAutomatic, nvInfo, ex ) ).InstallAsync();
            CoreEvents.Updates.Rs_StatusChanged();
        }

        private void OnInstallComplete( bool fAutomatic, NewVersionInfo newVersionInfo, Exception exc )
        {
            if( _isDisposing == true )
                return;

            if( exc != null )
            {
                LastOperationStatus = getStatusDownloadError( fAutomatic, exc );
                Log.AddEntryCompleteError( true, exc );

                // Clearing the flag on failure lets a later check or web install enter the
                // installer again.
                _installationInProgress = false;
                OnCompleteAsyncCalls();
                return;
            }

            LastOperationStatus = getStatusDownloadInstallFinished( fAutomatic );
            VersionInstalled = newVersionInfo.Version;
            Log.AddEntryCompleteOk( true, VersionInstalled );

            OnCompleteAsyncCalls( restart: true );
        }


        private void OnCompleteAsyncCalls( Version verSeen = null, bool restart = false )
        {
            // Both times are taken at completion, so the next scheduled check counts from when the
            // operation ended, not when it started.
            _lastUpdateCheckCalc = DbTime.Now;
            LastUpdateCheck = DbTimeWn.Now;
            Status = UpdateCenterStatus.Waiting;
            
            if( verSeen != null )
                VersionSeen = verSeen;

            CoreEvents.Updates.Rs_StatusChanged();
            CoreEvents.Updates.Rs_IconChanged();

            if( restart == true )
                CoreCtx.Restart.UpdateReason(RestartManagerReason.NewVersion, (VersionInstalled > VersionCurrent));
        }

        /// <summary>
        /// With forInstallation true only the install task is examined, since EnterInstaller runs
        /// from the check's own completion callback.
        /// </summary>
        private bool CheckContinuationTask( bool forInstallation )
        {
            if( forInstallation == false && CheckContinuationTask( _continuationTaskCheck, true ) == false )
                return false;

            if( CheckContinuationTask( _continuationTaskInstall, false ) == false )
                return false;

            return true;
        }

        /// <summary>
        /// Null means nothing was started and counts as free; a faulted task throws with the task's
        /// exception, and otherwise the result is IsCompleted, which includes canceled tasks.
        /// </summary>
        private static bool CheckContinuationTask( Task continuationTask, bool isCheckTask )
        {
            if( continuationTask == null )
                return true;

            if( continuationTask.IsFaulted == true )
            {
                if( isCheckTask == true )
                    throw ExceptionFactory.Updates_ContinuationTaskCheckFailed( continuationTask.Exception );

                throw ExceptionFactory.Updates_ContinuationTaskInstallFailed( continuationTask.Exception );
            }

            return continuationTask.IsCompleted;
        }

        private static TimeSpan scheduleInterval2TimeSpan( PolicyUpdateFrequency updateFrequency )
        {
            // Weekly gives 7 days, TwoDaily 2 days, Hourly 1 hour, and every other value falls to
            // the 1-day default.
            switch( updateFrequency )
            {
                case PolicyUpdateFrequency.Weekly:
                    return TimeSpan.FromDays( 7 );

                case PolicyUpdateFrequency.TwoDaily:
                    return TimeSpan.FromDays( 2 );

                case PolicyUpdateFrequency.Hourly:
                    return TimeSpan.FromHours( 1 );

                default:
                    return TimeSpan.FromDays( 1 );
            }
        }

        [Conditional( "DEBUG" )]
        private static void TimerDebug( int tmCallId, string formatter, params object[] fmtParams )
        {
        }

        private void CreateTimer()
        {
            // Ticks every 55 seconds, or every 10 seconds in debug builds; the tick only decides
            // whether a check is due.
            _nxTimer = new Timer( ApkCompilation.IsDebug ? 10000 : 55000 );
            _nxTimer.Elapsed += timer_Elapsed;
            _nxTimer.AutoReset = true;
            _nxTimer.Enabled = true;
        }

        private void timer_Elapsed( object sender, ElapsedEventArgs args )
        {
            if( ConfigProxy.Updates.AutomationEnabled == false )
                return;

            // Seconds since midnight of the signal, e.g. 13:05:20 gives 47120; always zero or
            // more, so these calls count as automatic.
            int sig = (int)args.SignalTime.TimeOfDay.TotalSeconds;
            TimerDebug( sig, "1. Timer elapsed starts - {0}.", sig );

            if( IsInstalled == false )
                return;

            TimerDebug( sig, "Update center is installed." );
            // Automatic checks run only while no newer version has been seen or installed and
            // automation is enabled.
            if( StatusIcon != UpdateCenterIcon.Automatic )
                return;
            
            TimerDebug( sig, "Update center icon is 'automatic'." );
            // On the first tick with CheckAtLaunch set, a check runs and the schedule test is
            // skipped for that tick; otherwise it falls through to the schedule test.
            if( _firstTimerCall == true )
            {
                _firstTimerCall = false;
            
                if( ConfigProxy.Updates.CheckAtLaunch == true )
                {
                    TimerDebug( sig, "First timer call after an application launch." );
                    CheckAndInstall( sig, InstallOption.InstallIfConfigured );
                    return;
                }
            }

            if( ConfigProxy.Updates.CheckEveryEnabled == true )
            {
                DateTime nextCheckDt = NextScheduledCheck;
                TimerDebug( sig, "Check update after a time period. Next scheduled = {0}", nextCheckDt );

                // The tick's own signal time is compared, so a check fires on the first tick at or
                // after the scheduled time.
                if( args.SignalTime < nextCheckDt )
                    return;
            
                TimerDebug( sig, "It is scheduled." );
            
                CheckAndInstall( sig, InstallOption.InstallIfConfigured );
            }
        }

        /// <summary>
        /// Only one UI callback is kept, and registering another replaces it.
        /// </summary>
        private Action<int> _uiProgressCallback;
        public void RegisterProgressCallback( Action<int> fnProgress )
        {
            _uiProgressCallback = fnProgress;
        }

        private void InstallProgressCallback( int percent )
        {
            _uiProgressCallback?.Invoke( percent );
        }

        private readonly object _lockInstaller = new object();
        private bool _installationInProgress;

        /// <summary>
        /// Test and set of the in-progress flag happen under one lock, so two callers cannot both
        /// get true.
        /// </summary>
        private bool EnterInstaller()
        {
            if( this.CheckContinuationTask( forInstallation: true ) == false )
                return false;

            Monitor.Enter( _lockInstaller );
            try
            {
                if( _installationInProgress == true )
                    return false;

                _installationInProgress = true;
                return true;
            }
            finally
            {
                Monitor.Exit( _lockInstaller );
            }
        }

        /// <summary>
        /// Runs an install outside the Status cycle: it needs only the in-progress flag, reports no
        /// progress, and clears the flag before fnFinish on both success and failure.
        /// </summary>
        public void InstallFromWeb( NewVersionInfo nvInfo, Action fnStart, Action fnFinish )
        {
            if( EnterInstaller() == false )
            {
                DialogBoxUI.TextWarning( "There is already another installation process running." );
                return;
            }

            fnStart();
            Log.AddEntryStartInstallFromWeb( nvInfo.ChannelId.ToString() );

            _continuationTaskInstall = new NewVersionInstaller( nvInfo, null, ( exc ) =>
                {
                    _installationInProgress = false;

                    if( exc != null )
                        Log.AddEntryFinishedFromWebError( exc.GetMultilineDesc() );
                    else
                        Log.AddEntryFinishedFromWebOk();

                    fnFinish();
                } ).InstallAsync();
        }

        public static bool IsInstalled
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Precedence is Downloaded, then Available, then Manual or Automatic; e.g. current 2.4
        /// with 2.5 seen and nothing installed gives Available.
        /// </summary>
        public UpdateCenterIcon StatusIcon
        {
            get
            {
                if( IsInstalled == false )
                    return UpdateCenterIcon.Disabled;

                if( VersionInstalled.IsEmpty() == false && VersionInstalled > VersionCurrent )
                    return UpdateCenterIcon.Downloaded;

                if( VersionSeen.IsEmpty() == false && VersionSeen > VersionCurrent )
                    return UpdateCenterIcon.Available;

                if( ConfigProxy.Updates.AutomationEnabled == false )
                    return UpdateCenterIcon.Manual;

                return UpdateCenterIcon.Automatic;
            }
        }

        /// <summary>
        /// Follows the same order as StatusIcon, so the tooltip always matches the icon.
        /// </summary>
        public string StatusTooltip
        {
            get
            {
                if( IsInstalled == false )
                    return UpdateCenterResx.tooltipDisabled;

                if( VersionInstalled.IsEmpty() == false && VersionInstalled > VersionCurrent )
                    return UpdateCenterResx.tooltipNewVersionDownloaded;

                if( VersionSeen.IsEmpty() == false && VersionSeen > VersionCurrent )
                    return UpdateCenterResx.tooltipNewVersionAvailable;

                if( ConfigProxy.Updates.AutomationEnabled == false )
                    return UpdateCenterResx.tooltipManual;

                return UpdateCenterResx.tooltipAutomatic;
            }
        }

        /// <summary>
        /// Immutable status text with an optional exception; the parameterless form gives empty
        /// text and no exception.
        /// </summary>
        public sealed class OperationStatus
        {
            public string Text { get; }
            public Exception Exc { get; }

            public OperationStatus() : this( string.Empty )
            {
            }

            public OperationStatus( string text, Exception exc = null )
            {
                Text = text;
                Exc = exc;
            }
        }
    }
}
