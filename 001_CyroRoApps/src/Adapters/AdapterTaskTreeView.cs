using Belsavo.Apps.Defs.UI;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework;
using Soldetix.Builder.Framework.Config;
using Soldetix.Builder.Framework.DvExpress;
using CyroRo.Server;
using CyroRo.Apps.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CyroRo.Apps.Adapters
{
    /// <summary>
    /// Hide all <c>TaskTreeView</c> details between task containers and belsavo window.
    /// </summary>
    public sealed class AdapterTaskTreeView : DisposableOfManaged, ITaskSelectionProviderEv
    {
        /// <summary>
        /// Control containing task structure tree.
        /// </summary>
        private readonly TaskTreeView treeView;

        /// <summary>
        /// Option menu governing the visibility of the nodes hidden due the
        /// filter setup. Intended to be disabled if filter is not in place.
        /// (aka.: display all, display unfinished).
        /// </summary>
        private readonly TreeVisibilityMenu visibilityMenu;

        // tree view events

        public event Action<TaskSelectionType, IDtoProject> SelectedTaskChanged;

        public event Action<IDtoProject> SelecteTaskInfoChanged;

        // Private function "On..." responsible for raising public events.

        /// <summary>
        /// Notifies external subscribers on task selection change (hence
        /// updating task name, colour).
        /// </summary>
        private void OnSelectedTaskChanged()
        {
            // The tree's current selection is passed, so subscribers always get the latest state
            // rather than the state at the time of the event.
            if (SelectedTaskChanged != null)
            {
                SelectedTaskChanged(treeView.TaskSelectionType, treeView.SelectedTask);
            }
        }

        /// <summary>
        /// Notifies external subscribers on the change of the content hence
        /// changing task name.
        /// </summary>
        private void OnSelectedTaskInfoChanged()
        {
            if (SelecteTaskInfoChanged != null)
            {
                SelecteTaskInfoChanged(treeView.SelectedTask);
            }
        }

        /// <summary>
        /// Special use constructor for views with no custom menu.
        /// </summary>
        /// <param name="treeView">Tree view element used in the view.</param>
        /// <param name="visibilityMenu">No filter in place. Visibility menu is disabled.</param>
        public AdapterTaskTreeView(TaskTreeView treeView, TreeVisibilityMenu visibilityMenu)
        {
            this.treeView = treeView;
            this.treeView.AfterSelect += treeView_AfterSelect;
            this.visibilityMenu = visibilityMenu;
            // Only this constructor sets visibilityMenu. With the other constructor it stays null,
            // and GetTreeVisibility falls back to All.
            this.visibilityMenu.VisibilityChanged += visibilityMenu_VisibilityChanged;

            AttachSharedEvents();
        }

        /// <summary>
        /// No visibility menu in place. All nodes are visible.
        /// </summary>
        /// <param name="treeView">Tree view element used in the view.</param>
        public AdapterTaskTreeView(TaskTreeView treeView)
        {
            this.treeView = treeView;
            this.treeView.AfterSelect += treeView_AfterSelect;

            AttachSharedEvents();
        }

        // Monitoring task tree changes.

        private void AttachSharedEvents()
        {
            ClientCtx.VTasks.TaskAdded += viewTaskHierarchy_TaskAdded;
            ClientCtx.VTasks.TaskChanged += viewTaskHierarchy_TaskChanged;
            ClientCtx.VTasks.TaskDeleted += viewTaskHierarchy_TaskDeleted;
            ClientCtx.VTasks.TaskSorted += viewTaskHierarchy_TaskSorted;
            ClientCtx.VJob.JobChanged += viewJob_JobChanged;
            ClientCtx.VTasks.TaskReparent += viewTaskHierarchy_TaskReparent;
            ClientCtx.VTasks.TaskStructurePaste += VTasks_TaskStructurePaste;
        }

        /// <summary>
        /// Detaches all events, unsubscribes from external.
        /// </summary>
        protected override void DisposeManaged()
        {
            // Only SelectedTaskChanged is cleared here. SelecteTaskInfoChanged subscribers stay
            // referenced.
            SelectedTaskChanged = null;

            treeView.AfterSelect -= treeView_AfterSelect;

            // can be null when option menu was not shown
            if (visibilityMenu != null)
            {
                visibilityMenu.VisibilityChanged -= visibilityMenu_VisibilityChanged;
            }

            // events originating outside
            ClientCtx.VTasks.TaskAdded -= viewTaskHierarchy_TaskAdded;
            ClientCtx.VTasks.TaskChanged -= viewTaskHierarchy_TaskChanged;
            ClientCtx.VTasks.TaskDeleted -= viewTaskHierarchy_TaskDeleted;
            ClientCtx.VTasks.TaskSorted -= viewTaskHierarchy_TaskSorted;
            ClientCtx.VJob.JobChanged -= viewJob_JobChanged;
            ClientCtx.VTasks.TaskReparent -= viewTaskHierarchy_TaskReparent;
            ClientCtx.VTasks.TaskStructurePaste -= VTasks_TaskStructurePaste;
            base.DisposeManaged();
        }

        void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            OnSelectedTaskChanged();
        }


        /// <summary>
        /// Saves tree state to settings file. Triggered by closing form hence
        /// not part of disposal. Tree control is already disposed and it is not
        /// accessible to read when <c>DisposeManaged</c> is called.
        /// </summary>
        /// <param name="status"></param>
        public void SaveTreeViewStatus(TreeViewStatus<DbIntWn> status)
        {
            treeView.SaveStatus(status);
        }


        public void InitializeViewForTaskTree(TreeViewStatus<DbIntWn> savedTreeViewStatus)
        {
            // No task is excluded or forced in, and the saved expansion and selection are restored
            // after the tree is populated.
            InitializeCommon(
                DbIntWn.Null
                , DbIntWn.Null
                , () => { treeView.RestoreSavedStatus(savedTreeViewStatus); }
            );
        }

        public void InitializeViewForTaskTree(DbIntWn preselectTaskId)
        {
            InitializeCommon(
                DbIntWn.Null
                , preselectTaskId
                , () => { treeView.RestoreSelection(preselectTaskId); }
            );
        }

        /// <summary>
        /// excludeTaskId is left out of the tree, for example a task whose own subtree cannot be
        /// its new parent. taskToSelect is forced in and selected.
        /// </summary>
        public void InitializeViewForTaskParent(DbIntWn excludeTaskId, DbIntWn taskToSelect)
        {
            InitializeCommon(
                excludeTaskId
                , taskToSelect
                , () => { treeView.RestoreSelection(taskToSelect); }
            );
        }

        void visibilityMenu_VisibilityChanged()
        {
            // change visibility of the nodes excluding them or showing only
            // unfinished and making the visible nodes bold
            treeView.Reinitialize(DbIntWn.Null, GetTreeVisibility());
        }

        void InitializeCommon(DbIntWn excludeTaskId, DbIntWn includeTaskId
                , Action restoreAction)
        {
            // Nodes are built, populated and restored inside one update lock, so the control
            // repaints once. Restoring must come after population because it needs the nodes.
            using (UpdateLock.Begin(treeView))
            {
                treeView.InitializeNodes(excludeTaskId, includeTaskId);
                treeView.PopulateTree(GetTreeVisibility());
                restoreAction();
            }

            // Raised after the lock is released, so subscribers always see the finished tree, even
            // when the selection did not change.
            OnSelectedTaskChanged();
        }


        // Queries

        public TaskSelectionType TaskSelectionType
        {
            get { return treeView.TaskSelectionType; }
        }

        public IDtoProject SelectedTask
        {
            get { return treeView.SelectedTask; }
        }

        public TaskTreeVisibility TTVisibility
        {
            get { return  treeView.TTVisibility; }
        }

        public bool HasSelectedChildren
        {
            get { return treeView.HasSelectedChildren; }
        }

        public IDtoProject ParentOfSelectedTask
        {
            get { return treeView.ParentOfSelectedTask; }
        }

        // Handling underlying data changes

        /// <summary>
        /// Other object has modified title or hid the task modifying the
        /// nickname.
        /// </summary>
        /// <param name="task">Task that was modified and view needs to consider modification.</param>
        private void viewTaskHierarchy_TaskChanged(IDtoProject task, bool fHiddenChanhed)
        {
            // Subscribers are told only when UpdateTask returns true.
            if (treeView.UpdateTask(task, fHiddenChanhed))
                OnSelectedTaskInfoChanged();
        }

        private void viewTaskHierarchy_TaskDeleted(DbIntWn taskId)
        {
            treeView.DeleteTask(taskId);
        }

        private void viewTaskHierarchy_TaskAdded(IDtoProject task)
        {
            treeView.AddTask(task);
        }

        private void viewTaskHierarchy_TaskSorted(DbIntWn sortRootId, bool recursive)
        {
            treeView.SortTasks(sortRootId, recursive);
        }

        private void viewJob_JobChanged(IDtoRunning job)
        {
            // Passes the running task id from the job, which the tree uses to mark the active
            // task.
            treeView.ChangeJob(job.TaskIdRunning());
        }

        private void viewTaskHierarchy_TaskReparent(IDtoProject taskMoved, bool setHidden)
        {
            treeView.ReparentTask(taskMoved, setHidden, GetTreeVisibility());
        }

        private void VTasks_TaskStructurePaste(DbIntWn targetTaskId, IEnumerable<IDtoProject> children)
        {
            treeView.TaskStructurePaste(targetTaskId, children);
        }

        private TaskTreeVisibility GetTreeVisibility()
        {
            // With no visibility menu, every node is shown.
            return visibilityMenu == null
                ? TaskTreeVisibility.All : visibilityMenu.TreeVisibility;
        }
    }
}
