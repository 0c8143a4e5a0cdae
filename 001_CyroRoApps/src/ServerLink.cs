/*
 * Wraps a logic-layer host created by LogicLayerFactory and keeps a set of registered view items
 * that it drives through the link's lifetime. OpenLink opens the host, loads database
 * configuration, tells every view the link opened, raises the opened event and may warn about a
 * long-running job. CloseLink runs the reverse: closing event, views told it closed, configuration
 * saved while the host is still open, host closed, closed event. PrepareToCloseLink applies the
 * running-task policy and returns false when the user cancels. CloseLink does not apply that
 * policy itself, so callers run PrepareToCloseLink first. Incoming notifications are fanned out to
 * every registered view.
 */
using System;
using System.Linq;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Tools.Collections;
using System.Collections.Generic;
using Soldetix.Auriga.Db.Inter;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms.Notifications;
using CyroRo.Server;
using CyroRo.Server.Notifications;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using CyroRo.Apps.Extensions;
using Soldetix.Builder.Framework;

namespace CyroRo.Apps
{
    /// <summary>
    /// Оболочка связи с сервером данных, управляющим
    /// содержимым элементами представлений на клиенте.
    /// </summary>
    public sealed class ServerLink : DisposableOfManaged, IViewContainer
    {
        /// <summary>
        /// Created in the constructor and released in DisposeManaged. Every property and method of
        /// this class that reaches the database goes through it.
        /// </summary>
        private ILogicLayerHost logicHost;

        /// <summary>
        /// Множество элементов представления.
        /// </summary>
        private readonly HashSet<IViewItem> viewItems;

        //------------------------ LINK TO SERVER ---------------------------=

        /// <summary>
        /// Открыт ли сервер данных.
        /// </summary>
        public bool IsOpen
        {
            get { return logicHost.IsOpen; }
        }

        //---------------------------------------------------------------------

        /// <summary>
        /// Расположение в файловой системе файла базы данных.
        /// </summary>
        public string DbLocation
        {
            get { return logicHost.DbLocation; }
        }

        //---------------------------------------------------------------------

        /// <summary>
        /// База данных зашифрована при хранении?
        /// </summary>
        public bool Encrypted
        {
            get {return logicHost.DbEncrypted; }
        }

      

        //---------------------------------------------------------------------

        internal ILogicLayer Logic
        {
            get { return logicHost.Logic; }
        }

        //---------------------------------------------------------------------

        public IDbaDatabase GetDatabase()
        {
            return logicHost.GetDatabase();
        }


        //------------------------ CREATE AND DISPOSE -----------------------=

        internal ServerLink()
        {
            // The host is created here but not opened. IsOpen stays false until OpenLink succeeds.
            logicHost = LogicLayerFactory.MakeInstance();

            // Инициализация списка ссылок.
            viewItems = new HashSet<IViewItem>();
        }

        //---------------------------------------------------------------------

        protected override void DisposeManaged()
        {
            // The host is released before the base class runs its own managed disposal.
            Disposer.Dispose(ref logicHost);

            base.DisposeManaged();
        }

        //------------------------- OPEN AND CLOSE --------------------------=

        public bool PrepareToCloseLink(DbCloseReasonEx closeReason)
        {
            // When the link is already closed there is no job to guard, so closing is allowed
            // without consulting any policy.
            return logicHost.IsOpen
                ? CheckForRunningJobOnClose(closeReason)
                : true; // Не имеет значения
        }

        //---------------------------------------------------------------------

        public void CloseLink()
        {
            // A second call, or a call before OpenLink, returns here without raising any events or
            // notifying views.
            if (!logicHost.IsOpen)
            {
                return;
            }

            ClientEvents.Rs_ServerLinkClosing();
            
            // Views get OnLinkClosed while the host is still open.
            NotifyViewsOnLinkClosed();

            // Writes through logicHost.Logic.Settings, so it must run before logicHost.Close.
            SaveConfiguration();

            logicHost.Close();

            ClientEvents.Rs_ServerLinkClosed();
        }

        //---------------------------------------------------------------------

        /// <summary>
        /// Возбуждает BusinessException.
        /// </summary>
        public void OpenLink(string databaseLocation, string databasePassword)
        {
            // If Open throws, none of the later steps run. Configuration is not loaded, views are
            // not notified and no opened event is raised.
            logicHost.Open(databaseLocation, databasePassword, ConfigProxy.Database.OpenDatabaseShared);

            // Load failures are recorded through InfoCenterAdder rather than thrown, so a bad
            // stored configuration does not stop the link from opening.
            LoadConfiguration();
           
            NotifyViewsOnLinkOpened();

            ClientEvents.Rs_ServerLinkOpened();

            // Runs last and only shows a balloon warning, so it cannot undo the open.
            CheckForRunningJobOnOpen();
        }

