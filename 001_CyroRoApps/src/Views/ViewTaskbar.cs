/*
 * Tracks the currently running job for a taskbar: its start time, the task it is assigned to, and
 * that task's names from the root. JobOrTaskChanged is raised only when one of these actually
 * changes. The Ex helpers store new values and return whether anything differed, and callers
 * combine them with the non-short-circuit | so every helper runs before the single event decision.
 * Job notifications reread the running job, while task notifications only rebuild the name path.
 */
using CyroRo.Server.Notifications;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Auriga.Db.Types;
using System;

namespace CyroRo.Apps.Views
{
    public sealed class ViewTaskbar : ViewBase
    {
        private  DbTimeWn jobStarted = DbTimeWn.Null;
        private  DbIntWn jobTaskAssigned = DbIntWn.Null;
        /// <summary>
        /// Starts as the shared empty array and is replaced, never mutated.
        /// </summary>
        private  string[] taskStructure = emptyTaskNames;

        public  event       Action JobOrTaskChanged;

        public  DbTimeWn    JobStarted              { get { return jobStarted;                          } }
        public  bool        JobRunning              { get { return jobStarted.IsNotNull;                } }
        public  bool        JobTaskAssigned         { get { return jobTaskAssigned.IsNotNull;           } }
        /// <summary>
        /// True when a task is assigned but no start time is set.
        /// </summary>
        public  bool        JobToBeStarted          { get { return jobStarted.IsNull && jobTaskAssigned.IsNotNull;              } }
        public  string[]    TaskStructure           { get { return taskStructure;                       } }

        private void OnJobOrTaskChanged(bool raise)
        {
            if (raise && JobOrTaskChanged != null) JobOrTaskChanged();
        }
      

        public ViewTaskbar() : base(true, true) { }
       
        protected override void DestroyData()
        {
            // Clears the job, task and names; the event fires only if something was set before.
            OnJobOrTaskChanged(
                setJobOrTaskEx(DbTimeWn.Null, DbIntWn.Null) |
                setTaskNamesEx(emptyTaskNames)
            );
        }

        protected override void AutoInitialize()
        {
            // recalcJobEx already rebuilds the names, so the second call normally reports no
            // change; the | operator still ensures both run.
            OnJobOrTaskChanged(
                recalcJobEx() |
                recalcTaskStructureEx()
            );
        }

        /// <summary>
        /// Assigns both values unconditionally and reports whether either one differed.
        /// </summary>
        private bool setJobOrTaskEx(DbTimeWn jobStarted, DbIntWn jobTaskAssigned)
        {
            var result = this.jobStarted != jobStarted || this.jobTaskAssigned != jobTaskAssigned;
            this.jobStarted = jobStarted;
            this.jobTaskAssigned = jobTaskAssigned;
            return result;
        }
        private bool recalcJobEx()
        {
            var iDtoRunning = ClientCtx.SLink.Logic.Running.Get();
            // No running job yields a null start and task. The job is stored first, so the name
            // rebuild on the right of | sees the new task id.
            return setJobOrTaskEx(iDtoRunning == null ? DbTimeWn.Null : iDtoRunning.Started, iDtoRunning == null ? DbIntWn.Null : iDtoRunning.ProjectId) |
                recalcTaskStructureEx();
        }

        private bool recalcTaskStructureEx()
        {
            // No assigned task gives the empty names.
            if (!jobTaskAssigned.IsNotNull) return setTaskNamesEx(emptyTaskNames);
            return setTaskNamesEx(ClientCtx.VTasks.GetTaskNamesFromRoot(jobTaskAssigned));
        }

        private bool setTaskNamesEx(string[] names)
        {
            // Unchanged names keep the current array and report false, so no event is raised.
            if (ArrayExtender.AreEqual(names, taskStructure)) return false;
            taskStructure = names;
            return true;
        }

        #region ---------- subscriptions to viewmodel
        protected override void OnOpeJobDeleted(OpeJobDeleted iOpeJobDeleted)
        {
            OnJobOrTaskChanged(recalcJobEx());
        }
        protected override void OnOpeJobStarted(OpeJobStarted iOpeJobStarted)
        {
            OnJobOrTaskChanged(recalcJobEx());
        }
        protected override void OnOpeJobStopped(OpeJobStopped iOpeJobStopped)
        {
            OnJobOrTaskChanged(recalcJobEx());
        }
        protected override void OnOpeTaskChanged(OpeTaskChanged iOpeTaskChanged)
        {
            // May touch job if modified what is in job related to
            OnJobOrTaskChanged(recalcTaskStructureEx());
        }
        protected override void OnOpeTaskDeleted(OpeTaskDeleted iOpeTaskDeleted)
        {
            // May touch job if modified what is in job related to
            OnJobOrTaskChanged(recalcTaskStructureEx());
        }
        protected override void OnOpeTaskReparent(OpeTaskReparent opeTaskReparent)
        {
            OnJobOrTaskChanged(recalcTaskStructureEx());
        }
        protected override void OnOpeTasksPathsChanged(OpeTasksPathsChanged iOpeTasksPathsChanged)
        {
            OnJobOrTaskChanged(recalcTaskStructureEx());
        }
        #endregion

        /// <summary>
        /// Shared by every instance. The instance field initializer can use it because static
        /// fields are set up before any instance exists.
        /// </summary>
        private static readonly string[] emptyTaskNames = new string[0];
    }
}
