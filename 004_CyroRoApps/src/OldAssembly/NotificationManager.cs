/*
 * Shows three kinds of reminder balloons through a MapleNotify: a daily reminder at a configured
 * time of day, a reminder once the running job has lasted a configured number of minutes, and a
 * repeating reminder at a configured interval while a job runs. Initialize stores the notifier,
 * subscribes to settings, server-link and job events, computes the three due times and starts a
 * timer. Each tick compares the clock with the due times, shows whichever reminders are due and
 * recomputes them. A due-time field set to Null means that reminder is not scheduled.
 * DisposeManaged undoes the subscriptions and the timer only if Initialize ran.
 */
using System;
using System.Windows.Forms;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Db.Types;
using CyroRo.Server;
using CyroRo.Apps.Config;
using CyroRo.Apps.Extensions;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms.Notifications;

namespace CyroRo.Apps.OldAssembly
{
    using LocalRes = NotificationManagerResx;

    public class NotificationManager : DisposableOfManaged
    {
        /// <summary>
        /// Ticker's resolution in milliseconds.
        /// </summary>
        private const int timeResolution = 30000;

        /// <summary>
        /// Due time of the next repeating reminder, or Null when no job is running or the check is
        /// off.
        /// </summary>
        private DbTimeWn nextEveryMins;
        /// <summary>
        /// Due time of the repeating reminder last shown, used as the base for the next one so the
        /// interval does not drift by the tick delay.
        /// </summary>
        private DbTimeWn lastEveryMins;
        private DbTimeWn nextBeeper;
        private DbTimeWn nextTooLong;
        /// <summary>
        /// Task id of the job the too-long reminder was last shown for; EvaluateNextTooLong does
        /// not schedule it again while this matches the running task.
        /// </summary>
        private DbIntWn nextTooLongTaskId;

        /// <summary>
        /// True between Initialize and disposal; guards both DisposeManaged and the timer tick.
        /// </summary>
        private bool isWorking;
        /// <summary>
        /// True while the server link is open and JobChanged is subscribed; job-based reminders are
        /// scheduled only then.
        /// </summary>
        private bool isBusiness;
        /// <summary>
        /// Read once in Initialize; picks the toast text formats and the task name instead of the
        /// task path.
        /// </summary>
        private bool _toastFormat;
        private Timer theTimer;
        private MapleNotify refNotify;

        // Disposing

        protected override void DisposeManaged()
        {
            // Nothing was subscribed or created unless Initialize ran, so there is nothing to undo
            // otherwise.
            if (isWorking)
            {
                isWorking = false;
                FreeTimer();
                FreeBusinessObjects();
                CoreEvents.Settings.NotificationSettings -= stat_NotificationGroupChanged;
            }
            base.DisposeManaged();
        }

        private void FreeBusinessObjects()
        {
            ClientEvents.ServerLinkOpened -= businessLayer_BusinessOpened;
            ClientEvents.ServerLinkClosing -= businessLayer_BusinessClosing;
            CloseBusiness();
        }

        /// <summary>
        /// Initializes the whole object.
        /// </summary>
        public void Initialize(MapleNotify mn)
        {
            refNotify = mn;
            isWorking = true;

            _toastFormat = ServiceHub.Ptr.Get<INotificationHub>(false).ToastFormat;

            CoreEvents.Settings.NotificationSettings += stat_NotificationGroupChanged;

            // Must come before the evaluations, which read isBusiness set by OpenBusiness.
            MakeBusinessLayer();
            EvaluateNextBeeper();
            EvaluateNextTooLong(true);
            EvaluateNextEveryMins(true);
            MakeTimer();

            void MakeTimer()
            {
                theTimer = new Timer { Interval = timeResolution };
                theTimer.Tick += theTimer_Tick;
                theTimer.Start();
            }
        }

