/*
 * Holds the UI callbacks that the operations invoke to open dialogs and pickers. Examples are
 * creating or editing a task, modifying, reviewing or duplicating work items, choosing a new
 * parent and reading clipboard or sort choices. Each callback sits in a static field behind a
 * property. The setter stores the value as given, and the getter throws through
 * CheckPoint.VariableIsNull while the field is null. Every property that StandardOperations reads
 * must therefore be set beforehand, or that operation fails with the exception instead of showing
 * anything.
 */
using System;
using CyroRo.Server;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Db.Types;
using CyroRo.Apps.Config;
using Soldetix.Auriga.Bs.Core.Collections;

namespace CyroRo.Apps
{
    /// <summary>
    /// Shared static state: one set of callbacks serves the whole process, and setting a property
    /// again replaces the previous callback.
    /// </summary>
    public static class StandardUI
    {
        /// <summary>
        /// The backing fields stay null until their setters run. Each one is read only through its
        /// property.
        /// </summary>
        static Action<DbIntWn>                      taskCreateCls;
        static Action<IDtoProject>                  taskEditCls;
        static Func<ProjectSortOrder>               taskGetSortCls;
        static Func<WorkItemCopyToClipboard>        workItemGetCopyToClipboardCls;
        static Func<DbIntWn, TaskTreeVisibility, TaskReparentData>       chooseReparentTask;
        static Func<DbIntWn, IDtoProject>           chooseSelectTaskCls;
        static Func<PasteStructureParams, bool>     pasteStructure;
        static Action<IFrozenCollection<IDtoTask>>  workItemsAsModify;
        static Action<DbIntWn>                      workItemAsModifyCls;
        static Action<DbIntWn>                      workItemAsReviewCls;
        static Action<DbIntWn>                      workItemAsDuplicateCls;
        static Action<DbIntWn>                      workItemAsDuplicateTodayCls;
        static Action<IDtoProject>                  workItemAsNewByTaskCls;
        static Action<DbDateWn>                     workItemAsNewByDateCls;
        static Action<DbTimeWn>                     workItemAsNewContinuouslyCls;
        static INotificationArea                    notificationArea;

        /// <summary>
        /// Receives the parent task id, or DbIntWn.Null for a new top-level task.
        /// </summary>
        public static Action<DbIntWn> TaskCreateCls
        {
            get
            {
                // An unset callback causes an exception here, at the point of use, not a silent
                // no-op.
                if (taskCreateCls == null)
                    throw CheckPoint.VariableIsNull("taskCreateCls");

                return taskCreateCls;
            }
            // Setting null is accepted. It makes the next read of the property throw.
            set { taskCreateCls = value; }
        }

        public static Action<IDtoProject> TaskEditCls
        {
            get
            {
                if (taskEditCls == null)
                    throw CheckPoint.VariableIsNull("taskEditCls");

                return taskEditCls;
            }
            set { taskEditCls = value; }
        }

        public static Func<ProjectSortOrder> TaskGetSortCls
        {
            get
            {
                if (taskGetSortCls == null)
                    throw CheckPoint.VariableIsNull("taskGetSortCls");

                return taskGetSortCls;
            }
            set { taskGetSortCls = value; }
        }

        /// <summary>
        /// A function rather than an action: the bool it returns tells the caller the outcome of
        /// the paste.
        /// </summary>
        public static Func<PasteStructureParams, bool> PasteStructure
        {
            get
            {
                if (pasteStructure == null)
                    throw CheckPoint.VariableIsNull("pasteStructure");

                return pasteStructure;
            }
            set { pasteStructure = value; }
        }

        public static Func<WorkItemCopyToClipboard> WorkItemGetCopyToClipboardCls
        {
            get
            {
                if (workItemGetCopyToClipboardCls == null)
                    throw CheckPoint.VariableIsNull("workItemGetCopyToClipboardCls");

                return workItemGetCopyToClipboardCls;
            }
            set { workItemGetCopyToClipboardCls = value; }
        }

