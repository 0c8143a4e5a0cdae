/*
 * Shows a hierarchy of tasks in a WinForms tree, with a fixed root node and one node per task read
 * from ClientCtx.VTasks, filtered by a visibility mode that decides whether hidden tasks and their
 * subtrees appear. InitializeNodes must run first to create the root and record an optional
 * excluded task and forced-included chain; PopulateTree or Reinitialize then fill the tree. Every
 * shown task node is kept in nodeMapper by task id, and the incremental methods keep nodes and map
 * in step, while AddTask, UpdateTask, DeleteTask, SortTasks and TaskStructurePaste throw for a
 * tree built with an exclude or include setting. Icons come from flag arithmetic over a fixed
 * image order, and optional label editing and drag-and-drop send renames and reparents to
 * StandardOperations instead of changing nodes directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belsavo.Apps.Defs;
using CyroRo.Apps.Extensions;
using CyroRo.Server;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework;
using Soldetix.Builder.Framework.Config;
using Soldetix.Builder.Framework.Controls;
using Soldetix.Builder.ServicesUI.WinTools;
using Strings = Soldetix.Auriga.Bs.Core.Extensions.StringExtension;
using DevExpress.Utils;


namespace CyroRo.Apps.Adapters
{
    public class TaskTreeView : TreeViewExplorer, ITaskSelectionProvider
    {
        /// <summary>
        /// Node text captured when a label edit starts; OnAfterLabelEdit compares the new name
        /// against it and puts it back into the node.
        /// </summary>
        private string savedLabel = string.Empty;
        /// <summary>
        /// The designer fills taskImagesEx, and its images are copied in order into the plain
        /// ImageList the TreeView draws from, so the Ic constants index both; ImageSize is set
        /// before the copy because an ImageList scales its images to that size. rootNode stays null
        /// until InitializeNodes runs.
        /// </summary>
        public TaskTreeView()
        {
            InitializeComponent();

            taskImages.ImageSize = taskImagesEx.ImageSize;
            taskImages.Images.AddRange(taskImagesEx.Images.ToArray());

            base.ImageList = taskImages;
            rootNode = null;
            nodeMapper = new Dictionary<DbIntWn, TreeNode>();
        }
        /// <summary>
        /// Positions in the image lists, in the order InitializeComponent inserts the images;
        /// GetNodeIconIndex relies on folders 0 to 3 pairing closed or open with hidden at +1, and
        /// on tasks 4 to 11 adding Pinned +1 and running +2 onto base 4 or 8.
        /// </summary>
        private const int IcFldClosed = 0;
        private const int IcFldClosedHidden = 1;
        private const int IcFldOpen = 2;
        private const int IcFldOpenHidden = 3;
        private const int IcTskHidden = 4;
        private const int IcTskHiddenPinned = 5;
        private const int IcTskHiddenRun = 6;
        private const int IcTskHiddenRunPinned = 7;
        private const int IcTskRegular = 8;
        private const int IcTskRegularPinned = 9;
        private const int IcTskRegularRun = 10;
        private const int IcTskRegularRunPinned = 11;
        private const int IcFldRoot = 12;
        private const int IcTskFavourite = 13;
        private const int IcTskRunFavourite = 14;
        private const int IcTskHiddenFavourite = 15;
        private const int IcTskHiddenRunFavourite = 16;

        /// <summary>
        /// Fixed top node with a null Tag; it is never stored in nodeMapper, and a null task id
        /// stands for it throughout.
        /// </summary>
        private TreeNode rootNode;
        /// <summary>
        /// Id of the running task, read from the job query in PopulateTree and changed by
        /// ChangeJob; its node gets a running icon.
        /// </summary>
        private DbIntWn jobTaskId;

        /// <summary>
        /// Task left out of the tree together with its whole subtree, because PopulateTasks skips
        /// it before descending.
        /// </summary>
        private DbIntWn _excludeTaskId;

        /// <summary>
        /// Chain of hidden tasks from the included task up through its hidden ancestors, shown
        /// whatever the visibility mode; null when there is no chain.
        /// </summary>
        private DbIntWn[] _includeTaskIds;


        // Visibility & hidden tasks
        private TaskTreeVisibility ttVisibility;

        // Node <-> Task mapping
        private readonly Dictionary<DbIntWn, TreeNode> nodeMapper;

        /// <summary>
        /// Backing value for Organizable, copied to LabelEdit and AllowDrop only when the handle is
        /// created.
        /// </summary>
        private bool organizable;

        #region TaskTree Utils

        /// <summary>
        /// Resets the tree to just the root node and records the exclude and include settings that
        /// later calls check. It must precede PopulateTree, which throws while rootNode is null,
        /// and Reinitialize, which returns without doing anything until then.
        /// </summary>
        internal void InitializeNodes(DbIntWn excludeTaskId, DbIntWn includeTaskId)
        {
            _excludeTaskId = excludeTaskId;
            _includeTaskIds = GetIncludeTaskIds(includeTaskId);

            Nodes.Clear();
            nodeMapper.Clear();

            rootNode = new TreeNode(ClientResx.RootTaskName);
            SetupNodeIcon(rootNode);
            Nodes.Add(rootNode);
        }

        /// <summary>
        /// Returns null for a null id or when the task itself is not hidden, since a visible task
        /// needs no forcing. Otherwise it climbs parents while they are hidden: hidden C under
        /// hidden B under visible A gives [C, B], stopping at A or at a task with no parent.
        /// </summary>
        private static DbIntWn[] GetIncludeTaskIds(DbIntWn includeTaskId)
        {
            if (includeTaskId.IsNull)
                return null;

            var dtoTask = ClientCtx.VTasks.GetTask(includeTaskId);
            if (!dtoTask.IsHidden.ValueNative)
                return null;

            var incTaskIds = new List<DbIntWn>() { dtoTask.Id };
            while(dtoTask.ParentId.IsNotNull)
            {
                dtoTask = ClientCtx.VTasks.GetTask(dtoTask.ParentId);
                if (!dtoTask.IsHidden.ValueNative)
                    break;

                incTaskIds.Add(dtoTask.Id);
            }

            return incTaskIds.ToArray();
        }

        /// <summary>
        /// Rebuilds the children of one task node, or of the whole tree for a null id, keeping
        /// expansion and selection through a saved TreeViewStatus. A partial rebuild is refused
        /// when an exclude or include setting exists, and a null newVisibility keeps the current
        /// mode.
        /// </summary>
        internal void Reinitialize(DbIntWn rootTaskId, TaskTreeVisibility? newVisibility)
        {
            if (_excludeTaskId.IsNotNull && rootTaskId.IsNotNull)
                throw ExceptionFactory.TaskTreeView_NoPartialReinitWhileExcluded(_excludeTaskId, rootTaskId);

            if (_includeTaskIds != null && rootTaskId.IsNotNull)
                throw ExceptionFactory.TaskTreeView_NoPartialReinitWhileIncluded(rootTaskId);

            if (rootNode == null)
                return;

            // A non-null id must already be mapped, or GetNode throws.
            var node = rootTaskId.IsNull ? rootNode : GetNode(rootTaskId);

            var saveStatus = new TreeViewStatus<DbIntWn>();
            SaveStatus(saveStatus);

            // A full rebuild drops the whole map, since the Tag-less root is never mapped; a
            // partial one unmaps only the descendants (incRoot false) because the node itself
            // stays and keeps its entry.
            if (rootTaskId.IsNull)
            {
                nodeMapper.Clear();
            }
            else
            {
                RecurseNodes(node, 
                    recursiveNode => 
                        RemoveNodeFromDictionary((IDtoProject)recursiveNode.Tag), false);
            }

            if (newVisibility.HasValue)
            {
                ttVisibility = newVisibility.Value;
            }

            node.Nodes.Clear();
            PopulateTasks(node.Nodes, ClientCtx.VTasks.EnumerateTaskChildren(rootTaskId));

            rootNode.Expand();

            // The saved status maps ids back to nodes through KeyToNodeMapper, so tasks that are
            // no longer shown are skipped.
            RestoreSavedStatus(saveStatus);

            // Mono leaves the selection on a node cleared away with its parent (Windows moves it
            // on), so a selected task no longer shown hands the selection to the rebuilt node.
            if (SelectedNode != null && SelectedNode.TreeView == null)
                SelectedNode = node;
        }

        /// <summary>
        /// Fills the root's children for the first time, reading the running task first so icons
        /// come out right as nodes are built; InitializeNodes must have run.
        /// </summary>
        internal void PopulateTree(TaskTreeVisibility visibility)
        {
            if (rootNode == null)
                throw CheckPoint.VariableIsNull(nameof(rootNode));

            jobTaskId = ClientCtx.VJob.QrJob.TaskIdRunning();
            ttVisibility = visibility;
            PopulateTasks(rootNode.Nodes, ClientCtx.VTasks.EnumerateTaskChildren(DbIntWn.Null));

            rootNode.Expand();
        }

        /// <summary>
        /// Adds a node for each task and recurses into its children, with the mode deciding per
        /// task: Regular skips a hidden task entirely, FirstHidden adds the hidden task but not its
        /// children, and All adds everything. A task in _includeTaskIds counts as not hidden here.
        /// Example: hidden H with child K under FirstHidden shows H but not K.
        /// </summary>
        private void PopulateTasks(TreeNodeCollection nodeCollection, IEnumerable<IDtoProject> taskOnLevel)
        {
            foreach (var task in taskOnLevel)
            {
                if (_excludeTaskId.IsNotNull &&
                    task.Id == _excludeTaskId)
                    continue;

                var isIncludedTask = _includeTaskIds != null && _includeTaskIds.Contains(task.Id);

                if (!isIncludedTask &&
                    task.IsHidden.ValueNative && ttVisibility == TaskTreeVisibility.Regular)
                    continue;

                var newNode = AddTask(nodeCollection, task);

                if (!isIncludedTask &&
                    task.IsHidden.ValueNative && ttVisibility != TaskTreeVisibility.All)
                    continue;

                PopulateTasks(newNode.Nodes, ClientCtx.VTasks.EnumerateTaskChildren(task.Id));
            }
        }
        #endregion TaskTree Utils

        #region TreeView events overrides

        /// <summary>
        /// A right click selects the node under the pointer before base handling, so a context menu
        /// acts on that node; a click on empty space keeps the selection.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                var clickedNode = GetNodeAt(e.X, e.Y);
                if (clickedNode != null)
                {
                    SelectedNode = clickedNode;
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Organizable may be set before the handle exists, so it is applied to LabelEdit and
        /// AllowDrop here.
        /// </summary>
        protected override void OnHandleCreated(EventArgs args)
        {
            base.OnHandleCreated(args);
            initOrganizable();
        }

        /// <summary>
        /// Folder icons differ for open and closed, so the icon is recalculated after every expand
        /// and collapse.
        /// </summary>
        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            SetupNodeIcon(e.Node);
            base.OnAfterExpand(e);
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            SetupNodeIcon(e.Node);
            base.OnAfterCollapse(e);
        }

        #endregion TreeView events overrides

        #region Non-public properties

        /// <summary>
        /// None without a selection, RootTask for the fixed root, RegularTask for any task node.
        /// </summary>
        public TaskSelectionType TaskSelectionType
        {
            get
            {
                if (SelectedNode == null)
                    return TaskSelectionType.None;

                return SelectedNode == rootNode ?
                    TaskSelectionType.RootTask :
                    TaskSelectionType.RegularTask;
            }
        }

        /// <summary>
        /// Null for the root or no selection, so callers never cast the root's empty Tag.
        /// </summary>
        public IDtoProject SelectedTask =>
            TaskSelectionType != TaskSelectionType.RegularTask ?
                null :
                (IDtoProject)SelectedNode.Tag;

        /// <summary>
        /// Same rule as SelectedTask but yields the id, with the null id for the root or no
        /// selection.
        /// </summary>
        private DbIntWn SelectedTaskId =>
            TaskSelectionType != TaskSelectionType.RegularTask ?
                DbIntWn.Null :
                ((IDtoProject)SelectedNode.Tag).Id;

        public TaskTreeVisibility TTVisibility => ttVisibility;

        public bool HasSelectedChildren =>
            SelectedNode != null && SelectedNode.Nodes.Count > 0;

        /// <summary>
        /// Also null when the selected task sits directly under the root, so a top-level task
        /// reports no parent task.
        /// </summary>
        public IDtoProject ParentOfSelectedTask
        {
            get
            {
                if (SelectedNode == null || SelectedNode == rootNode)
                    return null;

                return SelectedNode.Parent == null || SelectedNode.Parent == rootNode ?
                    null :
                    (IDtoProject)SelectedNode.Parent.Tag;
            }
        }

        #endregion Non-public properties

        #region Non-public functions

        /// <summary>
        /// Adds a node for a new task, scrolls to it and selects it; a task the current mode hides
        /// gets no node and the selection stays. When ParentId is set the parent must be mapped, or
        /// GetNode throws.
        /// </summary>
        internal void AddTask(IDtoProject task)
        {
            if (task == null)
                throw CheckPoint.ParameterIsNull(nameof(task));

            if (_excludeTaskId.IsNotNull)
                throw ExceptionFactory.TaskTreeView_InvalidOpForPartialExc(nameof(TaskTreeView) + "." + nameof(AddTask));

            if (_includeTaskIds != null)
                throw ExceptionFactory.TaskTreeView_InvalidOpForPartialInc(nameof(TaskTreeView) + "." + nameof(AddTask));

            var newNode = AddTaskCore(task);
            if (newNode != null)
            {
                newNode.EnsureVisible();
                SelectedNode = newNode;
            }
        }

        /// <summary>
        /// Applies a change to a task: with fHiddenChanged the subtree is refreshed or reshaped by
        /// mode and by the task's visibility status before and after, otherwise only text and icon
        /// are refreshed. The returned flag is computed per branch from the selection taken before
        /// any change.
        /// </summary>
        internal bool UpdateTask(IDtoProject task, bool fHiddenChanged)
        {
            if (task == null)
                throw CheckPoint.ParameterIsNull(nameof(task));

            if (_excludeTaskId.IsNotNull)
                throw ExceptionFactory.TaskTreeView_InvalidOpForPartialExc(nameof(TaskTreeView) + "." + nameof(UpdateTask));

            if (_includeTaskIds != null)
                throw ExceptionFactory.TaskTreeView_InvalidOpForPartialInc(nameof(TaskTreeView) + "." + nameof(UpdateTask));

            var selectedId = SelectedTaskId;

            if (fHiddenChanged)
            {
                // In All mode every node stays, so only texts and icons in the subtree are
                // refreshed; the result is true when the selected task lies inside the changed
                // subtree.
                if (ttVisibility == TaskTreeVisibility.All)
                {
                    RecurseNodes(GetNode(task.Id), 
                        recursiveNode => SetupNode(recursiveNode));

                    return selectedId.IsNotNull && ClientCtx.VTasks.IsTaskDescendantOf(selectedId, task.Id);
                }

                // Outside All mode only two transitions are accepted; any other pair of before and
                // after statuses throws.
                var currVisStatus = ClientCtx.VTasks.GetTaskVisibilityStatus(task.Id);
                var preVisStatus = ClientCtx.VTasks.GetTaskVisibilityStatusPre(task.Id);

                // The task just became the first hidden one on its path. In Regular mode its node
                // and all descendants leave both tree and map; in FirstHidden mode the node stays
                // with a new icon and only its descendants go, incRoot false keeping its own map
                // entry.
                if (preVisStatus == TaskVisibilityStatus.Visible &&
                    currVisStatus == TaskVisibilityStatus.FirstHidden)
                {
                    var firstRegularOnly = ttVisibility == TaskTreeVisibility.Regular;
                    var node = GetNode(task.Id);
                    var parentNode = node.Parent;

                    RecurseNodes(node, recursiveNode => RemoveNodeFromDictionary((IDtoProject)recursiveNode.Tag),
                        firstRegularOnly);
                    if (firstRegularOnly)
                    {
                        parentNode.Nodes.Remove(node);
                    }
                    else               
                    {
                        node.Nodes.Clear();
                        SetupNode(node);
                    }

                    // If no node is selected after the removal, the parent is selected and false
                    // returned; otherwise the result is true when the changed task itself was
                    // selected.
                    if (SelectedNode == null)
                    {
                        SelectedNode = parentNode;
                        return false;
                    }

                    return selectedId == task.Id;
                }

                // The task became visible again. In Regular mode it had no node and is inserted at
                // its place in server order; in FirstHidden mode its node exists and is refreshed.
                // Either way its children are then loaded, since they were not shown under a
                // hidden task.
                if (preVisStatus == TaskVisibilityStatus.FirstHidden &&
                    currVisStatus == TaskVisibilityStatus.Visible)
                {
                    var firstRegularOnly = ttVisibility == TaskTreeVisibility.Regular;
                    TreeNode newNode;

                    if (firstRegularOnly)
                    {
                        //nur im RVis einfuegen, in FHVis wird immer alles angelegt
                        newNode = InsertTask(task.ParentId.IsNotNull ? GetNode(task.ParentId).Nodes : rootNode.Nodes, task);
                    }
                    else
                    {
                        newNode = GetNode(task.Id);
                        SetupNode(newNode, task);
                    }

                    PopulateTasks(newNode.Nodes, ClientCtx.VTasks.EnumerateTaskChildren(task.Id));

                    //selected node auf NEU setzen, wenn visible, ausser change in firstRegularOnly,
                    //dann wird sie sonst auf den Vater initial gesetzt
                    return firstRegularOnly && task.Id == selectedId;
                }

                throw ExceptionFactory.TaskTreeView_InvalidTaskVisStatus(preVisStatus, currVisStatus);
            }

            // A change that leaves hidden state alone updates the node only if the task is shown,
            // returning true when it is the selected one.
            if(GetTaskVisibility(task.Id))
            {
                SetupNode(GetNode(task.Id), task);
                return task.Id == selectedId;
            }

            return false;
        }

        /// <summary>
        /// Removes a task's node and unmaps it with all descendants; a task without a node is
        /// ignored, and the null id, which stands for the root, throws.
        /// </summary>
        internal void DeleteTask(DbIntWn taskId)
        {
            if (taskId.IsNull)
                throw CheckPoint.ParameterDataTypeIsNull(nameof(taskId));

            if (_excludeTaskId.IsNotNull)
                throw ExceptionFactory.TaskTreeView_InvalidOpForPartialExc(nameof(TaskTreeView) + "." + nameof(this.DeleteTask));

            if (_includeTaskIds != null)
                throw ExceptionFactory.TaskTreeView_InvalidOpForPartialInc(nameof(TaskTreeView) + "." + nameof(this.DeleteTask));

            var node = GetNodeNoExc(taskId);
            if (node != null)
            {
                RecurseNodes(node,
                    recursiveNode =>
                        RemoveNodeFromDictionary((IDtoProject)recursiveNode.Tag));

                var parent = node.Parent;
                parent.Nodes.Remove(node);

                // If no node is selected after the removal, the parent is selected.
                if (SelectedNode == null)
                {
                    SelectedNode = parent;
                }
            }
        }

        /// <summary>
        /// Moves a task's node under the parent named by taskMoved.ParentId. The parameter
        /// ttVisibility shadows the field, so every check uses the passed mode and the field
        /// changes only through the Reinitialize fallback. Each check below that fails turns the
        /// move into a full rebuild; setHidden marks a move into a hidden parent.
        /// </summary>
        internal void ReparentTask(IDtoProject taskMoved, bool setHidden, TaskTreeVisibility ttVisibility)
        {
            var objToRemove = GetNodeNoExc(taskMoved.Id);
            var parent = taskMoved.ParentId.IsNotNull ? GetNodeNoExc(taskMoved.ParentId) : rootNode;

            var fOk = true;

            // Either node missing, meaning not shown, forces a rebuild.
            if (objToRemove == null || parent == null)
            {
                fOk = false;
            }

            // A move into a hidden parent under Regular mode is rebuilt rather than moved.
            if (fOk && setHidden && ttVisibility == TaskTreeVisibility.Regular)
            {
                fOk = false;
            }

            if (fOk)
            {
                // A moved task that is itself hidden under Regular mode is rebuilt as well.
                if (((IDtoProject)objToRemove.Tag).IsHidden.ValueNative &&
                    ttVisibility == TaskTreeVisibility.Regular)
                {
                    fOk = false;
                }
            }

            // In FirstHidden mode a hidden parent that already shows children forces a rebuild.
            if (fOk &&
                ttVisibility == TaskTreeVisibility.FirstHidden &&
                setHidden && parent.Nodes.Count > 0)
            {
                fOk = false;
            }

            // setHidden needs a hidden task as target; the Tag-less root or a visible parent
            // forces a rebuild.
            if (fOk && setHidden)
            {
                if (parent.Tag == null || !((IDtoProject)parent.Tag).IsHidden.ValueNative)
                {
                    fOk = false;
                }
            }

            if (fOk)
            {
                // Keep it simple, cut and paste
                if (ttVisibility != TaskTreeVisibility.FirstHidden ||
                    !setHidden)
                {
                    // The node is cut and appended at the end of the new parent's children,
                    // keeping its subtree and map entries; under a hidden parent the subtree's
                    // texts and icons are redone.
                    objToRemove.Parent.Nodes.Remove(objToRemove);
                    parent.Nodes.Add(objToRemove);
                    if (setHidden)
                    {
                        RecurseNodes(objToRemove, SetupNode);
                    }
                }
                else
                {
                    // In FirstHidden mode a task under a hidden parent is not shown, so the node
                    // and its descendants are unmapped and removed.
                    RecurseNodes(objToRemove,
                        recursiveNode => 
                            RemoveNodeFromDictionary((IDtoProject)recursiveNode.Tag));

                    objToRemove.Parent.Nodes.Remove(objToRemove);
                }
            }
            else
            {
                Reinitialize(DbIntWn.Null, ttVisibility);
            }

            // The moved task is selected and its parent expanded if it still has a node; otherwise
            // the new parent, when found, is selected.
            TreeNode node;
            if ((node = GetNodeNoExc(taskMoved.Id)) != null)
            {
                node.Parent.Expand();
                SelectedNode = node;
            }
            else if ((node = parent) != null)
            {
                SelectedNode = node;
            }
        }

        /// <summary>
        /// Reorders a task's children to server order and does nothing if the sort root is not
        /// shown. The recursive case rebuilds the subtree through Reinitialize, which reloads in
        /// server order and restores expansion.
        /// </summary>
        internal void SortTasks(DbIntWn sortRootId, bool recursive)
        {
            if (_excludeTaskId.IsNotNull)
                throw ExceptionFactory.TaskTreeView_InvalidOpForPartialExc(nameof(TaskTreeView) + "." + nameof(SortTasks));

            if (_includeTaskIds != null)
                throw ExceptionFactory.TaskTreeView_InvalidOpForPartialInc(nameof(TaskTreeView) + "." + nameof(SortTasks));

            if (!GetTaskVisibility(sortRootId))
                return;

            if (recursive)
            {
                Reinitialize(sortRootId, null);
                return;
            }

            // Each shown child in server order is moved to the next position: server order B, A, C
            // with nodes A, B, C puts B at 0 giving B, A, C, then A at 1 and C at 2. A shown child
            // whose node is missing from this list throws.
            var treePos = 0;

            var node = sortRootId.IsNull ? rootNode : GetNode(sortRootId);

            var childTasksIds = ClientCtx.VTasks.GetTaskChildrenIds(sortRootId);
            foreach (var childTaskId in childTasksIds)
            {
                if (GetTaskVisibility(childTaskId))
                {
                    var childNode = GetNode(childTaskId);
                    if (!node.Nodes.Contains(childNode))
                        throw ExceptionFactory.TaskTreeView_MissingNodeInList(childTaskId);

                    node.Nodes.Remove(childNode);
                    node.Nodes.Insert(treePos, childNode);
                    treePos++;
                }
            }
        }

        /// <summary>
        /// Opens in-place editing of the selected node only when label editing is on.
        /// </summary>
        public void RenameTask()
        {
            if (LabelEdit && SelectedNode != null)
            {
                SelectedNode.BeginEdit();
            }
        }

        /// <summary>
        /// Records the running task and redraws only the icons of the old and new running tasks
        /// that have nodes. Before InitializeNodes the id is still stored and used once nodes are
        /// built.
        /// </summary>
        internal void ChangeJob(DbIntWn taskId)
        {
            if (jobTaskId == taskId)
                return;

            var oldJobTaskId = jobTaskId;
            jobTaskId = taskId;

            if (rootNode == null)
                return;

            if (oldJobTaskId.IsNotNull && GetTaskVisibility(oldJobTaskId))
            {
                SetupNodeIcon(GetNode(oldJobTaskId));
            }
            if (jobTaskId.IsNotNull && GetTaskVisibility(jobTaskId))
            {
                SetupNodeIcon(GetNode(jobTaskId));
            }
        }

        /// <summary>
        /// Adds nodes for pasted tasks and their subtrees inside UpdateLock, then expands the
        /// target and fully expands each pasted top-level task; tasks is enumerated twice.
        /// </summary>
        internal void TaskStructurePaste(DbIntWn targetTaskId, IEnumerable<IDtoProject> tasks)
        {
            if (tasks == null)
                throw CheckPoint.ParameterIsNull(nameof(tasks));

            if (_excludeTaskId.IsNotNull)
                throw ExceptionFactory.TaskTreeView_InvalidOpForPartialExc(nameof(TaskTreeView) + "." + nameof(TaskStructurePaste));

            if (_includeTaskIds != null)
                throw ExceptionFactory.TaskTreeView_InvalidOpForPartialInc(nameof(TaskTreeView) + "." + nameof(TaskStructurePaste));

            using (UpdateLock.Begin(this))
            {
                TaskStructurePasteInt(tasks);

                ExpandNodeSafely(targetTaskId, false);
                foreach (var task in tasks)
                {
                    ExpandNodeSafely(task.Id, true);
                }
            }
        }

        /// <summary>
        /// Applies an action to a node and every descendant, depth first, each parent before its
        /// children.
        /// </summary>
        private void RecurseNodes(TreeNode node, Action<TreeNode> treeNodeAction)
        {
            RecurseNodes(node, treeNodeAction, true);
        }

        /// <summary>
        /// incRoot false skips only the starting node; the recursion calls the two-argument
        /// overload, so every descendant is still visited.
        /// </summary>
        private void RecurseNodes(TreeNode node, Action<TreeNode> treeNodeAction, bool incRoot)
        {
            if (incRoot)
                treeNodeAction(node);

            foreach (TreeNode child in node.Nodes)
                RecurseNodes(child, treeNodeAction);
        }

        /// <summary>
        /// Throwing lookup for callers that require the node; GetNodeNoExc returns null instead.
        /// </summary>
        private TreeNode GetNode(DbIntWn taskId)
        {
            if (nodeMapper.ContainsKey(taskId))
                return nodeMapper[taskId];

            throw ExceptionFactory.TaskTreeView_MissingNode(taskId);
        }

        private TreeNode GetNodeNoExc(DbIntWn taskId)
        {
            if (!nodeMapper.ContainsKey(taskId))
                return null;
            return nodeMapper[taskId];
        }

        /// <summary>
        /// Says whether a task has a node under the current mode, following the same rules as
        /// PopulateTasks: the null id is the root and always true, Regular needs Visible,
        /// FirstHidden accepts all but DeepHidden, All accepts every task.
        /// </summary>
        private bool GetTaskVisibility(DbIntWn taskId)
        {
            if (taskId.IsNull)
                return true;

            if (ttVisibility == TaskTreeVisibility.All)
                return true;

            var hid = ClientCtx.VTasks.GetTaskVisibilityStatus(taskId);
            switch (ttVisibility)
            {
                case TaskTreeVisibility.Regular:
                    return hid == TaskVisibilityStatus.Visible;
                case TaskTreeVisibility.FirstHidden:
                    return hid != TaskVisibilityStatus.DeepHidden;
                default:
                    throw CheckPoint.SwitchCaseMissing(ttVisibility);
            }
        }

        /// <summary>
        /// Binds a node to task data; the overload without a task reuses the node's Tag.
        /// </summary>
        private void SetupNode(TreeNode treeNode, IDtoProject task)
        {
            treeNode.Tag = task;
            treeNode.Text = task.Name.ValueNative;
            SetupNodeIcon(treeNode);
        }

        private void SetupNode(TreeNode treeNode)
        {
            var task = (IDtoProject)treeNode.Tag;
            treeNode.Text = task.Name.ValueNative;
            SetupNodeIcon(treeNode);
        }

        private void SetupNodeIcon(TreeNode treeNode)
        {
            SetupNodeIcon(treeNode, treeNode.Tag as IDtoProject);
        }

        /// <summary>
        /// Normal and selected image share one index, so selecting a node does not change its icon.
        /// </summary>
        private void SetupNodeIcon(TreeNode treeNode, IDtoProject task)
        {
            treeNode.ImageIndex = treeNode.SelectedImageIndex = 
                GetNodeIconIndex(task, treeNode.IsExpanded);
        }

        /// <summary>
        /// A null task means the root. Containers pick open or closed by expansion with hidden
        /// adding 1 and ignore running, so an expanded hidden folder gives 2 + 1 = 3.
        /// </summary>
        private int GetNodeIconIndex(IDtoProject task, bool isExpanded)
        {
            int nodeIndex;

            if (task == null)
            {
                return IcFldRoot;
            }

            var fHidden = task.IsHidden.ValueNative;
            var fIsRunning = task.Id == jobTaskId;

            if (task.IsContainer.ValueNative)
            {
                nodeIndex = (isExpanded ? IcFldOpen : IcFldClosed) + (fHidden ? 1 : 0);
            }
            else
            {
                // Favourite tasks use their own block 13..16 and skip the Pinned offset. Running adds
                // 1 here, not 2, so 13 becomes 14 and 15 becomes 16.
                if (task.Favourite == ProjectFavourite.Favourite)
                    return (fHidden ? IcTskHiddenFavourite : IcTskFavourite) + (fIsRunning ? 1 : 0);

                // Task icons are laid out so that flags add up: hidden picks base 4 or regular
                // picks base 8, Pinned adds 1 and running adds 2. A hidden, Pinned, running task gives
                // 4 + 1 + 2 = 7.
                nodeIndex =
                    (fHidden ? IcTskHidden : IcTskRegular) +
                    (task.Favourite == ProjectFavourite.Pinned ? 1 : 0) +
                    (fIsRunning ? 2 : 0);
            }
            return nodeIndex;
        }

        /// <summary>
        /// Appends a node under the task's parent only if the task is shown, returning null
        /// otherwise; a set ParentId must be mapped.
        /// </summary>
        private TreeNode AddTaskCore(IDtoProject task)
        {
            if (!GetTaskVisibility(task.Id))
                return null;

            return AddTask(task.ParentId.IsNotNull ? GetNode(task.ParentId).Nodes : rootNode.Nodes, task);
        }

        private TreeNode AddTask(TreeNodeCollection nodeCollection, IDtoProject task)
        {
            return AddInsertTask(nodeCollection, task, -1);
        }

        private TreeNode InsertTask(TreeNodeCollection nodeCollection, IDtoProject task)
        {
            return AddInsertTask(nodeCollection, task, GetIndexForInsertedTask(nodeCollection, task));
        }

        /// <summary>
        /// Places a task among existing siblings by server order; -1 means append. It throws when
        /// the task or a sibling is missing from the order, when the task already has a sibling
        /// node, or when siblings are not strictly increasing. Example: order A, B, C, D with nodes
        /// A, C, D and inserting B: B is 1, A is 0, C is 2 which exceeds 1, so the result is 1.
        /// </summary>
        private int GetIndexForInsertedTask(TreeNodeCollection nodeCollection, IDtoProject task)
        {
            var orderedIds = ClientCtx.VTasks.GetTaskOrder(task.ParentId);

            var objIndex = Array.FindIndex(orderedIds, taskId => taskId == task.Id);
            if (objIndex == -1)
            {
                throw ExceptionFactory.TaskTreeView_NotInSortList(task.Id);
            }

            var chkIndexLast = -1;
            for (var ii = 0; ii < nodeCollection.Count; ii++)
            {
                var chkTask = (IDtoProject)nodeCollection[ii].Tag;
                if (chkTask.Id == task.Id)
                {
                    throw ExceptionFactory.TaskTreeView_SortListIdCollision1(task.Id, chkTask.Id);
                }

                var chkIndex = Array.FindIndex(orderedIds, taskId => taskId == chkTask.Id);
                if (chkIndex == -1)
                {
                    throw ExceptionFactory.TaskTreeView_NotInSortList(chkTask.Id);
                }

                if (ii > 0 && chkIndex <= chkIndexLast)
                {
                    throw ExceptionFactory.TaskTreeView_SortListIdCollision2(chkTask.Id, ii);
                }

                chkIndexLast = chkIndex;
                if (chkIndexLast > objIndex)
                {
                    return ii;
                }
            }

            return -1;
        }

        /// <summary>
        /// An index below zero or past the end appends. The node is attached before SetupNode fills
        /// it, and Dictionary.Add throws on a repeated id, so a task never gets two nodes.
        /// </summary>
        private TreeNode AddInsertTask(TreeNodeCollection nodeCollection, IDtoProject task, int index)
        {
            var node = new TreeNode();
            if (index < 0 || index >= nodeCollection.Count)
            {
                nodeCollection.Add(node);
            }
            else
            {
                nodeCollection.Insert(index, node);
            }
            SetupNode(node, task);

            nodeMapper.Add(task.Id, node);
            return node;
        }

        /// <summary>
        /// Throws for an unmapped id, so removals must only pass tasks whose nodes are still
        /// mapped.
        /// </summary>
        private void RemoveNodeFromDictionary(IDtoProject task)
        {
            if (!nodeMapper.ContainsKey(task.Id))
                throw ExceptionFactory.TaskTreeView_NoDeletingNodeInMapper(task.Id);

            nodeMapper.Remove(task.Id);
        }

        /// <summary>
        /// Children are added only when their parent got a node, so a hidden task's subtree is
        /// skipped.
        /// </summary>
        private void TaskStructurePasteInt(IEnumerable<IDtoProject> tasks)
        {
            foreach (var task in tasks)
            {
                if (AddTaskCore(task) != null)
                    TaskStructurePasteInt(ClientCtx.VTasks.EnumerateTaskChildren(task.Id));
            }

        }

        /// <summary>
        /// Lookup used by TreeViewStatus when restoring: the null id gives the root, an unmapped id
        /// gives null so tasks no longer shown are skipped.
        /// </summary>
        private TreeNode KeyToNodeMapper(DbIntWn taskId)
        {
            if (taskId.IsNull)
                return rootNode;

            if (nodeMapper.ContainsKey(taskId))
                return nodeMapper[taskId];

            // Task not visible now
            return null;
        }

        /// <summary>
        /// Inverse used when saving: no node or the root give the null id.
        /// </summary>
        private DbIntWn NodeToKeyMapper(TreeNode node)
        {
            if (node == null || node == rootNode)
                return DbIntWn.Null;

            return node.Tag.Casted<IDtoProject>().Id;
        }

        internal void RestoreSavedStatus(TreeViewStatus<DbIntWn> savedTreeViewStatus)
        {
            if (savedTreeViewStatus != null)
                savedTreeViewStatus.RestoreTree(this, KeyToNodeMapper);
        }

        internal void SaveStatus(TreeViewStatus<DbIntWn> status)
        {
            status.SaveStatus(this, NodeToKeyMapper);
        }

        /// <summary>
        /// Selects and scrolls to the task's node if shown; a null id selects the root.
        /// </summary>
        internal void RestoreSelection(DbIntWn iniTaskId)
        {
            var node = KeyToNodeMapper(iniTaskId);
            if (node != null)
            {
                SelectedNode = node;
                node.EnsureVisible();
            }
        }

        /// <summary>
        /// Works on the selected node only; Collapse(false) also collapses all of its descendants.
        /// </summary>
        public void ExpandOrCollapseAll(bool expand)
        {
            if (SelectedNode != null)
            {
                if (expand)
                {
                    SelectedNode.ExpandAll();
                }
                else // collapse all
                {
                    SelectedNode.Collapse(false);
                }
            }
        }

        /// <summary>
        /// Expands a node only if the task has one, skipping hidden tasks without error; expandAll
        /// opens the whole subtree.
        /// </summary>
        private void ExpandNodeSafely(DbIntWn taskId, bool expandAll)
        {
            var node = GetNodeNoExc(taskId);
            if (node != null)
            {
                if (expandAll)
                {
                    node.ExpandAll();
                }
                else
                {
                    node.Expand();
                }
            }
        }

        #endregion Utils

        #region (Optional) Organisation (LabelEdit and Dragdrop)

        /// <summary>
        /// Switch for label editing and drag-and-drop; the value reaches LabelEdit and AllowDrop in
        /// initOrganizable, so a change after the handle exists takes effect only when the handle
        /// is created again.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        public bool Organizable
        {
            get { return organizable; }
            set
            {
                organizable = value;
            }
        }

        private void initOrganizable()
        {
            LabelEdit = organizable;
            AllowDrop = organizable;
        }

        /// <summary>
        /// Set while OnAfterLabelEdit reopens the editor, so OnBeforeLabelEdit keeps the label
        /// saved at the first edit.
        /// </summary>
        private bool inForcedBeginEdit = false;
        /// <summary>
        /// The root node, with a null Tag, cannot be renamed.
        /// </summary>
        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            if (!inForcedBeginEdit)
            {
                savedLabel = e.Node.Text.Trim();
            }
            e.CancelEdit = (e.Node.Tag == null);
            base.OnBeforeLabelEdit(e);
        }

        /// <summary>
        /// A null Label means the edit was cancelled; otherwise the label is passed through Norm,
        /// and an empty or unchanged result keeps the old text. A name over
        /// MaxFieldLengths.TaskName shows an error, puts the typed text back and reopens the
        /// editor. Otherwise the edit is cancelled and the old text restored, and the new name goes
        /// only to StandardOperations.Project.Rename, so the node shows it once it is set up again
        /// from task data.
        /// </summary>
        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            var fForcedBeginEdit = false;
            var fRenameTask = false;
            string checkedLabel = null;

            if (e.Label != null)
            {
                checkedLabel = e.Label.Norm();
                if (checkedLabel != string.Empty && checkedLabel != savedLabel)
                {
                    if (checkedLabel.Length > MaxFieldLengths.TaskName)
                    {
                        DialogBoxUI.TextError(string.Format(ClientResx.LongTaskName, MaxFieldLengths.TaskName));
                        fForcedBeginEdit = true;
                    }
                    else
                    {
                        fRenameTask = true;
                    }
                }
            }

            if (fForcedBeginEdit)
            {
                e.Node.Text = e.Label;
                try
                {
                    inForcedBeginEdit = true;
                    e.Node.BeginEdit();
                }
                finally 
                {
                    inForcedBeginEdit = false;
                }
            }
            else
            {
                e.CancelEdit = true;
                e.Node.Text = savedLabel;

                if (fRenameTask)
                {
                    StandardOperations.Project.Rename(((IDtoProject)e.Node.Tag).Id, (DbString)checkedLabel);
                }
            }

            base.OnAfterLabelEdit(e);
        }

        /// <summary>
        /// Only left-button drags of task nodes start a move, and only when drops are allowed,
        /// which Organizable controls.
        /// </summary>
        protected override void OnItemDrag(ItemDragEventArgs args)
        {
            if (AllowDrop && args.Button == MouseButtons.Left && 
                canStartDrag(args.Item))
            {
                DoDragDrop(args.Item, DragDropEffects.Move);
            }
            base.OnItemDrag(args);
        }

        private bool canStartDrag(object dataItem)
        {
            var node = dataItem as TreeNode;
            return node != null && node.Tag is IDtoProject;
        }

        /// <summary>
        /// Node being dragged within this tree, set on drag enter and cleared on drop or leave;
        /// while set, selection events are held back.
        /// </summary>
        private TreeNode validDragDropNode = null;

        /// <summary>
        /// A target is valid unless it is the dragged node's current parent, where the move changes
        /// nothing, or the node itself or a descendant, which would make a cycle; the root is a
        /// valid target.
        /// </summary>
        private bool isValidTarget(TreeNode targetNode)
        {
            if (validDragDropNode == null ||
                targetNode == null)
            {
                return false;
            }

            return validDragDropNode.Parent != targetNode &&
                   !isChildOrSame(validDragDropNode, targetNode);
        }

        /// <summary>
        /// Only a TreeNode from this same tree is accepted; any other data gets no drop effect.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs args)
        {
            var sourceNode = args.Data.GetData(typeof(TreeNode)) as TreeNode;
            if (sourceNode != null && sourceNode.TreeView == this)
            {
                args.Effect = args.AllowedEffect;
                validDragDropNode = sourceNode;
            }
            else
            {
                args.Effect = DragDropEffects.None;
                validDragDropNode = null;
            }

            base.OnDragEnter(args);
        }

        /// <summary>
        /// Climbs from child through its parents; true when it reaches parent, including when both
        /// are the same node.
        /// </summary>
        private bool isChildOrSame(TreeNode parent, TreeNode child)
        {
            while(child != null && child != parent)
            {
                child = child.Parent;
            }

            return child == parent;
        }

        /// <summary>
        /// The hovered node is selected as visual feedback, while OnAfterSelect holds back the
        /// selection events.
        /// </summary>
        protected override void OnDragOver(DragEventArgs args)
        {
            if (validDragDropNode != null)
            {
                var pt = this.PointToClient(new Point(args.X, args.Y));
                var targetNode = SelectedNode = GetNodeAt(pt);

                args.Effect = isValidTarget(targetNode) ? args.AllowedEffect : DragDropEffects.None;
            }
            base.OnDragOver(args);
        }

        /// <summary>
        /// Dropping on the root gives the null id, so the task moves to top level. The drag node is
        /// cleared before selecting the dragged node again so that this selection reaches
        /// base.OnAfterSelect; the tree itself is not changed here, only Reparent is requested.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs args)
        {
            if (validDragDropNode != null)
            {
                DbIntWn taskIdToMove = ((IDtoProject)validDragDropNode.Tag).Id;

                var targetTaskId = DbIntWn.Null;
                var fNewParentValid = false;

                var point = PointToClient(new Point(args.X, args.Y));
                var targetNode = GetNodeAt(point);

                if (isValidTarget(targetNode))
                {
                    fNewParentValid = true;
                    targetTaskId =  targetNode.Tag != null ? ((IDtoProject)targetNode.Tag).Id : DbIntWn.Null;
                }

                var movedTreeNode = validDragDropNode;
                validDragDropNode = null;

                SelectedNode = movedTreeNode;

                if (fNewParentValid)
                {
                    StandardOperations.Project.Reparent(taskIdToMove, targetTaskId);
                }
            }

            base.OnDragDrop(args);
        }

        /// <summary>
        /// Leaving the control clears the drag first and then selects the dragged node again,
        /// undoing the hover selection and letting that selection event through.
        /// </summary>
        protected override void OnDragLeave(EventArgs e)
        {
            var prevNode = validDragDropNode;
            validDragDropNode = null;

            SelectedNode = prevNode;

            base.OnDragLeave(e);
        }

        /// <summary>
        /// While a drag is in progress, selection changes caused by hovering are not passed to the
        /// base handler.
        /// </summary>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            if (validDragDropNode != null)
                return;
            base.OnAfterSelect(e);
        }
        #endregion Organisation

        #region Commands

        /// <summary>
        /// Copies the selected task's structure through VTasks and beeps; the root or no selection
        /// does nothing.
        /// </summary>
        public void CopyStructure()
        {
            if (TaskSelectionType == TaskSelectionType.RegularTask)
            {
                ClientCtx.VTasks.CopyToClipboard(SelectedTaskId);
                System.Media.SystemSounds.Beep.Play();
            }
        }

        #endregion Commands

        #region Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region private void InitializeComponent()

        /// <summary>
        /// Image insertion indices here must match the Ic constants, because the constructor copies
        /// these images in order into the list the tree uses.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskTreeView));
            this.taskImagesEx = new DevExpress.Utils.ImageCollection();
            this.taskImages = new System.Windows.Forms.ImageList();
            ((System.ComponentModel.ISupportInitialize)(this.taskImagesEx)).BeginInit();
            this.SuspendLayout();
            // 
            // taskImagesEx
            // 
            this.taskImagesEx.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("taskImagesEx.ImageStream")));
            this.taskImagesEx.InsertImage(CyroRo.Apps.Properties.Resources.ts_00_folder_closed, "ts_00_folder_closed", typeof(CyroRo.Apps.Properties.Resources), 0);
            this.taskImagesEx.Images.SetKeyName(0, "ts_00_folder_closed");
            this.taskImagesEx.InsertImage(CyroRo.Apps.Properties.Resources.ts_01_folder_closed_hidden, "ts_01_folder_closed_hidden", typeof(CyroRo.Apps.Properties.Resources), 1);
            this.taskImagesEx.Images.SetKeyName(1, "ts_01_folder_closed_hidden");
            this.taskImagesEx.InsertImage(CyroRo.Apps.Properties.Resources.ts_02_folder_open, "ts_02_folder_open", typeof(CyroRo.Apps.Properties.Resources), 2);
            this.taskImagesEx.Images.SetKeyName(2, "ts_02_folder_open");
            this.taskImagesEx.InsertImage(CyroRo.Apps.Properties.Resources.ts_03_folder_open_hidden, "ts_03_folder_open_hidden", typeof(CyroRo.Apps.Properties.Resources), 3);
            this.taskImagesEx.Images.SetKeyName(3, "ts_03_folder_open_hidden");
            this.taskImagesEx.InsertImage(CyroRo.Apps.Properties.Resources.ts_04_task_hidden, "ts_04_task_hidden", typeof(CyroRo.Apps.Properties.Resources), 4);
            this.taskImagesEx.Images.SetKeyName(4, "ts_04_task_hidden");
            this.taskImagesEx.InsertImage(CyroRo.Apps.Properties.Resources.ts_05_task_hidden_pinned, "ts_05_task_hidden_pinned", typeof(CyroRo.Apps.Properties.Resources), 5);
            this.taskImagesEx.Images.SetKeyName(5, "ts_05_task_hidden_pinned");
            this.taskImagesEx.InsertImage(CyroRo.Apps.Properties.Resources.ts_06_task_hidden_run, "ts_06_task_hidden_run", typeof(CyroRo.Apps.Properties.Resources), 6);
            this.taskImagesEx.Images.SetKeyName(6, "ts_06_task_hidden_run");
            this.taskImagesEx.InsertImage(CyroRo.Apps.Properties.Resources.ts_07_task_hidden_run_pinned, "ts_07_task_hidden_run_pinned", typeof(CyroRo.Apps.Properties.Resources), 7);
            this.taskImagesEx.Images.SetKeyName(7, "ts_07_task_hidden_run_pinned");
            this.taskImagesEx.InsertImage(CyroRo.Apps.Properties.Resources.ts_08_task_reg, "ts_08_task_reg", typeof(CyroRo.Apps.Properties.Resources), 8);
            this.taskImagesEx.Images.SetKeyName(8, "ts_08_task_reg");
            this.taskImagesEx.InsertImage(CyroRo.Apps.Properties.Resources.ts_09_task_reg_pinned, "ts_09_task_reg_pinned", typeof(CyroRo.Apps.Properties.Resources), 9);
            this.taskImagesEx.Images.SetKeyName(9, "ts_09_task_reg_pinned");
            this.taskImagesEx.InsertImage(CyroRo.Apps.Properties.Resources.ts_10_task_reg_run, "ts_10_task_reg_run", typeof(CyroRo.Apps.Properties.Resources), IcTskRegularRun);
            this.taskImagesEx.Images.SetKeyName(IcTskRegularRun, "ts_10_task_reg_run");
            this.taskImagesEx.InsertImage(CyroRo.Apps.Properties.Resources.ts_11_task_reg_run_pinned, "ts_11_task_reg_run_pinned", typeof(CyroRo.Apps.Properties.Resources), IcTskRegularRunPinned);
            this.taskImagesEx.Images.SetKeyName(IcTskRegularRunPinned, "ts_11_task_reg_run_pinned");
            this.taskImagesEx.InsertImage(CyroRo.Apps.Properties.Resources.ts_12_folder_root, "ts_12_folder_root", typeof(CyroRo.Apps.Properties.Resources), IcFldRoot);
            this.taskImagesEx.Images.SetKeyName(IcFldRoot, "ts_12_folder_root");
            this.taskImagesEx.InsertImage(CyroRo.Apps.Properties.Resources.ts_13_task_reg_fav, "ts_13_task_reg_fav", typeof(CyroRo.Apps.Properties.Resources), IcTskFavourite);
            this.taskImagesEx.Images.SetKeyName(IcTskFavourite, "ts_13_task_reg_fav");
            this.taskImagesEx.InsertImage(CyroRo.Apps.Properties.Resources.ts_14_task_reg_run_fav, "ts_14_task_reg_run_fav", typeof(CyroRo.Apps.Properties.Resources), IcTskRunFavourite);
            this.taskImagesEx.Images.SetKeyName(IcTskRunFavourite, "ts_14_task_reg_run_fav");
            this.taskImagesEx.InsertImage(CyroRo.Apps.Properties.Resources.ts_15_task_hidden_fav, "ts_15_task_hidden_fav", typeof(CyroRo.Apps.Properties.Resources), IcTskHiddenFavourite);
            this.taskImagesEx.Images.SetKeyName(IcTskHiddenFavourite, "ts_15_task_hidden_fav");
            this.taskImagesEx.InsertImage(CyroRo.Apps.Properties.Resources.ts_16_task_hidden_run_fav, "ts_16_task_hidden_run_fav", typeof(CyroRo.Apps.Properties.Resources), IcTskHiddenRunFavourite);
            this.taskImagesEx.Images.SetKeyName(IcTskHiddenRunFavourite, "ts_16_task_hidden_run_fav");
            // 
            // taskImages
            // 
            this.taskImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.taskImages, "taskImages");
            this.taskImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // TaskTreeView
            // 
            this.LineColor = System.Drawing.Color.Black;
            ((System.ComponentModel.ISupportInitialize)(this.taskImagesEx)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion InitializeComponent() private void

        #endregion Designer generated code

        private System.ComponentModel.IContainer components;
        private DevExpress.Utils.ImageCollection taskImagesEx;
        private ImageList taskImages;


    }
}