        private void FreeTimer()
        {
            if (theTimer == null) return;
            theTimer.Stop();
            theTimer.Tick -= theTimer_Tick;
            theTimer.Dispose();
            theTimer = null;
        }

        /// <summary>
        /// Initialize the Business-Layer object.
        /// </summary>
        private void MakeBusinessLayer()
        {
            ClientEvents.ServerLinkOpened += businessLayer_BusinessOpened;
            ClientEvents.ServerLinkClosing += businessLayer_BusinessClosing;

            // If the link is already open, ServerLinkOpened will not fire for it, so business mode
            // is entered here.
            if (ClientCtx.SLink.IsOpen)
                OpenBusiness();
        }

        private void OpenBusiness()
        {
            isBusiness = true;
            ClientCtx.VJob.JobChanged += adapterNotification_JobChanged;
        }

        private void CloseBusiness()
        {
            isBusiness = false;
            ClientCtx.VJob.JobChanged -= adapterNotification_JobChanged;
        }

        /// <summary>
        /// A job change counts as a new task, so both job-based reminders restart from now.
        /// </summary>
        private void adapterNotification_JobChanged(IDtoRunning job)
        {
            EvaluateNextTooLong(true);
            EvaluateNextEveryMins(true);
        }

        private void businessLayer_BusinessOpened()
        {
            OpenBusiness();
            EvaluateNextTooLong(true);
            EvaluateNextEveryMins(true);
        }

        private void businessLayer_BusinessClosing()
        {
            // isBusiness is cleared first so the evaluations below set both job-based due times to
            // Null.
            CloseBusiness();
            EvaluateNextTooLong(true);
            EvaluateNextEveryMins(true);
        }

        private void stat_NotificationGroupChanged()
        {
            // Passing false keeps the repeating reminder anchored to lastEveryMins and keeps the
            // stored task id, so a too-long reminder already shown for the current task is not
            // scheduled again.
            EvaluateNextBeeper();
            EvaluateNextTooLong(false);
            EvaluateNextEveryMins(false);
        }

        // Evaluating

        private void EvaluateNextBeeper()
        {
            if (ConfigProxy.General.Reminder.TooLateCheck)
            {
                // Example: TooLateTime 17:30 at 18:00 gives today 17:30, which has passed, so it
                // moves to 17:30 tomorrow.
                nextBeeper = DateTime.Now.Date + ConfigProxy.General.Reminder.TooLateTime;
                if (nextBeeper.ValueNative < DateTime.Now)
                    nextBeeper = nextBeeper.ValueNative.AddDays(1);
            }
            else
                nextBeeper = DbTimeWn.Null;
        }

        private static double GetMinutes(int minutes)
        {
            return minutes;
        }

        private void EvaluateNextTooLong(bool fNewTask)
        {
            // Example: task started 09:00 with TooLongMins 120 gives a due time of 11:00.
            if (ConfigProxy.General.Reminder.TooLongCheck && isBusiness && ClientCtx.VJob.QrJob.IsRunning()
                && nextTooLongTaskId != ClientCtx.VJob.QrJob.CxTaskId())
                nextTooLong = ClientCtx.VJob.QrJob.CxStarted().ValueNative.AddMinutes(
                    GetMinutes(ConfigProxy.General.Reminder.TooLongMins));
            else
                nextTooLong = DbTimeWn.Null;
            // The id is reset only after the comparison above, so a new task is not blocked by the
            // previous one.
            if (fNewTask)
                nextTooLongTaskId = DbIntWn.Null;
        }

        private void EvaluateNextEveryMins(bool fNewTask)
        {
            if (ConfigProxy.General.Reminder.EveryMinCheck && isBusiness && ClientCtx.VJob.QrJob.IsRunning())
            {
                // Example: interval 15 minutes, last reminder due 10:00, tick at 10:00:25 gives
                // the next one at 10:15, not 10:15:25.
                DbTimeWn startTime = fNewTask || lastEveryMins.IsNull ? (DbTimeWn)DateTime.Now : lastEveryMins;
                nextEveryMins = startTime.ValueNative.AddMinutes(GetMinutes(ConfigProxy.General.Reminder.EveryMinMins));
            }
            else
            {
                nextEveryMins = DbTimeWn.Null;
                lastEveryMins = DbTimeWn.Null;
            }
        }

