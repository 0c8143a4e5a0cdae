/*
 * A client-side cache of the task tree made of two maps that share the same task objects: one
 * keyed by id, the other holding each parent's children sorted by Order and then by Id.
 * AutoInitialize fills both maps from the logic layer. The OpeTask notification handlers then
 * change the maps in place and raise the matching event after each change. Public queries call
 * EnsureLinked before reading, and unknown or null ids make GetTaskInt throw. Before a hidden-flag
 * change or a move, the visibility statuses of the affected subtree are saved in visStatusPre. The
 * structure clipboard only remembers one task id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyroRo.Apps.Extensions;
using CyroRo.Server;
using CyroRo.Server.Notifications;
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Apps.Views
{
    /// <summary>
    /// The client-side copy of the task tree. It is read from the logic layer on first use after the
    /// link opens, kept current by the server notifications, and hands out one object per task, so
    /// the nodes of a tree that hold these objects always show the cached state.
    /// </summary>
    public sealed class ViewTaskHierarchy : ViewBase
    {
        /// <summary>
        /// Flags that can be combined. None gives only the descendants, with children before their
        /// parents.
        /// </summary>
        [Flags]
        public enum GetTaskFamilyTips
        {
            None = 0,
            IncludeRoot = 1 << 0,
            TopDownOrder = 1 << 1,
        }

        /// <summary>
        /// Every cached task by id. The same object also sits in its parent's list in children, so
        /// an in-place change shows up through both maps.
        /// </summary>
        private readonly Dictionary<DbIntWn, IDtoProject> tasks = new Dictionary<DbIntWn, IDtoProject>();

        // Children of each task in their order; the top level is kept under DbIntWn.Null.
        private readonly Dictionary<DbIntWn, List<IDtoProject>> children = new Dictionary<DbIntWn, List<IDtoProject>>();

        // Visibility of the tasks touched by the last hidden-flag change or move, as it was before.
        private readonly Dictionary<DbIntWn, TaskVisibilityStatus> visStatusPre = new Dictionary<DbIntWn, TaskVisibilityStatus>();

        /// <summary>
        /// Null while nothing is copied. It is cleared when that task is deleted or the data is
        /// destroyed.
        /// </summary>
        private DbIntWn clipboardTaskId;

        public event Action<IDtoProject> TaskAdded;
        public event Action<IDtoProject, bool> TaskChanged;
        public event Action<DbIntWn> TaskDeleted;
        public event Action<DbIntWn, bool> TaskSorted;
        public event Action<IDtoProject, bool> TaskReparent;
        public event Action<DbIntWn, IEnumerable<IDtoProject>> TaskStructurePaste;

        internal ViewTaskHierarchy()
            : base(true)
        {
        }

        protected override void AutoInitialize()
        {
            // AddToCache only appends and does not require the parent to be cached yet, so GetAll
            // may return tasks in any order.
            foreach (var task in ClientCtx.SLogic.Project.GetAll())
                AddToCache(task);

            // Sorting happens once, after every task is in place, rather than on each insert.
            foreach (var list in children.Values)
                list.Sort(CompareOrder);
        }

        protected override void DestroyData()
        {
            // Empties both maps, the snapshot and the clipboard, so nothing from the previous link
            // remains.
            tasks.Clear();
            children.Clear();
            visStatusPre.Clear();
            clipboardTaskId = DbIntWn.Null;
        }

        #region Single-task queries

        public IDtoProject GetTask(DbIntWn taskId)
        {
            EnsureLinked();
            return GetTaskInt(taskId);
        }

        public string GetTaskPath(DbIntWn taskId)
        {
            return GetTaskFullName(taskId).Path;
        }

        public TaskFullName GetTaskFullName(DbIntWn taskId)
        {
            var names = GetTaskNamesFromRoot(taskId);
            // The last name is the task's own name, and the rest are its ancestors joined by the
            // separator. For example, ["A","B","C"] gives "C" with "A", separator, "B"; a
            // top-level task joins zero names, giving an empty string.
            return new TaskFullName(names[names.Length - 1],
                string.Join(TaskFullName.TaskNameSeparatorWithSpaces, names, 0, names.Length - 1));
        }

        public string[] GetTaskNamesFromRoot(DbIntWn taskId)
        {
            EnsureLinked();
            var names = new List<string>();
            // Walks up through ParentId and inserts each name at the front, so the result runs
            // from the top-level task down to taskId.
            for (var task = GetTaskInt(taskId); task != null; task = task.ParentId.IsNull ? null : GetTaskInt(task.ParentId))
                names.Insert(0, task.Name.ValueNative);
            return names.ToArray();
        }

        public string GetTaskNickname(DbIntWn taskId)
        {
            return GetTask(taskId).Nickname.ValueNative;
        }

        public DbDecimalWn GetTaskRate(DbIntWn taskId)
        {
            return GetTask(taskId).Rate;
        }

        public DbBoolWn GetTaskInitInvoiced(DbIntWn taskId)
        {
            return GetTask(taskId).InitInvoiced;
        }

        public bool GetTaskHidden(DbIntWn taskId)
        {
            return GetTask(taskId).IsHidden.ValueNative;
        }

        public DbIntWn GetTaskParent(DbIntWn taskId)
        {
            return GetTask(taskId).ParentId;
        }

        /// <summary>
        /// A hidden task under a visible parent (or at the top level) is the first hidden one of
        /// its branch; below it every task is hidden through its parent.
        /// </summary>
        public TaskVisibilityStatus GetTaskVisibilityStatus(DbIntWn taskId)
        {
            EnsureLinked();
            return GetVisibilityStatusInt(GetTaskInt(taskId));
        }

        /// <summary>
        /// The status before the last hidden-flag change or move; a task that it did not touch
        /// answers its present status.
        /// </summary>
        public TaskVisibilityStatus GetTaskVisibilityStatusPre(DbIntWn taskId)
        {
            EnsureLinked();
            TaskVisibilityStatus status;
            // A task outside the last saved subtree falls back to its current status.
            return visStatusPre.TryGetValue(taskId, out status) ? status : GetVisibilityStatusInt(GetTaskInt(taskId));
        }

        #endregion

        #region Tree queries

        public IEnumerable<IDtoProject> EnumerateTaskChildren(DbIntWn parentId)
        {
            EnsureLinked();
            // The copy keeps callers from changing the cached list and lets them enumerate safely
            // while later notifications reorder it.
            return GetChildren(parentId).ToArray();
        }

        public IEnumerable<DbIntWn> GetTaskChildrenIds(DbIntWn parentId)
        {
            return GetTaskOrder(parentId);
        }

        public DbIntWn[] GetTaskOrder(DbIntWn parentId)
        {
            EnsureLinked();
            return GetChildren(parentId).Select(task => task.Id).ToArray();
        }

        public bool HasAnySubTasks(DbIntWn taskId)
        {
            EnsureLinked();
            // For a known leaf, GetChildren also stores a new empty list for it.
            return GetChildren(taskId).Count > 0;
        }

        /// <summary>
        /// True when taskId is ancestorId itself or lies below it; every task lies below the root
        /// (a null ancestorId).
        /// </summary>
        public bool IsTaskDescendantOf(DbIntWn taskId, DbIntWn ancestorId)
        {
            EnsureLinked();
            // Climbs from taskId to the top. A null taskId skips the loop and returns false unless
            // ancestorId is also null.
            for (var id = taskId; id.IsNotNull; id = GetTaskInt(id).ParentId)
            {
                if (id == ancestorId)
                    return true;
            }
            // The loop stops only at a null id, and it cannot match a null ancestorId, so the root
            // case is decided here.
            return ancestorId.IsNull;
        }

        /// <summary>
        /// The ids of the subtree under taskId (the whole tree for a null id), parents before their
        /// children with TopDownOrder and children first without it.
        /// </summary>
        public IEnumerable<DbIntWn> GetTaskFamily(DbIntWn taskId, GetTaskFamilyTips tips)
        {
            EnsureLinked();
            var family = new List<DbIntWn>();
            // IncludeRoot is ignored for the null root. When it is used, the root goes first, so
            // after the reverse it comes last.
            if (taskId.IsNotNull && (tips & GetTaskFamilyTips.IncludeRoot) != 0)
                family.Add(GetTaskInt(taskId).Id);
            // Depth-first pre-order. For A with children B (whose child is C) and D, TopDownOrder
            // gives A, B, C, D; without it the result is D, C, B, A.
            CollectDescendants(taskId, family);

            if ((tips & GetTaskFamilyTips.TopDownOrder) == 0)
                family.Reverse();
            return family;
        }

        public IEnumerable<DbIntWn> EnumerateTaskIds()
        {
            return GetTaskFamily(DbIntWn.Null, GetTaskFamilyTips.TopDownOrder);
        }

        public IEnumerable<DbIntWn> EnumeratePinnedTasks()
        {
            return EnumeratePinnedTasks(DbIntWn.Null);
        }

        /// <summary>
        /// Pinned and favourite tasks of the family of rootTaskId, the root included.
        /// </summary>
        public IEnumerable<DbIntWn> EnumeratePinnedTasks(DbIntWn rootTaskId)
        {
            return GetTaskFamily(rootTaskId, GetTaskFamilyTips.IncludeRoot | GetTaskFamilyTips.TopDownOrder)
                .Where(taskId => tasks[taskId].IsPinOrFav()).ToArray();
        }

        public IEnumerable<IDtoProject> EnumerateFavouriteTasks()
        {
            return EnumerateTaskIds().Select(taskId => tasks[taskId])
                .Where(task => task.Favourite == ProjectFavourite.Favourite).ToArray();
        }

        #endregion

        #region Structure clipboard

        public void CopyToClipboard(DbIntWn taskId)
        {
            // GetTask throws for a null or unknown id, so only a cached task can be stored.
            clipboardTaskId = GetTask(taskId).Id;
        }

        public bool IsClipboardActive
        {
            get { return clipboardTaskId.IsNotNull; }
        }

        internal DbIntWn ClipboardTaskId
        {
            get { return clipboardTaskId; }
        }

        #endregion

        #region Notifications

        protected override void OnOpeTaskAdded(OpeTaskAdded iOpeTaskAdded)
        {
            // The cache keeps the object returned by Clone, not the notification's own Task
            // instance.
            var task = iOpeTaskAdded.Task.Clone();
            if (tasks.ContainsKey(task.Id))
                throw ExceptionFactory.TaskCache_DuplicatedIdOnAdd(task.Id);
            // A top-level task (null ParentId) is allowed; any other parent must already be
            // cached.
            if (task.ParentId.IsNotNull && !tasks.ContainsKey(task.ParentId))
                throw ExceptionFactory.TaskCache_NoTaskParent(task.Id, task.ParentId);
            // InsertOrdered compares by Order, so a null order is rejected before anything is
            // stored.
            if (task.Order.IsNull)
                throw ExceptionFactory.TaskCache_AddNullTaskOrder(task.Id);

            tasks.Add(task.Id, task);
            InsertOrdered(task);

            TaskAdded?.Invoke(task);
        }

        /// <summary>
        /// The cached object takes the new field values in place. A new hidden flag is also given to
        /// every descendant, as the server did.
        /// </summary>
        protected override void OnOpeTaskChanged(OpeTaskChanged iOpeTaskChanged)
        {
            var changedFields = iOpeTaskChanged.ChangedFields;
            // Any bit outside the allowed mask is rejected. The exception receives only those
            // offending bits.
            if ((changedFields & ~TaskChangedFieldsInfo.AllowedTaskFieldChanges) != 0)
                throw ExceptionFactory.TaskCache_ProhibitedTaskFieldChange(changedFields & ~TaskChangedFieldsInfo.AllowedTaskFieldChanges);

            var source = iOpeTaskChanged.Task;
            var task = GetTaskInt(source.Id);
            var hiddenChanged = (changedFields & TaskChangedFields.IsHidden) != 0;

            // Taken before any field changes, so GetTaskVisibilityStatusPre reports the old
            // statuses of this task and its subtree.
            SaveVisibilityStatusPre(task.Id);

            // Every editable field is copied whatever ChangedFields says. ParentId and Order
            // change only through reparent and sort.
            task.Name = source.Name;
            task.Nickname = source.Nickname;
            task.Description = source.Description;
            task.IsContainer = source.IsContainer;
            task.Favourite = source.Favourite;
            task.IsHidden = source.IsHidden;
            task.Rate = source.Rate;
            task.InitInvoiced = source.InitInvoiced;

            // Every descendant gets the task's new flag, whether that flag is true or false.
            if (hiddenChanged)
                SetHiddenOfDescendants(task.Id, task.IsHidden);

            TaskChanged?.Invoke(task, hiddenChanged);
        }

        protected override void OnOpeTaskDeleted(OpeTaskDeleted iOpeTaskDeleted)
        {
            var task = GetTaskInt(iOpeTaskDeleted.TaskId);
            // Removing from the parent's list must happen while the task is still cached, because
            // GetChildren checks that the parent exists.
            GetChildren(task.ParentId).Remove(task);

            foreach (var taskId in iOpeTaskDeleted.TaskFamily)
            {
                // Removals already made stay in place if a later id in the family is unknown.
                if (!tasks.Remove(taskId))
                    throw ExceptionFactory.TaskCache_RemoveNonExistingFromDict(taskId);
                // Drops the deleted task's own child list, whether one was stored or not.
                children.Remove(taskId);
                visStatusPre.Remove(taskId);
                if (taskId == clipboardTaskId)
                    clipboardTaskId = DbIntWn.Null;
            }

            TaskDeleted?.Invoke(iOpeTaskDeleted.TaskId);
        }

        /// <summary>
        /// The server has stored the new order; it is read back for the sorted level (and the
        /// levels below it when the sort was recursive).
        /// </summary>
        protected override void OnOpeTaskSorted(OpeTaskSorted iOpeTaskSorted)
        {
            // Breadth-first over levels; with Recursive, every child id is queued after its level
            // has been updated.
            var levels = new Queue<DbIntWn>();
            levels.Enqueue(iOpeTaskSorted.SortRootId);
            while (levels.Count > 0)
            {
                var parentId = levels.Dequeue();
                var list = GetChildren(parentId);
                var listSrv = ClientCtx.SLogic.Project.GetByParent(parentId);
                // Only the Order values are taken from the server list, so both lists must cover
                // the same number of tasks.
                if (listSrv.Count != list.Count)
                    throw ExceptionFactory.TaskCache_OrderInvalidArrayLength(parentId, list.Count, listSrv.Count);

                foreach (var taskSrv in listSrv)
                {
                    if (taskSrv.Order.IsNull)
                        throw ExceptionFactory.TaskCache_UpdateNullTaskOrder(taskSrv.Id);
                    // GetTaskInt throws if the server names a task that the cache does not hold.
                    GetTaskInt(taskSrv.Id).Order = taskSrv.Order;
                }
                list.Sort(CompareOrder);

                if (iOpeTaskSorted.Recursive)
                {
                    // Leaves are queued too. GetChildren gives them empty lists, which match an
                    // empty server answer.
                    foreach (var task in list)
                        levels.Enqueue(task.Id);
                }
            }

            TaskSorted?.Invoke(iOpeTaskSorted.SortRootId, iOpeTaskSorted.Recursive);
        }

        /// <summary>
        /// A task moved under a hidden parent becomes hidden with its whole subtree.
        /// </summary>
        protected override void OnOpeTaskReparent(OpeTaskReparent opeTaskReparent)
        {
            var source = opeTaskReparent.TaskMoved;
            var task = GetTaskInt(source.Id);
            // The new parent must be cached; a null ParentId moves the task to the top level.
            if (source.ParentId.IsNotNull && !tasks.ContainsKey(source.ParentId))
                throw ExceptionFactory.TaskCache_NoTaskParent(task.Id, source.ParentId);

            SaveVisibilityStatusPre(task.Id);

            // Removal must precede the ParentId change, because GetChildren finds the old list by
            // the current ParentId.
            GetChildren(task.ParentId).Remove(task);
            task.ParentId = source.ParentId;
            task.Order = source.Order;
            task.IsHidden = source.IsHidden;
            // Placed after Order is updated, so the task lands at its new position among its new
            // siblings.
            InsertOrdered(task);

            if (opeTaskReparent.SetHidden)
                SetHiddenOfDescendants(task.Id, true);

            TaskReparent?.Invoke(task, opeTaskReparent.SetHidden);
        }

        /// <summary>
        /// The pasted tasks are the children of the target that the cache does not know yet; they
        /// are read with their subtrees.
        /// </summary>
        protected override void OnOpeTaskStructurePaste(OpeTaskStructurePaste opeTaskStructurePaste)
        {
            var targetId = opeTaskStructurePaste.TargetTaskId;
            var pasted = new List<IDtoProject>();
            // Tasks already cached existed before the paste and are skipped. Ordering by Order
            // keeps the pasted list in the server's sibling order.
            foreach (var task in ClientCtx.SLogic.Project.GetByParent(targetId).OrderBy(task => task.Order))
            {
                if (tasks.ContainsKey(task.Id))
                    continue;
                // Recursion reads and caches each subtree from the server, one level per
                // GetByParent call.
                LoadStructure(task);
                pasted.Add(task);
            }

            TaskStructurePaste?.Invoke(targetId, pasted);
        }

        #endregion

        #region Auxiliaries

        private IDtoProject GetTaskInt(DbIntWn taskId)
        {
            // A null id gets its own exception, separate from an id that is missing.
            if (taskId.IsNull)
                throw ExceptionFactory.TaskCache_NullTaskNotFound();

            IDtoProject task;
            if (!tasks.TryGetValue(taskId, out task))
                throw ExceptionFactory.TaskCache_TaskNotFound(taskId);
            return task;
        }

        private List<IDtoProject> GetChildren(DbIntWn parentId)
        {
            List<IDtoProject> list;
            // Lists are created on demand; a non-null parent must be cached first, otherwise
            // GetTaskInt throws.
            if (!children.TryGetValue(parentId, out list))
            {
                if (parentId.IsNotNull)
                    GetTaskInt(parentId);
                list = new List<IDtoProject>();
                children.Add(parentId, list);
            }
            return list;
        }

        private static int CompareOrder(IDtoProject task1, IDtoProject task2)
        {
            var result = task1.Order.CompareTo(task2.Order);
            // Equal orders are broken by Id, so the sequence is fixed. For example, two tasks with
            // Order 3 and ids 7 and 4 sort as 4, 7.
            return result != 0 ? result : task1.Id.CompareTo(task2.Id);
        }

        private void AddToCache(IDtoProject task)
        {
            // Unlike OnOpeTaskAdded, this neither requires a cached parent nor a non-null Order,
            // so structure loads can arrive in any order.
            if (tasks.ContainsKey(task.Id))
                throw ExceptionFactory.TaskCache_DuplicatedIdOnStructureAdd(task.Id);
            tasks.Add(task.Id, task);

            List<IDtoProject> list;
            if (!children.TryGetValue(task.ParentId, out list))
                children.Add(task.ParentId, list = new List<IDtoProject>());
            list.Add(task);
        }

        private void LoadStructure(IDtoProject task)
        {
            AddToCache(task);
            foreach (var child in ClientCtx.SLogic.Project.GetByParent(task.Id))
                LoadStructure(child);
            GetChildren(task.Id).Sort(CompareOrder);
        }

        private void InsertOrdered(IDtoProject task)
        {
            var list = GetChildren(task.ParentId);
            // Finds the first sibling that ranks after the task; -1 means append. With sibling
            // orders 1, 2, 4 and a new Order 3, the index is 2, so the task lands between 2 and 4.
            var index = list.FindIndex(sibling => CompareOrder(sibling, task) > 0);
            list.Insert(index < 0 ? list.Count : index, task);
        }

        private void CollectDescendants(DbIntWn taskId, List<DbIntWn> family)
        {
            foreach (var child in GetChildren(taskId))
            {
                family.Add(child.Id);
                CollectDescendants(child.Id, family);
            }
        }

        private TaskVisibilityStatus GetVisibilityStatusInt(IDtoProject task)
        {
            if (!task.IsHidden.ValueNative)
                return TaskVisibilityStatus.Visible;
            // Example: hidden A under visible B is FirstHidden; hidden C under hidden A is
            // DeepHidden; a hidden top-level task is FirstHidden.
            return task.ParentId.IsNull || !GetTaskInt(task.ParentId).IsHidden.ValueNative
                ? TaskVisibilityStatus.FirstHidden
                : TaskVisibilityStatus.DeepHidden;
        }

        private void SaveVisibilityStatusPre(DbIntWn taskId)
        {
            // Only the snapshot of the most recent change is kept.
            visStatusPre.Clear();
            // The family's order does not matter here because each id only fills a map entry.
            foreach (var id in GetTaskFamily(taskId, GetTaskFamilyTips.IncludeRoot))
                visStatusPre[id] = GetVisibilityStatusInt(tasks[id]);
        }

        private void SetHiddenOfDescendants(DbIntWn taskId, DbBool isHidden)
        {
            foreach (var child in GetChildren(taskId))
            {
                // The flag is set on each child and then recursively on that child's children,
                // down to the leaves.
                child.IsHidden = isHidden;
                SetHiddenOfDescendants(child.Id, isHidden);
            }
        }

        #endregion
    }
}
