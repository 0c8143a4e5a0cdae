using System;
using System.Collections.Generic;
using System.Linq;
using Belsavo.Apps.Defs.UI;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using CyroRo.Apps.Extensions;
using CyroRo.Server;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Apps
{
    public static partial class StandardOperations
    {
        public static partial class Project
        {
            /// <summary>
            /// The common start path. A continuous start first checks the gap to the last work item;
            /// a gap the user was not asked about goes to the info center when that is chosen.
            /// </summary>
            public static void Start(StartTaskParams startTaskData)
            {
                var warningIssued = false;
                if (startTaskData.Continuously && ConfigProxy.Confirmations.StartTaskContWarningEnabled &&
                    !CheckSettingCanStartContinuously(startTaskData.ProjectId, ref warningIssued))
                    return;

                var rxTask = PrepareRxWorkItem();
                if (!ExecuteOp(ClientCtx.SLogic.Running.Start, startTaskData, rxTask))
                    return;

                if (!warningIssued && rxTask.outGapLength > TimeSpan.Zero && ConfigProxy.Confirmations.StartTaskContMessageCenter)
                    InfoCenterAdder.Register_TaskCont_Gap(ClientCtx.VTasks.GetTaskPath(startTaskData.ProjectId), rxTask.outGapLength);

                PostRxWorkItemOperations(rxTask, startTaskData.Review);
            }

            /// <summary>
            /// Starts again the task of the stopped job.
            /// </summary>
            public static void StartPresent(DbString jobDescription)
            {
                ExecuteOp(ClientCtx.SLogic.Running.StartPresent, jobDescription);
            }

            public static void Rename(DbIntWn taskId, DbString taskName)
            {
                ExecuteOp(ClientCtx.SLogic.Project.Rename, taskId, taskName);
            }

            public static void Reparent(DbIntWn taskId, DbIntWn newParentId)
            {
                ExecuteOp(ClientCtx.SLogic.Project.ChangeParent, taskId, newParentId);
            }

            /// <summary>
            /// Asks first as the confirmation policy says; a task with sub-tasks or work items counts
            /// as busy. Returns true when the task was deleted.
            /// </summary>
            public static bool Delete(DbIntWn taskId)
            {
                var taskPath = ClientCtx.VTasks.GetTaskPath(taskId);
                var busy = ClientCtx.VTasks.HasAnySubTasks(taskId) || ClientCtx.SLogic.WorkItem.AnyForTask(taskId);

                var policy = ConfigProxy.Confirmations.DeleteTask;
                if (policy == PolicyDeleteTask.AlwaysAsk || (policy == PolicyDeleteTask.AskIfBusy && busy))
                {
                    var confirmed = busy
                        ? UserResponseDialogs.DeleteTaskWithActivitiesOrSubTasks(taskPath)
                        : UserResponseDialogs.DeleteTaskOrphaned(taskPath);
                    if (!confirmed)
                        return false;
                }

                return ExecuteOp(ClientCtx.SLogic.Project.Delete, taskId);
            }

            public static void SetContainerFlag(ITaskSelectionProvider taskSelectionProvider)
            {
                if (taskSelectionProvider.TaskSelectionType != TaskSelectionType.RegularTask)
                    return;

                var task = taskSelectionProvider.SelectedTask;
                ExecuteOp(ClientCtx.SLogic.Project.SetContainerFlag, task.Id, (DbBool)!task.IsContainer.ValueNative);
            }

            public static void SetHiddenFlag(ITaskSelectionProvider taskSelectionProvider)
            {
                if (taskSelectionProvider.TaskSelectionType != TaskSelectionType.RegularTask)
                    return;

                var task = taskSelectionProvider.SelectedTask;
                ExecuteOp(ClientCtx.SLogic.Project.SetHiddenFlag, task.Id, (DbBool)!task.IsHidden.ValueNative);
            }

            public static void ChangePinnedFlag(ITaskSelectionProvider taskSelectionProvider)
            {
                ToggleFavourite(taskSelectionProvider, ProjectFavourite.Pinned);
            }

            public static void ChangeFavouriteFlag(ITaskSelectionProvider taskSelectionProvider)
            {
                ToggleFavourite(taskSelectionProvider, ProjectFavourite.Favourite);
            }

            static void ToggleFavourite(ITaskSelectionProvider taskSelectionProvider, ProjectFavourite favourite)
            {
                if (taskSelectionProvider.TaskSelectionType != TaskSelectionType.RegularTask)
                    return;

                var task = taskSelectionProvider.SelectedTask;
                ExecuteOp(ClientCtx.SLogic.Project.SetPinnedFavFlag, task.Id,
                    task.Favourite == favourite ? ProjectFavourite.Regular : favourite);
            }

            /// <summary>
            /// Sorts the children of the selected task, or the top level when the root is selected.
            /// An empty order from the dialog means it was cancelled.
            /// </summary>
            public static void Sort(ITaskSelectionProvider taskSelectionProvider)
            {
                DbIntWn sortRootId;
                if (!GetTargetTaskId(taskSelectionProvider, out sortRootId))
                    return;

                var sortOrder = StandardUI.TaskGetSortCls();
                if (sortOrder == ProjectSortOrder.MaskNone)
                    return;

                ExecuteOp(ClientCtx.SLogic.Project.Sort, sortRootId, sortOrder);
            }

            /// <summary>
            /// Pastes the structure copied to the task clipboard under the selected task (or the
            /// root). The policy and suffix chosen are kept for the next time.
            /// </summary>
            public static void PasteStructure(ITaskSelectionProvider taskSelectionProvider)
            {
                DbIntWn targetTaskId;
                if (!ClientCtx.VTasks.IsClipboardActive || !GetTargetTaskId(taskSelectionProvider, out targetTaskId))
                    return;

                var prms = new PasteStructureParams
                {
                    SourceTaskId = ClientCtx.VTasks.ClipboardTaskId,
                    TargetTaskId = targetTaskId,
                    Policy = ConfigProxy.Operations.PasteStructurePolicy,
                    OutSuffix = ConfigProxy.Operations.PasteStructureSuffix,
                };
                if (!StandardUI.PasteStructure(prms))
                    return;

                ConfigProxy.Operations.PasteStructurePolicy = prms.Policy;
                ConfigProxy.Operations.PasteStructureSuffix = prms.OutSuffix;

                // The root policy takes the new name of the copied root, the rename policy the
                // suffix for clashing names, the skip policy nothing.
                string policyValue = null;
                if (prms.Policy == PolicyPasteStructure.Root)
                    policyValue = prms.OutRootName;
                else if (prms.Policy == PolicyPasteStructure.SubRename)
                    policyValue = prms.OutSuffix;

                ExecuteOp(ClientCtx.SLogic.Project.PasteStructure, prms.SourceTaskId, prms.TargetTaskId, prms.Policy, policyValue);
            }

            /// <summary>
            /// The new task comes after the present children of its parent.
            /// </summary>
            public static bool CreateCls(DbIntWn parentTaskId, string taskName, string taskNickname, string taskDescription,
                bool isContainer, ProjectFavourite favourite, DbDecimalWn rate, DbBoolWn initInvoiced)
            {
                var taskOrder = ClientCtx.VTasks.EnumerateTaskChildren(parentTaskId)
                    .Aggregate(DbIntWn.Zero, (order, task) => DbIntWn.Max(order, task.Order)) + 1;

                return ExecuteOp(ClientCtx.SLogic.Project.Create, parentTaskId, (DbString)taskName.Norm(), (DbString)taskNickname.Norm(),
                    taskOrder, (DbString)taskDescription.Norm(), (DbBool)isContainer, favourite, rate, initInvoiced);
            }

            public static bool UpdateCls(DbIntWn taskId, string taskName, string taskNickname, string taskDescription,
                bool isContainer, ProjectFavourite favourite, bool isHidden, DbDecimalWn rate,
                PolicyChangeProjectRate ratePolicy, DbBoolWn initInvoiced)
            {
                return ExecuteOp(ClientCtx.SLogic.Project.Update, taskId, (DbString)taskName.Norm(), (DbString)taskNickname.Norm(),
                    (DbString)taskDescription.Norm(), (DbBool)isContainer, favourite, (DbBool)isHidden, rate, ratePolicy, initInvoiced);
            }

            /// <summary>
            /// A regular selection gives its task, the root a null id; no selection gives false.
            /// </summary>
            static bool GetTargetTaskId(ITaskSelectionProvider taskSelectionProvider, out DbIntWn taskId)
            {
                taskId = DbIntWn.Null;
                switch (taskSelectionProvider.TaskSelectionType)
                {
                    case TaskSelectionType.RootTask:
                        return true;

                    case TaskSelectionType.RegularTask:
                        taskId = taskSelectionProvider.SelectedTask.Id;
                        return true;
                }
                return false;
            }
        }

        public static partial class WorkItem
        {
            public static bool Create(DbIntWn projectId, DbTimeWn started, DbTimeWn finished, string description,
                DbDecimalWn rate, DbBoolWn invoiced, string evidence)
            {
                return ExecuteOp(ClientCtx.SLogic.WorkItem.CreateVoid, projectId, started, finished,
                    (DbString)description.Norm(), rate, invoiced, (DbString)evidence.Norm());
            }

            /// <summary>
            /// taskId is the id of the work item, projectId its (new) task.
            /// </summary>
            public static bool Update(DbIntWn taskId, DbIntWn projectId, DbTimeWn started, DbTimeWn finished, string description,
                DbDecimalWn rate, DbBoolWn invoiced, string evidence)
            {
                return ExecuteOp(ClientCtx.SLogic.WorkItem.Update, taskId, projectId, started, finished,
                    description.Norm(), rate, invoiced, (DbString)evidence.Norm());
            }

            public static bool UpdateMany2(IEnumerable<IDtoTask> workItems, ModifyWorkItemsFlags flags, DbIntWn projectId,
                string description, DbDecimalWn rate, DbBoolWn invoiced, string evidence)
            {
                return ExecuteOp(ClientCtx.SLogic.WorkItem.UpdateMany, workItems, flags, projectId,
                    (DbString)description, rate, invoiced, (DbString)evidence);
            }

            /// <summary>
            /// Asks first when the confirmation policy says so. Returns true when the item was
            /// deleted.
            /// </summary>
            public static bool Delete(IDtoTask workItem)
            {
                if (ConfigProxy.Confirmations.DeleteWorkItem == PolicyDeleteWorkItem.AlwaysAsk &&
                    !UserResponseDialogs.DeleteWorkItem(ClientCtx.VTasks.GetTaskPath(workItem.ProjectId),
                        workItem.Started.ValueNative, workItem.Finished - workItem.Started))
                    return false;

                return ExecuteOp(ClientCtx.SLogic.WorkItem.Delete, workItem.Id);
            }

            /// <summary>
            /// Deletes the selected work items, several of them in one operation.
            /// </summary>
            public static bool Delete(IWorkItemSelectionProvider workItemSelectionProvider)
            {
                if (!workItemSelectionProvider.IsMultiSelection)
                {
                    return workItemSelectionProvider.SingleSelection != null &&
                        Delete(workItemSelectionProvider.SingleSelection);
                }

                var workItems = workItemSelectionProvider.GetMultiSelection();
                if (ConfigProxy.Confirmations.DeleteWorkItem == PolicyDeleteWorkItem.AlwaysAsk &&
                    !UserResponseDialogs.DeleteWorkItems(workItems.Count,
                        workItems.Min(wi => wi.Started), workItems.Max(wi => wi.Finished)))
                    return false;

                return ExecuteOp(ClientCtx.SLogic.WorkItem.Delete, workItems.Select(wi => wi.Id).ToArray());
            }

            /// <summary>
            /// Starts the selected (last) work item again as the running job. A gap the user was not
            /// asked about goes to the info center when that is chosen.
            /// </summary>
            public static void Restart(IWorkItemSelectionProvider workItemSelectionProvider)
            {
                var workItem = workItemSelectionProvider.SingleSelection;
                if (workItem == null)
                    return;

                var warningIssued = false;
                if (ConfigProxy.Confirmations.RestartWorkItemWarningEnabled && !CheckSettingCanRestart(workItem, ref warningIssued))
                    return;

                TimeSpan gap;
                if (!ExecuteOp(out gap, ClientCtx.SLogic.WorkItem.Restart, workItem.Id))
                    return;

                if (!warningIssued && ConfigProxy.Confirmations.RestartWorkItemMessageCenter)
                    InfoCenterAdder.Register_WorkItemResart_Gap(ClientCtx.VTasks.GetTaskPath(workItem.ProjectId), gap);
            }
        }

        public static class Running
        {
            /// <summary>
            /// Stops the running job; the new work item is opened for review when asked.
            /// </summary>
            public static void Stop(bool simpleReview)
            {
                var rxTask = PrepareRxWorkItem();
                if (ExecuteOp(ClientCtx.SLogic.Running.StopPresent, rxTask))
                    PostRxWorkItemOperations(rxTask, simpleReview);
            }

            /// <summary>
            /// Drops the running job without a work item. An immediate cancel (on closing, already
            /// decided) asks nothing; otherwise the confirmation policy decides.
            /// </summary>
            public static void Cancel(bool immediate)
            {
                var job = ClientCtx.VJob.QrJob;
                if (!job.IsRunning())
                    return;

                if (!immediate && ConfigProxy.Confirmations.CancelJob == PolicyCancelJob.AlwaysAsk)
                {
                    var started = job.CxStarted().ValueNative;
                    if (!UserResponseDialogs.CancelJob(ClientCtx.VJob.QrTaskPath, started, DateTime.Now - started))
                        return;
                }

                ExecuteOp(ClientCtx.SLogic.Running.Cancel, immediate);
            }
        }
    }
}