        // Handling the event

        private void theTimer_Tick(object sender, EventArgs e)
        {
            if (!isWorking) return;

            // Beeps
            if (nextEveryMins.IsNotNull && DateTime.Now > nextEveryMins.ValueNative)
            {
                // Saved before clearing so EvaluateNextEveryMins(false) builds on the due time
                // just passed.
                lastEveryMins = nextEveryMins;
                nextEveryMins = DbTimeWn.Null;
                DisplayEveryMins();
                EvaluateNextEveryMins(false);
            }

            if (nextBeeper.IsNotNull && DateTime.Now > nextBeeper.ValueNative)
            {
                nextBeeper = DbTimeWn.Null;
                DisplayBeeper();
                // Recomputing after the time has passed yields the same time tomorrow.
                EvaluateNextBeeper();
            }

            if (nextTooLong.IsNotNull && DateTime.Now > nextTooLong.ValueNative)
            {
                nextTooLong = DbTimeWn.Null;
                // The job may have stopped since scheduling; the reminder is then dropped without
                // being shown.
                if (isBusiness && ClientCtx.VJob.QrJob.IsRunning())
                {
                    // Recording the task id stops later evaluations from scheduling this reminder
                    // again for the same task.
                    nextTooLongTaskId = ClientCtx.VJob.QrJob.CxTaskId();
                    DisplayTooLong();
                }
            }
        }

        // Visualization

        private void DisplayNotification(string notificationText)
        {
            refNotify.ShowBalloonInformation(LocalRes.Title, notificationText);
        }

        private void DisplayBeeper()
        {
            DisplayNotification(DisplayBeeperText());
        }

        private void DisplayTooLong()
        {
            DisplayNotification(DisplayTooLongText());
        }

        private void DisplayEveryMins()
        {
            DisplayNotification(DisplayEveryMinsText());
        }

        private static string DisplayBeeperText()
        {
            // Fills the format with the configured time of day and the current time.
            return string.Format(LocalRes.TooLate,
                DateTime.Today.Add(ConfigProxy.General.Reminder.TooLateTime).ToShortTimeString(), DateTime.Now.ToShortTimeString());
        }

        private string DisplayTooLongText()
        {
            return string.Format(
                _toastFormat ? LocalRes.TooLongToast : LocalRes.TooLong,
                ConfigProxy.General.Reminder.TooLongMins,
                _toastFormat ? ClientCtx.VJob.QrTaskName: ClientCtx.VJob.QrTaskPath,
                TransformToDurationStr(ClientCtx.VJob.QrJob.CxStarted().ValueNative));
        }

        private string DisplayEveryMinsText()
        {
            return string.Format(
                _toastFormat ? LocalRes.EveryMinToast : LocalRes.EveryMin,
                    ConfigProxy.General.Reminder.EveryMinMins,
                    _toastFormat ? ClientCtx.VJob.QrTaskName : ClientCtx.VJob.QrTaskPath,
                    TransformToDurationStr(ClientCtx.VJob.QrJob.CxStarted().ValueNative));
        }

        private static string TransformToDurationStr(DateTime startedOn)
        {
            TimeSpan diffTime = DateTime.Now - startedOn;

            // Whole days are folded into hours; example: 1 day 2 h 5 min gives hours 26, minutes
            // 5, while under one hour the no-hours format is used.
            int hours = diffTime.Days * 24 + diffTime.Hours;
            int minutes = diffTime.Minutes;

            return string.Format((hours > 0) ? LocalRes.DurationHours : LocalRes.DurationNoHours, hours, minutes);
        }
    }
}
