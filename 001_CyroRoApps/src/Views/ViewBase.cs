/*
 * Lifecycle base for views registered with the client view container: construction registers the
 * view and disposal unregisters it. A view is linked by OnLinkOpened and becomes initialized in
 * one of three ways: by AutoInitialize at link open when selfLoading, by MarkInitialized from
 * derived code, or lazily in EnsureLinked when permanent. Notification batches from OnEvent go by
 * type to virtual handlers, but only while the view is initialized. Closing the link destroys its
 * data and disposes views that are not permanent.
 */
using System;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Collections;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools;
using CyroRo.Server;
using CyroRo.Server.Notifications;

namespace CyroRo.Apps.Views
{
    public abstract class ViewBase : DisposableOfManaged, IViewItem
    {
        protected bool IsInitialized { get; private set; }

        /// <summary>
        /// Non-permanent views dispose themselves on link close. Permanent ones survive it, and
        /// EnsureLinked initializes them on demand.
        /// </summary>
        private readonly bool permanent;
        /// <summary>
        /// When set, AutoInitialize runs as soon as the link opens.
        /// </summary>
        private readonly bool selfLoading;
        /// <summary>
        /// True between OnLinkOpened and OnLinkClosed, and most members require it.
        /// </summary>
        private bool isLinked;

        protected ViewBase(bool permanent)
            : this(permanent, false)
        {
        }

        protected ViewBase(bool permenent, bool selfLoading)
        {
            this.permanent = permenent;
            this.selfLoading = selfLoading;

            IsInitialized = false;
            isLinked = false;

            // Registration happens at construction, so every instance is known to the container
            // before any link opens; DisposeManaged undoes it.
            ClientCtx.SViewContainer.RegisterView(this);
        }

        protected override void DisposeManaged()
        {
            // DestroyData runs only for views that were initialized, so derived classes never
            // release data they did not build.
            if (IsInitialized)
            {
                DestroyData();
                IsInitialized = false;
            }
            ClientCtx.SViewContainer.UnregisterView(this);

            base.DisposeManaged();
        }

        protected abstract void DestroyData();
        protected virtual void AutoInitialize() { }

        // Members

        private void CheckObjectState(string procedureName, bool mustBeLinked = true)
        {
            // Throws once disposed. Unless mustBeLinked is false, it also throws while the view is
            // not linked.
            ThrowIfDisposed();

            if (mustBeLinked && !isLinked)
                throw ExceptionFactory.ViewBase_NoLink(GetType().FullName);
        }

        /// <summary>
        /// Lets views that load their own data flag readiness afterwards; this requires an open
        /// link.
        /// </summary>
        protected void MarkInitialized()
        {
            CheckObjectState("ViewBase.MarkInitialized");
            IsInitialized = true;
        }

        void IViewItem.OnLinkClosed()
        {
            // Closing a link that was never opened throws.
            if (!isLinked)
                throw ExceptionFactory.ViewBase_NoLinkedOnClose();
            isLinked = false;

            if (IsInitialized)
            {
                DestroyData();
                IsInitialized = false;
            }
            // Disposing here means later calls on a non-permanent view fail in ThrowIfDisposed, so
            // it cannot be linked again.
            if (!permanent)
                Dispose();
        }

        void IViewItem.OnLinkOpened()
        {
            // Passes false because the view is not linked yet at this point; opening an already
            // open link throws.
            CheckObjectState("ViewBase.OnLinkOpened", false);
            if (isLinked)
                throw ExceptionFactory.ViewBase_LinkedOnOpened();
            isLinked = true;

            if (selfLoading)
            {
                AutoInitialize();
                IsInitialized = true;
            }
        }

        void IViewItem.OnEvent(IFrozenCollection<NotificationBase> notifications)
        {
            if (notifications == null) throw CheckPoint.ParameterIsNull("notifications");

            CheckObjectState("ViewBase.OnEvent");

            // An uninitialized view drops the batch silently, so notifications are not queued for
            // later.
            if (!IsInitialized) return;

            foreach (var notification in notifications) DispatchNotification(notification);
        }

        protected void EnsureLinked()
        {
            CheckObjectState("ViewBase.EnsureLinked");
            // For a permanent view, the first guarded access loads its data. For example,
            // ViewJob's first QrJob read runs AutoInitialize. A non-permanent view that is not
            // initialized throws instead.
            if (!IsInitialized && permanent)
            {
                AutoInitialize();
                IsInitialized = true;
            }
            if (!IsInitialized)
                throw ExceptionFactory.ViewBase_NotInitialized(GetType().FullName);
        }

        // Notifications.