        //---------------------------------------------------------------------

        public IDbaDatabase OpenForRestore(string databaseLocation, string databasePassword)
        {
            // Only opens the host and returns its database. Configuration is not loaded, views are
            // not notified and no events are raised.
            return logicHost.OpenForRestore(databaseLocation, databasePassword);
        }

        //========================== IViewContainer =========================

        void IViewContainer.RegisterView(IViewItem view)
        {
            if (view == null)
            {
                throw CheckPoint.ParameterIsNull("view");
            }

            // A view can be registered only once. The duplicate message names the view by its full
            // type name.
            if (viewItems.Contains(view))
            {
                throw ExceptionFactory.ServerLink_ViewAlreadyRegistered(view.GetType().FullName);
            }

            viewItems.Add(view);

            // A view registered while the link is already open gets OnLinkOpened at once, matching
            // what views present at open time received. A view registered while closed waits for
            // the next OpenLink.
            if (IsOpen)
            {
                view.OnLinkOpened();
            }
        }

        //---------------------------------------------------------------------

        void IViewContainer.UnregisterView(IViewItem view)
        {
            if (view == null)
            {
                throw CheckPoint.ParameterIsNull("view");
            }

            // Removal does not call OnLinkClosed, even if the link is open.
            if (!viewItems.Contains(view))
            {
                throw ExceptionFactory.ServerLink_ViewNotRegistered(view.GetType().Name);
            }

            viewItems.Remove(view);
        }

        //------------------------------ AUX ------------------------------=

        private void NotifyViewsOnLinkOpened()
        {
            foreach (IViewItem view in viewItems)
            {
                view.OnLinkOpened();
            }
        }

        //---------------------------------------------------------------------

        private void NotifyViewsOnLinkClosed()
        {
            // Iterates over a copy of the set, so a view may unregister itself inside OnLinkClosed
            // without breaking the loop.
            foreach (IViewItem viewItem in viewItems.ToArray())
            {
                viewItem.OnLinkClosed();
            }
        }

        //---------------------------------------------------------------------

        internal void NotifyViewsOnEvent(IList<NotificationBase> notifications)
        {
            // One wrapper is built and the same instance is handed to every view. HashSet
            // enumeration order is unspecified, so views receive it in no guaranteed order.
            FrozenCollection<NotificationBase> frozenCollection = FrozenCollection.MakeInstance(notifications);

            foreach (IViewItem viewItem in viewItems)
            {
                viewItem.OnEvent(frozenCollection);
            }
        }

        //---------------------------------------------------------------------

        private static void CheckForRunningJobOnOpen()
        {
            // Three conditions end the check silently, in this order: the warning is switched off,
            // no job is running, or the job has run no longer than DbOpenWarnMinutes.
            if (!ConfigProxy.Database.DbOpenWarnIfRunning)
            {
                return;
            }

            if (!ClientCtx.VJob.QrJob.IsRunning())
            {
                return;
            }

            TimeSpan durationPreview = DateTime.Now - ClientCtx.VJob.QrJob.CxStarted().ValueNative;
            // The comparison uses <=, so a job exactly at the limit gives no warning. With a limit
            // of 30, a job started 30 minutes ago is ignored and one started 45 minutes ago
            // triggers the warning.
            if (durationPreview.TotalMinutes <= ConfigProxy.Database.DbOpenWarnMinutes)
            {
                return;
            }
            
            // The builder starts with the resource text; 256 is only its initial capacity.
            System.Text.StringBuilder message = new System.Text.StringBuilder(ClientResx.DbOpenWarnRunningTask,256);

            // In toast format the extra lines hold just the task name and duration. Otherwise the
            // message gets labelled lines for the database file, the task path and the duration.
            if (ServiceHub.Ptr.Get<INotificationHub>(false).ToastFormat)
            {
                message.AppendFormat("\n{0}", ClientCtx.VJob.QrTaskName);
                message.AppendFormat("\n{0}", FormattingCenter.Duration.FormatDefault(durationPreview));
            }
            else
            {
                // GetFileName keeps only the file name part of DbLocation, dropping the
                // directories.
                message.AppendFormat("\n\n{0} {1}", UserResponseDialogsResx.PairDatabase, System.IO.Path.GetFileName(ClientCtx.SLink.DbLocation));
                message.AppendFormat("\n{0} {1}", UserResponseDialogsResx.PairTask, ClientCtx.VJob.QrTaskPath);
                message.AppendFormat("\n{0} {1}", UserResponseDialogsResx.PairDuration, FormattingCenter.Duration.FormatDefault(durationPreview));
            }

            StandardUI.NotificationArea.ShowBalloonWarning(AppInfo.Ptr.Name, message.ToString());
        }