        public static Action<DbIntWn> WorkItemAsModifyCls
        {
            get
            {
                if (workItemAsModifyCls == null)
                    throw CheckPoint.VariableIsNull("workItemAsModifyCls");

                return workItemAsModifyCls;
            }
            set { workItemAsModifyCls = value; }
        }

        /// <summary>
        /// The bulk counterpart of WorkItemAsModifyCls. It receives the whole multi-selection as a
        /// frozen collection.
        /// </summary>
        public static Action<IFrozenCollection<IDtoTask>> WorkItemsAsModify
        {
            get
            {
                if(workItemsAsModify==null)
                    throw CheckPoint.VariableIsNull("workItemsAsModify");

                return workItemsAsModify;
            }
            set { workItemsAsModify = value; }
        }

        public static Action<DbIntWn> WorkItemAsReviewCls
        {
            get
            {
                if (workItemAsReviewCls == null)
                    throw CheckPoint.VariableIsNull("workItemAsReviewCls");

                return workItemAsReviewCls;
            }
            set { workItemAsReviewCls = value; }
        }

        public static Action<DbIntWn> WorkItemAsDuplicateCls
        {
            get
            {
                if (workItemAsDuplicateCls == null)
                    throw CheckPoint.VariableIsNull("workItemAsDuplicateCls");

                return workItemAsDuplicateCls;
            }
            set { workItemAsDuplicateCls = value; }
        }

        public static Action<DbIntWn> WorkItemAsDuplicateTodayCls
        {
            get
            {
                if (workItemAsDuplicateTodayCls == null)
                    throw CheckPoint.VariableIsNull("workItemAsDuplicateTodayCls");

                return workItemAsDuplicateTodayCls;
            }
            set { workItemAsDuplicateTodayCls = value; }
        }

        public static Action<IDtoProject> WorkItemAsNewByTaskCls
        {
            get
            {
                if (workItemAsNewByTaskCls == null)
                    throw CheckPoint.VariableIsNull("workItemAsNewByTaskCls");

                return workItemAsNewByTaskCls;
            }
            set { workItemAsNewByTaskCls = value; }
        }

        public static Action<DbDateWn> WorkItemAsNewByDateCls
        {
            get
            {
                if (workItemAsNewByDateCls == null)
                    throw CheckPoint.VariableIsNull("workItemAsNewByDateCls");

                return workItemAsNewByDateCls;
            }
            set { workItemAsNewByDateCls = value; }
        }

        public static Action<DbTimeWn> WorkItemAsNewContinuouslyCls
        {
            get
            {
                if (workItemAsNewContinuouslyCls == null)
                    throw CheckPoint.VariableIsNull("workItemAsNewContinuouslyCls");

                return workItemAsNewContinuouslyCls;
            }
            set { workItemAsNewContinuouslyCls = value; }
        }

        /// <summary>
        /// Not a callback but a shared object. It follows the same rule and throws while unset.
        /// </summary>
        public static INotificationArea NotificationArea
        {
            get
            {
                if (notificationArea == null)
                    throw CheckPoint.VariableIsNull("notificationArea");

                return notificationArea;
            }
            set { notificationArea = value; }
        }

        /// <summary>
        /// Receives the task id and the current tree visibility. Reparent acts on the returned data
        /// only when its IsValid is true.
        /// </summary>
        public static Func<DbIntWn, TaskTreeVisibility, TaskReparentData> ChooseReparentTask
        {
            get
            {
                if (chooseReparentTask == null) throw CheckPoint.VariableIsNull("chooseReparentTask");
                return chooseReparentTask;
            }

            set { chooseReparentTask = value; }
        }

        public static Func<DbIntWn, IDtoProject> ChooseSelectTaskCls
        {
            get
            {
                if (chooseSelectTaskCls == null) throw CheckPoint.VariableIsNull("chooseSelectTaskCls");
                return chooseSelectTaskCls;
            }

            set { chooseSelectTaskCls = value; }
        }
    }
}