        private void DispatchNotification(NotificationBase notification)
        {
            if (notification == null) throw CheckPoint.ParameterIsNull("notification");

            // Each type is cast to its concrete notification and passed to its handler. An
            // unlisted type throws, so each new NotificationType needs a case here.
            switch (notification.Type)
            {
                case NotificationType.JobDeleted:
                    OnOpeJobDeleted(notification.Casted<OpeJobDeleted>());
                    break;

                case NotificationType.JobStarted:
                    OnOpeJobStarted(notification.Casted<OpeJobStarted>());
                    break;

                case NotificationType.JobStopped:
                    OnOpeJobStopped(notification.Casted<OpeJobStopped>());
                    break;

                case NotificationType.TaskAdded:
                    OnOpeTaskAdded(notification.Casted<OpeTaskAdded>());
                    break;

                case NotificationType.TaskChanged:
                    OnOpeTaskChanged(notification.Casted<OpeTaskChanged>());
                    break;

                case NotificationType.TaskDeleted:
                    OnOpeTaskDeleted(notification.Casted<OpeTaskDeleted>());
                    break;

                case NotificationType.TaskSorted:
                    OnOpeTaskSorted(notification.Casted<OpeTaskSorted>());
                    break;

                case NotificationType.TasksPathsChanged:
                    OnOpeTasksPathsChanged(notification.Casted<OpeTasksPathsChanged>());
                    break;

                case NotificationType.WorkItemAdded:
                    OnOpeWorkItemAdded(notification.Casted<OpeWorkItemAdded>());
                    break;

                case NotificationType.WorkItemUpdated:
                    OnOpeWorkItemUpdated(notification.Casted<OpeWorkItemUpdated>());
                    break;

                case NotificationType.WorkItemDeleted:
                    OnOpeWorkItemDeleted(notification.Casted<OpeWorkItemDeleted>());
                    break;

                case NotificationType.WorkItemsDeleted:
                    OnOpeWorkItemsDeleted(notification.Casted<OpeWorkItemsDeleted>());
                    break;

                case NotificationType.WorkItemsRate:
                    OnOpeWorkItemsRate(notification.Casted<OpeWorkItemsRate>());
                    break;

                case NotificationType.WorkItemUpdateMany:
                    OnOpeWorkItemUpdateMany(notification.Casted<OpeWorkItemUpdateMany>());
                    break;

                case NotificationType.DatabaseChanged:
                    OnOpeDatabaseChanged(notification.Casted<OpeDatabaseChanged>());
                    break;

                case NotificationType.TaskReparent:
                    OnOpeTaskReparent(notification.Casted<OpeTaskReparent>());
                    break;

                case NotificationType.TaskStructurePaste:
                    OnOpeTaskStructurePaste(notification.Casted<OpeTaskStructurePaste>());
                    break;

                default:
                    throw CheckPoint.SwitchCaseMissing(notification.Type);
            }
        }

        // Notitication methods.

        protected virtual void OnOpeJobDeleted(OpeJobDeleted iOpeJobDeleted) { }
        /// <summary>
        /// The handlers do nothing by default, so a derived view overrides only the notifications
        /// it cares about.
        /// </summary>
        protected virtual void OnOpeJobStarted(OpeJobStarted iOpeJobStarted) { }
        protected virtual void OnOpeJobStopped(OpeJobStopped iOpeJobStopped) { }

        protected virtual void OnOpeTaskAdded(OpeTaskAdded iOpeTaskAdded) { }
        protected virtual void OnOpeTaskChanged(OpeTaskChanged iOpeTaskChanged) { }
        protected virtual void OnOpeTaskDeleted(OpeTaskDeleted iOpeTaskDeleted) { }
        protected virtual void OnOpeTaskSorted(OpeTaskSorted iOpeTaskSorted) { }
        protected virtual void OnOpeTasksPathsChanged(OpeTasksPathsChanged iOpeTasksPathsChanged) { }

        protected virtual void OnOpeWorkItemAdded(OpeWorkItemAdded iOpeWorkItemAdded) { }
        protected virtual void OnOpeWorkItemUpdated(OpeWorkItemUpdated iOpeWorkItemUpdated) { }

        protected virtual void OnOpeWorkItemDeleted(OpeWorkItemDeleted iOpeWorkItemDeleted) { }
        protected virtual void OnOpeWorkItemsDeleted(OpeWorkItemsDeleted iOpeWorkItemsDeleted) { }
        protected virtual void OnOpeWorkItemsRate(OpeWorkItemsRate opeWorkItemsRate) { }
        protected virtual void OnOpeWorkItemUpdateMany(OpeWorkItemUpdateMany opeWorkItemUpdateMany) { }

        protected virtual void OnOpeDatabaseChanged(OpeDatabaseChanged opeDatabaseChanged) { }

        protected virtual void OnOpeTaskReparent(OpeTaskReparent opeTaskReparent) { }
        protected virtual void OnOpeTaskStructurePaste(OpeTaskStructurePaste opeTaskStructurePaste) { }
    }
}
