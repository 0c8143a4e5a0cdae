/*
 * Permanent view of the running job and its task's full name and rate. State is loaded from the
 * running-job service when EnsureLinked first initializes the view. Job start, stop and delete
 * notifications and task change, path change and reparent notifications then keep it current and
 * raise JobChanged or TaskChanged. UpdateTask reloads task data, and ChangeJob calls it only when
 * the task id differs. DestroyData clears the state and drops all subscribers.
 */
using System;
using Soldetix.Auriga.Db.Types;
using CyroRo.Apps.Extensions;
using CyroRo.Server;
using CyroRo.Server.Notifications;

namespace CyroRo.Apps.Views
{
    public sealed class ViewJob : ViewBase
    {
        internal ViewJob() : base(true) { }

        /// <summary>
        /// Setting the events to null means subscribers must subscribe again after the view is
        /// initialized anew.
        /// </summary>
        protected override void DestroyData()
        {
            presentJob = null;
            taskFn = TaskFullName.Empty;
            taskRate = DbDecimalWn.Null;
            DetachEvents();
        }

        /// <summary>
        /// This class is not selfLoading, so this runs from EnsureLinked on first access.
        /// </summary>
        protected override void AutoInitialize()
        {
            presentJob = ClientCtx.SLogic.Running.Get(); // presentJob could be null
            UpdateTask();
        }

        // Change job (Task is part of job).

        public event Action<IDtoRunning> JobChanged;

        public event Action<TaskFullName> TaskChanged;

        private void OnJobChanged()
        {
            if (JobChanged != null) JobChanged(presentJob);
        }

        private void OnTaskChanged()
        {
            if (TaskChanged != null) TaskChanged(taskFn);
        }

        private void DetachEvents()
        {
            JobChanged = null;
            TaskChanged = null;
        }

        // Information about Job/Task.

        public IDtoRunning QrJob
        {
            get
            {
                EnsureLinked();
                return presentJob;
            }
        }

        public string QrTaskPath
        {
            get
            {
                EnsureLinked();
                // Gives an empty string when no task name is held.
                return taskFn == null ? string.Empty : taskFn.Path;
            }
        }

        public string QrTaskName
        {
            get
            {
                EnsureLinked();
                return taskFn == null ? string.Empty : taskFn.Name;
            }
        }

        private void UpdateTask()
        {
            // With no task id, the name falls back to TaskFullName.Empty and the rate to Null
            // rather than keeping stale values.
            var taskId = presentJob.CxTaskId();
            if (taskId.IsNotNull)
            {
                taskFn = ClientCtx.VTasks.GetTaskFullName(taskId);
                taskRate = ClientCtx.VTasks.GetTaskRate(taskId);
            }
            else
            {
                taskFn = TaskFullName.Empty;
                taskRate = DbDecimalWn.Null;
            }
        }

        // Proxy.

        public DurationValue GetDurationValue()
        {
            var result = new DurationValue();
            // Reading QrJob goes through EnsureLinked. For a job that is not running, a default
            // DurationValue is returned.
            if (QrJob.IsRunning())
            {
                result.Duration = DbTimeWn.Now - QrJob.Started;
                // The value is derived from the elapsed duration and the cached rate of the job's
                // task.
                result.Value = DurationValue.CalculateValue(result.Duration, taskRate);
            }
            return result;
        }

        // Protected members.

        private void ChangeJob(IDtoRunning newJob)
        {
            // Task ids are read before presentJob is replaced, so task name and rate are reloaded
            // only when the new job has a different task.
            var oldTaskId = presentJob.CxTaskId();
            var newTaskId = newJob.CxTaskId();

            presentJob = newJob;
            if (oldTaskId != newTaskId) UpdateTask();
        }

        protected override void OnOpeJobDeleted(OpeJobDeleted iOpeJobDeleted)
        {
            ChangeJob(null);
            OnJobChanged();
        }

        protected override void OnOpeTaskChanged(OpeTaskChanged iOpeTaskChanged)
        {
            const TaskChangedFields changedFields =
                TaskChangedFields.ParentId | TaskChangedFields.Name | TaskChangedFields.Rate;

            var taskId = presentJob.CxTaskId();

            // Reacts only when the changed task is the job's own task and its parent, name or rate
            // changed; other field changes are ignored.
            if ((taskId == iOpeTaskChanged.Task.Id) && (iOpeTaskChanged.ChangedFields & changedFields) != 0)
            {
                UpdateTask();
                OnTaskChanged();
            }
        }

        protected override void OnOpeTasksPathsChanged(OpeTasksPathsChanged iOpeTasksPathsChanged)
        {
            if (presentJob != null)
            {
                // Notify only when affect current job's task.

                if (ClientCtx.VTasks.IsTaskDescendantOf(presentJob.ProjectId, iOpeTasksPathsChanged.RootTaskId))
                {
                    UpdateTask();
                    OnTaskChanged();
                }
            }
        }

        protected override void OnOpeJobStarted(OpeJobStarted iOpeJobStarted)
        {
            ChangeJob(iOpeJobStarted.Job);
            OnJobChanged();
        }

        protected override void OnOpeJobStopped(OpeJobStopped iOpeJobStopped)
        {
            // When a start will follow, the change is left to the JobStarted notification, so
            // subscribers see one JobChanged instead of two.
            if (!iOpeJobStopped.StartWillFollow)
            {
                ChangeJob(iOpeJobStopped.Job);
                OnJobChanged();
            }
        }

        protected override void OnOpeTaskReparent(OpeTaskReparent opeTaskReparent)
        {
            // Refreshes whichever task was moved, since the notification is not compared with the
            // job's task.
            UpdateTask();
            OnTaskChanged();
        }

        // Members.

        private IDtoRunning presentJob;
        /// <summary>
        /// Cleared to TaskFullName.Empty rather than null.
        /// </summary>
        private TaskFullName taskFn;
        /// <summary>
        /// Null when the job has no task; GetDurationValue passes it to CalculateValue.
        /// </summary>
        private DbDecimalWn taskRate;
    }
}