        //---------------------------------------------------------------------

        ///<returns>
        /// Возвращает false в случае запроса пользователя о не закрывании Link
        /// при выполняющейся задаче, иначе true.
        /// </returns>
        private static bool CheckForRunningJobOnClose(DbCloseReasonEx closeReason)
        {
            PolicyRunningTask runningPolicy;
            // Maps the close reason to a policy. A restart always uses Leave and so never prompts.
            // An unlisted reason throws through CheckPoint.SwitchCaseMissing.
            switch (closeReason)
            {
                case DbCloseReasonEx.DatabaseClose:
                    runningPolicy = ConfigProxy.Policies.RunningTaskCloseDb;
                    break;

                case DbCloseReasonEx.ApplicationQuit:
                    runningPolicy = ConfigProxy.Policies.RunningTaskExitApp;
                    break;

                case DbCloseReasonEx.ApplicationRestart:
                    runningPolicy = PolicyRunningTask.Leave;
                    break;

                case DbCloseReasonEx.SystemShutdown:
                    runningPolicy = ConfigProxy.Policies.RunningTaskShutDown;
                    break;

                default:
                    throw CheckPoint.SwitchCaseMissing(closeReason);
            }

            // Leave allows the close without even checking whether a job is running.
            if (runningPolicy == PolicyRunningTask.Leave)
            {
                return true;
            }

            // With no running job, every policy except CancelAction-by-config falls through to
            // true; no dialog is shown.
            if (ClientCtx.VJob.QrJob.IsRunning())
            {
                if (runningPolicy == PolicyRunningTask.Ask)
                {
                    // The dialog answer replaces Ask with the user's choice. The last argument is
                    // true only when the application is quitting.
                    runningPolicy = UserResponseDialogs.AskRunningPolicyTask(
                        ClientCtx.VJob.QrTaskPath,
                        ClientCtx.VJob.QrJob.CxStarted().ValueNative,
                        closeReason == DbCloseReasonEx.ApplicationQuit);
                }

                // An answer of Leave or Ask leaves the task running and allows the close.
                switch (runningPolicy)
                {
                    case PolicyRunningTask.Cancel:
                        StandardOperations.Running.Cancel(true);
                        break;

                    case PolicyRunningTask.Stop:
                        StandardOperations.Running.Stop(false);
                        break;

                    case PolicyRunningTask.CancelAction:
                        // CancelAction is the only result that returns false, which is what makes
                        // PrepareToCloseLink refuse the close.
                        return false;
                }
            }

            return true;
        }

        //---------------------------------------------------------------------

        private void LoadConfiguration()
        {
            // A failure can arrive either as the returned exception or as a thrown one. Both end
            // up in loadException and are registered once, and nothing propagates to OpenLink.
            Exception loadException = null;

            try
            {
                // The configuration text stored in the database settings is handed to ConfigProxy
                // for parsing.
                loadException = ConfigProxy.Methods.LoadDatabaseConfiguration(logicHost.Logic.Settings.GetConfiguration().ValueNative);
            }
            catch (Exception ex)
            {
                loadException = ex;
            }

            if (null != loadException)
            {
                InfoCenterAdder.Register_LoadConfig_Database(loadException, DbLocation);
            }
        }

        //---------------------------------------------------------------------

        /// <summary>
        /// Сохранить настройки в базе данных.
        /// </summary>
        private void SaveConfiguration()
        {
            // Skips all work, including the database write, when ConfigProxy reports nothing
            // changed.
            if (!ConfigProxy.Methods.DatabaseConfigurationNeedsSave())
            {
                return;
            }
            
            Exception saveException = null;
            
            try
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                // SaveDatabaseConfiguration fills sb and returns an exception on failure or null
                // on success. The text is written to the database only on null, so a failed
                // serialization never overwrites the stored configuration.
                if (null == (saveException = ConfigProxy.Methods.SaveDatabaseConfiguration(sb)))
                {
                    logicHost.Logic.Settings.SaveConfiguration(sb.ToString());
                }
            }
            catch (Exception ex)
            {
                saveException = ex;
            }

            if (null != saveException)
            {
                // The error is recorded with the database location and CloseLink continues to
                // close the host.
                InfoCenterAdder.Register_SaveConfig_Database(saveException, DbLocation);
            }
        }
    }
}
