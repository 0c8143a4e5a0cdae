/*
 * Turns user actions from the task tree, the work item list, the job pad and the system tray into
 * business-layer calls and dialogs. Each action first narrows the selection, usually to a regular
 * task or a single work item, and does nothing when it does not match. It then either opens a
 * dialog through the callbacks held in StandardUI or builds StartTaskParams from configuration
 * policies and hands them to Start. Calls into the logic layer go through ExecuteOp or
 * ExecuteOperation, which run inside OpExecutor.ExecuteBusiness under a wait cursor. ExecuteOp
 * also collects notifications during the call and passes them on to the views afterwards.
 * PrepareRxWorkItem fills an RxTask with policy inputs, and PostRxWorkItemOperations acts on the
 * outputs written into it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using CyroRo.Apps.Extensions;
using CyroRo.Server;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Collections;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Db.Types;
using Soldetix.Auriga.App.WinForms.WinTools;
using Soldetix.Auriga.App.WinForms;

namespace CyroRo.Apps
{
    public static partial class StandardOperations
    {
        /// <summary>
        /// Acts on the outputs left in an RxTask built by PrepareRxWorkItem. A work item that was
        /// already added goes straight to review when reviewFlag is set. A short task is either
        /// reported as abandoned, dropped if the user chooses that, or saved as a new work item.
        /// </summary>
        static void PostRxWorkItemOperations(RxTask rxTask, bool reviewFlag)
        {
            // Returning here skips all short-task handling. When reviewFlag is false, an added
            // task does not stop the short-task path below.
            if (reviewFlag && rxTask.OutAddedTask != null)
            {
                StandardUI.WorkItemAsReviewCls.Invoke(rxTask.OutAddedTask.Id);
                return;
            }

            var shortTask = rxTask.OutShortTask;

            // With neither a reviewed added task nor a short task, nothing remains to do.
            if (shortTask == null)
                return;

            string taskPath = ClientCtx.VTasks.GetTaskPath(shortTask.ProjectId);
            // Used both for the abandon report and for the prompt. For example, Started 09:00 and
            // Finished 09:03 gives a duration of 3 minutes.
            TimeSpan workItemDuration = shortTask.Finished - shortTask.Started;

            // The abandon flag set in the RxTask skips the prompt and only registers the abandoned
            // item with the info center.
            if (rxTask.outShortWotkItemAbandon) {
                InfoCenterAdder.Register_WorkItem_Abandon(taskPath, workItemDuration);
                return;
            }

            // A true answer from the prompt means the user dropped the short job, so no work item
            // is created.
            if (UserResponseDialogs.AbandonShortJob(taskPath, shortTask.Started.ValueNative, workItemDuration))
                return;

            // The collector gathers the notifications raised by Create, so the views can be told
            // about them afterwards.
            var ntnote = NotificationCollector.MakeInstance();
            // Rate and initial invoiced state come from the task's current settings, not from the
            // short task. Description is converted from its native value.
            var newItem = ClientCtx.SLogic.WorkItem.Create(ntnote, shortTask.ProjectId, shortTask.Started, shortTask.Finished,
                                (DbString)shortTask.Description.ValueNative,
                                ClientCtx.VTasks.GetTaskRate(shortTask.ProjectId), ClientCtx.VTasks.GetTaskInitInvoiced(shortTask.ProjectId), DbString.Null);
            // The views are notified only after Create has returned, so they see the new item.
            ClientCtx.SLink.NotifyViewsOnEvent(ntnote.Notifications);

            // Review opens only for a non-null new item and only when reviewFlag is set.
            if (reviewFlag && newItem.IsNotNull)
                StandardUI.WorkItemAsReviewCls.Invoke(newItem);
        }

        /// <summary>
        /// Returns a fresh RxTask whose inputs are the short-job policy and threshold from
        /// configuration. All outputs are reset: no added task, no short task, no abandon and a
        /// zero gap.
        /// </summary>
        static RxTask PrepareRxWorkItem()
        {
            return new RxTask
            {
                inPolicyShortJob = (PolicyShortJobServer)ConfigProxy.Policies.ShortJob,
                inShortJobThreshold = ConfigProxy.Policies.ShortJobThreshold,
                OutAddedTask = null,
                OutShortTask = null,
                outShortWotkItemAbandon = false,
                outGapLength = TimeSpan.Zero,
            };
        }

        public static partial class Project
        {
            /// <summary>
            /// Returns false without deleting anything when the selection is not a regular task,
            /// for example the root. A null provider throws instead of returning.
            /// </summary>
            public static bool Delete(ITaskSelectionProvider taskSelectionProvider)
            {
                if (taskSelectionProvider == null) throw CheckPoint.ParameterIsNull("taskSelectionProvider");

                if (taskSelectionProvider.TaskSelectionType != TaskSelectionType.RegularTask)
                    return false;

                // Passes the selected task's id on to the Delete overload that takes an id.
                return Delete(taskSelectionProvider.SelectedTask.Id);
            }

            /// <summary>
            /// Заменить родительскую задачу.
            /// </summary>
            /// <param name="taskSelectionProvider"></param>
            public static void Reparent(ITaskSelectionProvider taskSelectionProvider)
            {
                // Only a regular task can be moved. The picker gets the current tree visibility,
                // and the move runs only when the user's choice comes back valid.
                if (taskSelectionProvider.TaskSelectionType != TaskSelectionType.RegularTask)
                    return;

                var reparentData = StandardUI.ChooseReparentTask(taskSelectionProvider.SelectedTask.Id, taskSelectionProvider.TTVisibility);

                if (reparentData.IsValid)
                    Reparent(taskSelectionProvider.SelectedTask.Id, reparentData.NewParentId);
            }

            /// <summary>
            /// Starts a new task run for the project of the single selected work item. Each
            /// StartSameProject policy decides whether a property is copied from that work item or
            /// from its project.
            /// </summary>
            public static void StartFromWorkItem(IWorkItemSelectionProvider workItemSelectionProvider, bool fContinuously)
            {
                IDtoTask wrkItem = workItemSelectionProvider.SingleSelection;

                // A missing selection or a work item with no project silently does nothing.
                if (wrkItem == null || wrkItem.ProjectId.IsNull)
                    return;

                IDtoProject project = ClientCtx.VTasks.GetTask(wrkItem.ProjectId);

                StartTaskParams startTaskData = new StartTaskParams
                {
                    Continuously = fContinuously,
                    Review = ConfigProxy.Database.ReviewActivityWhenFromWorkItems,
                    ProjectId = project.Id,
                };

                // Description is filled only when the policy is FromReferenceTask. Any other value
                // leaves the StartTaskParams default.
                switch (ConfigProxy.Policies.StartSameProjectInitDescription)
                {
                    case PolicyCopyPropertiesFrom.FromReferenceTask:
                        startTaskData.Description = wrkItem.Description;
                        break;
                }

                // Evidence follows the same rule as description: it is copied only from the
                // reference work item.
                switch (ConfigProxy.Policies.StartSameProjectInitEvidence)
                {
                    case PolicyCopyPropertiesFrom.FromReferenceTask:
                        startTaskData.Evidence = wrkItem.Evidence;
                        break;
                }

                // Invoiced and rate may come either from the work item or from the project's own
                // settings. Any other policy value leaves them unset.
                switch (ConfigProxy.Policies.StartSameProjectInitInvoiced)
                {
                    case PolicyCopyPropertiesFrom.FromReferenceTask:
                        startTaskData.Invoiced = wrkItem.Invoiced;
                        break;

                    case PolicyCopyPropertiesFrom.FromRespectiveProject:
                        startTaskData.Invoiced = project.InitInvoiced;
                        break;
                }

                switch (ConfigProxy.Policies.StartSameProjectInitRate)
                {
                    case PolicyCopyPropertiesFrom.FromReferenceTask:
                        startTaskData.Rate = wrkItem.Rate;
                        break;

                    case PolicyCopyPropertiesFrom.FromRespectiveProject:
                        startTaskData.Rate = project.Rate;
                        break;
                }

                StandardOperations.Project.Start(startTaskData);
            }

            /// <summary>
            /// Unlike the work-item path, start parameters are copied wholesale from the selected
            /// task by CreateFrom. Only Continuously and Review are then overridden.
            /// </summary>
            public static void StartFromTaskTree(ITaskSelectionProvider taskSelectionProvider, bool fContinuously)
            {
                // The root selection and a regular selection with a null id are both ignored.
                if (taskSelectionProvider.TaskSelectionType != TaskSelectionType.RegularTask || taskSelectionProvider.SelectedTask.Id.IsNull)
                    return;

                StartTaskParams startTaskData = StartTaskParams.CreateFrom(
                                                ClientCtx.VTasks.GetTask(taskSelectionProvider.SelectedTask.Id));
                startTaskData.Continuously = fContinuously;
                startTaskData.Review = ConfigProxy.Database.ReviewActivityWhenFromTaskTree;
                Start(startTaskData);
            }

            /// <summary>
            /// Запустить задачу из области описания работы.
            /// </summary>
            /// <param name="taskSelectionProvider"></param>
            /// <param name="jobDescription"></param>
            public static void StartFromJobPad(ITaskSelectionProviderSm taskSelectionProvider, string jobDescription)
            {
                // The text typed into the job pad replaces the description taken from the task.
                // Continuously is not set here, so it keeps whatever CreateFrom gave.
                if (taskSelectionProvider.SelectedTaskId.IsNull)
                    return;

                StartTaskParams startTaskData = StartTaskParams.CreateFrom(
                                                ClientCtx.VTasks.GetTask(taskSelectionProvider.SelectedTaskId));
                startTaskData.Description = (DbString)jobDescription;
                startTaskData.Review = ConfigProxy.Database.ReviewActivityWhenFromJobPad;
                Start(startTaskData);
            }

            /// <summary>
            /// Запустить задачу из области описания работы.
            /// </summary>
            /// <param name="projectId"></param>
            public static void StartFromJobPad(DbIntWn projectId)
            {
                // Same as the overload above, except that the task's own description is kept.
                if (projectId.IsNull) return;

                StartTaskParams startTaskData = StartTaskParams.CreateFrom(ClientCtx.VTasks.GetTask(projectId));
                startTaskData.Review = ConfigProxy.Database.ReviewActivityWhenFromJobPad;
                Start(startTaskData);
            }

            /// <summary>
            /// The review setting comes from its own system-tray option, separate from the task
            /// tree and job pad options.
            /// </summary>
            public static void StartFromSysTray(DbIntWn projectId, bool fContinuously)
            {
                if (projectId.IsNull)
                    return;

                StartTaskParams startTaskData = StartTaskParams.CreateFrom(ClientCtx.VTasks.GetTask(projectId));
                startTaskData.Continuously = fContinuously;
                startTaskData.Review = ConfigProxy.Database.ReviewActivityWhenFromSysTray;
                Start(startTaskData);
            }

            /// <summary>
            /// Decides whether a continuous start may go ahead. It returns true at once while a job
            /// is running, false if the last-finished lookup fails, true when the gap is within the
            /// configured minutes, and otherwise the user's answer. warningIssued is set to true
            /// only when the prompt is shown and is never reset here.
            /// </summary>
            static bool CheckSettingCanStartContinuously(DbIntWn taskId, ref bool warningIssued)
            {
                if (ClientCtx.VJob.QrJob.IsRunning())
                    return true;

                DbTimeWn lastWiDateTime;

                // The lookup runs through ExecuteOperation, so its failure yields false rather
                // than an exception.
                if (!ExecuteOperation(out lastWiDateTime, logic => logic.WorkItem.GetLastFinishedTime()))
                    return false;

                DbTimeWn timeNow = DbTimeWn.Now;

                // No previous work item, or one finishing now or later, means there is no gap to
                // warn about.
                if (lastWiDateTime.IsNull || lastWiDateTime >= timeNow)
                    return true;

                // Whole minutes are truncated. For example, a last finish at 10:00 and now
                // 10:47:30 give 47. With a threshold of 30 the prompt is shown; with 60 it returns
                // true.
                int minutes = (int)(timeNow - lastWiDateTime).TotalMinutes;

                if (minutes <= ConfigProxy.Confirmations.StartTaskContWarningMinutes)
                    return true;

                warningIssued = true;

                return UserResponseDialogs.StartTaskContunuously(ClientCtx.VTasks.GetTaskPath(taskId), lastWiDateTime,
                    (int)ConfigProxy.Confirmations.StartTaskContWarningMinutes, minutes);
            }

            /// <summary>
            /// The root selection creates a top-level task with a null parent. A regular selection
            /// creates a child under it, and any other selection type does nothing.
            /// </summary>
            public static void Add(ITaskSelectionProvider taskSelectionProvider)
            {
                switch (taskSelectionProvider.TaskSelectionType)
                {
                    case TaskSelectionType.RootTask:
                        StandardUI.TaskCreateCls(DbIntWn.Null);
                        break;

                    case TaskSelectionType.RegularTask:
                        StandardUI.TaskCreateCls(taskSelectionProvider.SelectedTask.Id);
                        break;
                }
            }

            /// <summary>
            /// Редактировать параметры подразделения.
            /// </summary>
            /// <param name="taskSelectionProvider"></param>
            public static void Edit(ITaskSelectionProvider taskSelectionProvider)
            {
                // Only regular tasks open the edit dialog. Other selection types are ignored.
                if (taskSelectionProvider.TaskSelectionType == TaskSelectionType.RegularTask)
                    StandardUI.TaskEditCls(taskSelectionProvider.SelectedTask);
            }
        }

        public static partial class WorkItem
        {
            /// <summary>
            /// A null id throws. Otherwise the work item is loaded and passed to the Delete
            /// overload that takes it.
            /// </summary>
            public static bool Delete(DbIntWn workItemId)
            {
                if (workItemId.IsNull) throw CheckPoint.ParameterDataTypeIsNull("workItemId");
                return Delete(ClientCtx.SLogic.WorkItem.Get(workItemId));
            }

            public static void Edit(IWorkItemSelectionProvider workItemSelectionProvider)
            {
                // Multi-selection is checked first and opens the bulk modify dialog. With no
                // selection at all, nothing happens.
                if (workItemSelectionProvider.IsMultiSelection)
                    StandardUI.WorkItemsAsModify(workItemSelectionProvider.GetMultiSelection());
                else if (workItemSelectionProvider.SingleSelection != null)
                    StandardUI.WorkItemAsModifyCls(workItemSelectionProvider.SingleSelection.Id);
            }

            public static void Duplicate(IWorkItemSelectionProvider workItemSelectionProvider)
            {
                if (workItemSelectionProvider.SingleSelection == null)
                    return;

                StandardUI.WorkItemAsDuplicateCls(workItemSelectionProvider.SingleSelection.Id);
            }

            public static void DuplicateToday(IWorkItemSelectionProvider workItemSelectionProvider)
            {
                // The extension check decides whether a duplicate for today is offered. When it
                // fails, no dialog opens.
                if (!workItemSelectionProvider.SingleSelection.CanBeDuplicatedForToday())
                    return;

                StandardUI.WorkItemAsDuplicateTodayCls(workItemSelectionProvider.SingleSelection.Id);
            }

            public static void AddByTask(ITaskSelectionProvider taskSelectionProvider)
            {
                if (taskSelectionProvider.TaskSelectionType != TaskSelectionType.RegularTask)
                    return;

                StandardUI.WorkItemAsNewByTaskCls(taskSelectionProvider.SelectedTask);
            }

            public static void AddByDate(DbDateWn initialDate)
            {
                StandardUI.WorkItemAsNewByDateCls(initialDate);
            }

            /// <summary>
            /// The new work item dialog receives the selected item's finish time, so the new entry
            /// can follow on from it.
            /// </summary>
            public static void AddContinuously(IWorkItemSelectionProvider workItemSelectionProvider)
            {
                IDtoTask wrkItem = workItemSelectionProvider.SingleSelection;

                if (wrkItem == null)
                    return;

                StandardUI.WorkItemAsNewContinuouslyCls(wrkItem.Finished);
            }

            /// <summary>
            /// Same gap check as CheckSettingCanStartContinuously, but without the running-job
            /// shortcut. It uses RestartWorkItemWarningMinutes and the path of the work item's
            /// project.
            /// </summary>
            static bool CheckSettingCanRestart(IDtoTask rsTask, ref bool warningIssued)
            {
                DbTimeWn lastWiDateTime;

                if (!ExecuteOperation(out lastWiDateTime, logic=>logic.WorkItem.GetLastFinishedTime()))
                    return false;

                DbTimeWn timeNow = DbTimeWn.Now;

                if (lastWiDateTime.IsNull || lastWiDateTime >= timeNow)
                    return true;

                int minutes = (int)(timeNow - lastWiDateTime).TotalMinutes;

                if (minutes <= ConfigProxy.Confirmations.RestartWorkItemWarningMinutes)
                    return true;

                warningIssued = true;

                return UserResponseDialogs.RestartWorkItem(ClientCtx.VTasks.GetTaskPath(rsTask.ProjectId), lastWiDateTime,
                    (int)ConfigProxy.Confirmations.RestartWorkItemWarningMinutes, minutes);
            }

            public static void CopyWorkItemsToClipboard(ICopyToClipboardCommand copyToClipboardCommand)
            {
                WorkItemCopyToClipboard copyToClipFlags = StandardUI.WorkItemGetCopyToClipboardCls();

                // When the chosen flags contain none of the MaskColumns bits, nothing is copied
                // and the previous setting is kept.
                if ((copyToClipFlags & WorkItemCopyToClipboard.MaskColumns) == 0)
                    return;

                // The chosen flags are saved to configuration before copying, so they become the
                // stored clipboard setting.
                ConfigProxy.Operations.ClipboardCls = copyToClipFlags;
                copyToClipboardCommand.CopyWorkItemsToClipboardCls(copyToClipFlags);
            }

            /// <summary>
            /// Редактировать привязку рабочего элемента к подразделению.
            /// </summary>
            public static void ModifyTask(IWorkItemSelectionProvider workItemSelectionProvider)
            {
                // Opens the edit dialog for the project the selected work item belongs to. With no
                // selection, nothing happens.
                IDtoTask wrkItem = workItemSelectionProvider.SingleSelection;

                if (wrkItem != null)
                    StandardUI.TaskEditCls(ClientCtx.VTasks.GetTask(wrkItem.ProjectId));
            }
        }

        public static class Database
        {
            public static IDtoDatabase GetInfo()
            {
                return ClientCtx.SLogic.Database.Get();
            }

            public static bool SetSid(string databaseSid)
            {
                // The Sid change goes through ExecuteOp, so any notifications it raises reach the
                // views. The bool reports whether ExecuteBusiness succeeded.
                return ExecuteOp(ClientCtx.SLogic.Database.SetSid, databaseSid);
            }
        }

        #region Auxiliary operations

        /// <summary>
        /// Each ExecuteOp overload runs its executor with a new NotificationCollector, inside
        /// ExecuteBusiness and under a wait cursor. The overloads differ only in how many arguments
        /// they pass through.
        /// </summary>
        static bool ExecuteOp<T1>(Action<NotificationCollector, T1> executor, T1 op1)
        {
            return OpExecutor.ExecuteBusiness(() =>
            {
                NotificationCollector note = NotificationCollector.MakeInstance();

                // The wait cursor is disposed as soon as the executor returns, before the views
                // are notified.
                using (MakeInstanceOfWaitCursor())
                { executor(note, op1); }

                // If the executor throws, this line is never reached, so the views get no
                // notifications from a failed call.
                ClientCtx.SLink.NotifyViewsOnEvent(note.Notifications);
            });
        }

        static bool ExecuteOp<T1, T2>(Action<NotificationCollector, T1, T2> executor, T1 op1, T2 op2)
        {
            return OpExecutor.ExecuteBusiness(() =>
            {
                NotificationCollector note = NotificationCollector.MakeInstance();

                using (MakeInstanceOfWaitCursor())
                { executor(note, op1, op2); }

                ClientCtx.SLink.NotifyViewsOnEvent(note.Notifications);
            });
        }

        static bool ExecuteOp<T1, T2, T3>(Action<NotificationCollector, T1, T2, T3> executor, T1 op1, T2 op2, T3 op3)
        {
            return OpExecutor.ExecuteBusiness(() =>
            {
                NotificationCollector note = NotificationCollector.MakeInstance();

                using (MakeInstanceOfWaitCursor())
                { executor(note, op1, op2, op3); }

                ClientCtx.SLink.NotifyViewsOnEvent(note.Notifications);
            });
        }

        static bool ExecuteOp<T1, T2, T3, T4>(Action<NotificationCollector, T1, T2, T3, T4> executor, T1 op1, T2 op2, T3 op3, T4 op4)
        {
            return OpExecutor.ExecuteBusiness(() =>
            {
                NotificationCollector note = NotificationCollector.MakeInstance();

                using (MakeInstanceOfWaitCursor())
                { executor(note, op1, op2, op3, op4); }

                ClientCtx.SLink.NotifyViewsOnEvent(note.Notifications);
            });
        }

        static bool ExecuteOp<T1, T2, T3, T4, T5>(Action<NotificationCollector, T1, T2, T3, T4, T5> executor, T1 op1, T2 op2, T3 op3, T4 op4, T5 op5)
        {
            return OpExecutor.ExecuteBusiness(() =>
            {
                NotificationCollector note = NotificationCollector.MakeInstance();

                using (MakeInstanceOfWaitCursor())
                { executor(note, op1, op2, op3, op4, op5); }

                ClientCtx.SLink.NotifyViewsOnEvent(note.Notifications);
            });
        }

        static bool ExecuteOp<T1, T2, T3, T4, T5, T6>(Action<NotificationCollector, T1, T2, T3, T4, T5, T6> executor, T1 op1, T2 op2, T3 op3, T4 op4, T5 op5, T6 op6)
        {
            return OpExecutor.ExecuteBusiness(() =>
            {
                NotificationCollector note = NotificationCollector.MakeInstance();

                using (MakeInstanceOfWaitCursor())
                { executor(note, op1, op2, op3, op4, op5, op6); }

                ClientCtx.SLink.NotifyViewsOnEvent(note.Notifications);
            });
        }

        static bool ExecuteOp<T1, T2, T3, T4, T5, T6, T7>(Action<NotificationCollector, T1, T2, T3, T4, T5, T6, T7> executor, T1 op1, T2 op2, T3 op3, T4 op4, T5 op5, T6 op6, T7 op7)
        {
            return OpExecutor.ExecuteBusiness(() =>
            {
                NotificationCollector note = NotificationCollector.MakeInstance();

                using (MakeInstanceOfWaitCursor())
                { executor(note, op1, op2, op3, op4, op5, op6, op7); }

                ClientCtx.SLink.NotifyViewsOnEvent(note.Notifications);
            });
        }

        static bool ExecuteOp<T1, T2, T3, T4, T5, T6, T7, T8>(Action<NotificationCollector, T1, T2, T3, T4, T5, T6, T7, T8> executor, T1 op1, T2 op2, T3 op3, T4 op4, T5 op5, T6 op6, T7 op7, T8 op8)
        {
            return OpExecutor.ExecuteBusiness(() =>
            {
                NotificationCollector note = NotificationCollector.MakeInstance();

                using (MakeInstanceOfWaitCursor())
                { executor(note, op1, op2, op3, op4, op5, op6, op7, op8); }

                ClientCtx.SLink.NotifyViewsOnEvent(note.Notifications);
            });
        }

        static bool ExecuteOp<T1, T2, T3, T4, T5, T6, T7, T8, T9>(Action<NotificationCollector, T1, T2, T3, T4, T5, T6, T7, T8, T9> executor, T1 op1, T2 op2, T3 op3, T4 op4, T5 op5, T6 op6, T7 op7, T8 op8, T9 op9)
        {
            return OpExecutor.ExecuteBusiness(() =>
            {
                NotificationCollector note = NotificationCollector.MakeInstance();

                using (MakeInstanceOfWaitCursor())
                { executor(note, op1, op2, op3, op4, op5, op6, op7, op8, op9); }

                ClientCtx.SLink.NotifyViewsOnEvent(note.Notifications);
            });
        }

        static bool ExecuteOp<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(Action<NotificationCollector, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> executor, T1 op1, T2 op2, T3 op3, T4 op4, T5 op5, T6 op6, T7 op7, T8 op8, T9 op9, T10 op10)
        {
            return OpExecutor.ExecuteBusiness(() =>
            {
                NotificationCollector note = NotificationCollector.MakeInstance();

                using (MakeInstanceOfWaitCursor())
                { executor(note, op1, op2, op3, op4, op5, op6, op7, op8, op9, op10); }

                ClientCtx.SLink.NotifyViewsOnEvent(note.Notifications);
            });
        }

        /// <summary>
        /// The same pattern for a function. The result is returned through the lambda, and
        /// ExecuteBusiness then hands it out via res.
        /// </summary>
        static bool ExecuteOp<R1>(out R1 res, Func<NotificationCollector, R1> executor)
        {
            return OpExecutor.ExecuteBusiness(out res, () =>
            {
                NotificationCollector note = NotificationCollector.MakeInstance();

                R1 result;

                using (MakeInstanceOfWaitCursor())
                { result = executor(note); }

                ClientCtx.SLink.NotifyViewsOnEvent(note.Notifications);
                return result;
            });
        }

        static bool ExecuteOp<T1, R1>(out R1 res, Func<NotificationCollector, T1, R1> executor, T1 op1)
        {
            return OpExecutor.ExecuteBusiness(out res, () =>
            {
                NotificationCollector note = NotificationCollector.MakeInstance();

                R1 result;

                using (MakeInstanceOfWaitCursor())
                { result = executor(note, op1); }

                ClientCtx.SLink.NotifyViewsOnEvent(note.Notifications);
                return result;
            });
        }

        /// <summary>
        /// Unlike ExecuteOp, the logic layer is called directly with no notification collector, so
        /// views are not told of any changes.
        /// </summary>
        static bool ExecuteOperation(Action<ILogicLayer> logicProc)
        {
            return OpExecutor.ExecuteBusiness(() =>
            {
                using (MakeInstanceOfWaitCursor())
                    logicProc(ClientCtx.SLogic);
            });
        }

        /// <summary>
        /// Used above for the last-finished lookups. The result reaches the caller through
        /// ExecuteBusiness's out parameter.
        /// </summary>
        static bool ExecuteOperation<T>(out T result, Func<ILogicLayer, T> logicProc)
        {
            return OpExecutor.ExecuteBusiness(out result, () =>
            {
                using (MakeInstanceOfWaitCursor())
                    return logicProc(ClientCtx.SLogic);
            });
        }

        /// <summary>
        /// The wait cursor comes from the IFormManager service. Every caller here disposes it in a
        /// using block around the logic call.
        /// </summary>
        static WaitCursor MakeInstanceOfWaitCursor()
        {
            return ServiceHub.Ptr.Get<IFormManager>(false).GetWaitCursor();
        }

        #endregion
    }
}
