/*
 * Keeps a client-side list of work items that fall within a date range and hidden and invoiced
 * filters, each paired with its task's path and nickname. Initialize stores the filters and fills
 * the list through ClientCtx.QueryHelpers. The overridden OnOpe handlers then apply each operation
 * notification to the list, checking new or changed items against the same filters, and raise
 * matching events so subscribers can update item by item. Operations that may touch many items at
 * once rebuild the whole list and raise ItemsRefreshed instead. DestroyData drops the list, its
 * read-only wrapper and all event subscribers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Collections;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Tools.Collections;
using Soldetix.Auriga.Db.Types;
using CyroRo.Server;
using CyroRo.Server.Notifications;

namespace CyroRo.Apps.Views
{
    public sealed class ViewWorkItems : ViewBase
    {
        #region Auxiliary Classes & Types
        /// <summary>
        /// Pairs a work item DTO with the path and nickname of the task it belongs to, looked up by
        /// its ProjectId, so consumers need no further lookups; path and nickname are rewritten in
        /// place when tasks change.
        /// </summary>
        internal sealed class DvNamedWorkItem
        {
            internal IDtoTask Task { get; set; }
            internal string TaskNickname { get; set; }
            internal string TaskPath { get; set; }
            /// <summary>
            /// MakeNamedWorkItem does not set this, so new wrappers start at NotDetermined, the
            /// zero value.
            /// </summary>
            internal DvNamedWorkItemAdjacency Adjacency { get; set; }
        }

        internal enum DvNamedWorkItemAdjacency
        {
            NotDetermined = 0,
            Correct = 1,
            Overlapped = 2,
            Gap = 3,
        }
        #endregion

        #region Fields, Properties
        /// <summary>
        /// Backing list in which every add, remove and replace is done; it is null before
        /// Initialize and after DestroyData.
        /// </summary>
        private List<DvNamedWorkItem> workItems;
        /// <summary>
        /// Read-only view of workItems, created on first access and then cached; the cache is
        /// cleared wherever workItems is replaced by a new list or destroyed, so the next read
        /// wraps the current list.
        /// </summary>
        internal FrozenCollection<DvNamedWorkItem> WorkItems
        {
            get
            {
                if (workItemsRo == null)
                {
                    workItemsRo = FrozenCollection.MakeInstance(workItems);
                }
                return workItemsRo;
            }
        }
        private FrozenCollection<DvNamedWorkItem> workItemsRo;

        /// <summary>
        /// Filters from the last Initialize, compared on the next call to skip a rebuild and read
        /// by ReInitialize and MatchesFilter; a null bound leaves that side of the date range open.
        /// </summary>
        private DbDateWn filterFromEx;
        private DbDateWn filterToEx;
        private Belsavo.Apps.Defs.UI.FilterByHidden fltByHidden;
        private Belsavo.Apps.Defs.UI.FilterByInvoiced fltByInvoiced;
        #endregion

        #region Constructor(s), Destructor(s)
        /// <summary>
        /// The list stays null until Initialize runs, and the handlers that search or scan it rely
        /// on it being set.
        /// </summary>
        internal ViewWorkItems()
            : base(false)
        {
        }
        #endregion

        #region Data Dependant Components
        protected override void DestroyData()
        {
            workItems = null;
            workItemsRo = null;
            DetachEvents();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Builds a fresh wrapper, looking up path and nickname in ClientCtx.VTasks by the
        /// ProjectId of the task the work item belongs to.
        /// </summary>
        private DvNamedWorkItem MakeNamedWorkItem(IDtoTask wi)
        {
            return new DvNamedWorkItem
            {
                Task = wi,
                TaskPath = ClientCtx.VTasks.GetTaskPath(wi.ProjectId),
                TaskNickname = ClientCtx.VTasks.GetTaskNickname(wi.ProjectId)
            };
        }

        /// <summary>
        /// Linear search by work item Id; returns the index of the first match, or -1 when the item
        /// is not in the list.
        /// </summary>
        private int FindWorkItemIndex(DbIntWn workItemId)
        {
            return workItems.FindIndex(nwi => (nwi.Task.Id == workItemId));
        }

        /// <summary>
        /// Appends without filtering and without raising events; callers check the filter and raise
        /// ItemAdded themselves where needed.
        /// </summary>
        private DvNamedWorkItem AddWorkItem(IDtoTask wi)
        {
            DvNamedWorkItem namedWi = this.MakeNamedWorkItem(wi);
            workItems.Add(namedWi);
            return namedWi;
        }

        internal void Initialize(
            DbDateWn filterFrom, DbDateWn filterTo,
            Belsavo.Apps.Defs.UI.FilterByHidden pFltByHidden,
            Belsavo.Apps.Defs.UI.FilterByInvoiced pFltByInvoiced)
        {
            // A repeated call with the same filters on an initialized view returns without
            // querying, keeping the existing list.
            if ((IsInitialized == true) &&
                (filterFromEx == filterFrom) &&
                (filterToEx == filterTo) &&
                (fltByHidden == pFltByHidden) &&
                (fltByInvoiced == pFltByInvoiced))
            {
                return;
            }

            // The filters are stored before ReInitialize because it reads them from these fields.
            filterFromEx = filterFrom;
            filterToEx = filterTo;
            fltByHidden = pFltByHidden;
            fltByInvoiced = pFltByInvoiced;

            this.ReInitialize();

            MarkInitialized();
        }

        /// <summary>
        /// Replaces the list with a new one filled by the query, whose callback runs AddWorkItem
        /// per item; no events are raised here, so callers that run it after initialization raise
        /// ItemsRefreshed themselves. Clearing workItemsRo makes WorkItems wrap the new list.
        /// </summary>
        private void ReInitialize()
        {
            workItems = new List<DvNamedWorkItem>();
            workItemsRo = null;

            ClientCtx.QueryHelpers.EnumerateAllWiCls(filterFromEx, filterToEx,
                fltByHidden, fltByInvoiced, wic => this.AddWorkItem(wic));
        }
        #endregion

        #region Events - Exposed
        internal event Action<DvNamedWorkItem> ItemAdded;
        internal event Action<DbIntWn> ItemDeleted;
        internal event Action<IFrozenCollection<DbIntWn>> ItemsDeleted;
        internal event Action<DvNamedWorkItem> ItemUpdated;
        internal event Action ItemsRefreshed;

        internal event Action<IFrozenCollection<DbIntWn>> TaskFamilyDeleted;
        internal event Action<DbIntWn, string> TaskPathChanged;
        internal event Action<DbIntWn, string> TaskNicknameChanged;
        internal event Action TaskPathChangedEnd;

        /// <summary>
        /// Removes every subscriber of all nine events, so a destroyed view notifies nobody.
        /// </summary>
        private void DetachEvents()
        {
            ItemAdded = null;
            ItemDeleted = null;
            ItemsDeleted = null;
            ItemUpdated = null;
            ItemsRefreshed = null;
            TaskFamilyDeleted = null;
            TaskPathChanged = null;
            TaskPathChangedEnd = null;
            TaskNicknameChanged = null;
        }

        /// <summary>
        /// Each raiser below invokes its event only when it has subscribers, so raising with none
        /// attached does nothing.
        /// </summary>
        private void OnWorkItemAdded(DvNamedWorkItem namedWi)
        {
            if (ItemAdded != null)
            {
                ItemAdded(namedWi);
            }
        }

        private void OnWorkItemDeleted(DbIntWn workItemId)
        {
            if (ItemDeleted != null)
            {
                ItemDeleted(workItemId);
            }
        }

        private void OnWorkItemsDeleted(IFrozenCollection<DbIntWn> workItemIds)
        {
            if (ItemsDeleted != null)
            {
                ItemsDeleted(workItemIds);
            }
        }

        private void OnWorkItemUpdated(DvNamedWorkItem namedWi)
        {
            if (ItemUpdated != null)
            {
                ItemUpdated(namedWi);
            }
        }

        private void OnTaskFamilyDeleted(IFrozenCollection<DbIntWn> taskIdCollection)
        {
            if (TaskFamilyDeleted != null)
            {
                TaskFamilyDeleted(taskIdCollection);
            }
        }

        private void OnTaskPathChanged(DbIntWn taskId, string taskPath)
        {
            if (TaskPathChanged != null)
            {
                TaskPathChanged(taskId, taskPath);
            }
        }

        private void OnTaskNicknameChanged(DbIntWn taskId, string taskNickName)
        {
            if (TaskNicknameChanged != null)
            {
                TaskNicknameChanged(taskId, taskNickName);
            }
        }

        private void OnTaskPathChangedEnd()
        {
            if (TaskPathChangedEnd != null)
            {
                TaskPathChangedEnd();
            }
        }

        private void OnWorkItemsRefresh()
        {
            if (ItemsRefreshed != null)
            {
                ItemsRefreshed();
            }
        }
        #endregion

        #region Events - Auxiliary
        /// <summary>
        /// Applies the view's filters to a single item: its Started to Finished span must reach
        /// into the date range, then the hidden and invoiced checks must pass. Example with from =
        /// D1 and to = D5: an item started before D1 and finished on D2 passes the dates, while one
        /// finished before D1 fails because Finished &lt; from. A null bound skips its side.
        /// </summary>
        private bool MatchesFilter(IDtoTask iDtoTask)
        {
            // Started is converted to DbDateWn and compared against filterTo + 1 exclusively, so
            // an item starting on the filterTo date itself still passes.
            if (filterToEx.IsNull || (((DbDateWn)iDtoTask.Started.ValueNative) < (filterToEx + 1)))
            {
                if (filterFromEx.IsNull || (((DbDateWn)iDtoTask.Finished.ValueNative) >= filterFromEx))
                {
                    if (this.MatchesFilterHidden(iDtoTask))
                    {
                        return this.MatchesFilterInvoiced(iDtoTask);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// NoFiltering accepts every item regardless of visibility; otherwise the item's task
        /// hidden flag must equal whether Hidden is selected.
        /// </summary>
        private bool MatchesFilterHidden(IDtoTask iDtoTask)
        {
            return
                (fltByHidden == Belsavo.Apps.Defs.UI.FilterByHidden.NoFiltering) ||
                ((fltByHidden == Belsavo.Apps.Defs.UI.FilterByHidden.Hidden) ==
                    ClientCtx.VTasks.GetTaskHidden(iDtoTask.ProjectId));
        }

        /// <summary>
        /// Invoiceable accepts any non-null Invoiced value and NonInvoicable accepts
        /// null; Invoiced and NotInvoiced need the exact true or false value. Any other
        /// filter value rejects every item.
        /// </summary>
        private bool MatchesFilterInvoiced(IDtoTask iDtoTask)
        {
            if (fltByInvoiced == Belsavo.Apps.Defs.UI.FilterByInvoiced.NoFiltering)
            {
                return true;
            }
            if (fltByInvoiced == Belsavo.Apps.Defs.UI.FilterByInvoiced.Invoiceable)
            {
                if (iDtoTask.Invoiced.IsNotNull)
                {
                    return true;
                }
            }
            if (fltByInvoiced == Belsavo.Apps.Defs.UI.FilterByInvoiced.NonInvoicable)
            {
                if (iDtoTask.Invoiced.IsNull)
                {
                    return true;
                }
            }
            if (fltByInvoiced == Belsavo.Apps.Defs.UI.FilterByInvoiced.Invoiced)
            {
                if (iDtoTask.Invoiced == DbBoolWn.True)
                {
                    return true;
                }
            }
            if (fltByInvoiced == Belsavo.Apps.Defs.UI.FilterByInvoiced.NotInvoiced)
            {
                if (iDtoTask.Invoiced == DbBoolWn.False)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Operations
        /// <summary>
        /// A new item enters the list only if it passes the current filters; otherwise it is
        /// ignored and no event fires.
        /// </summary>
        protected override void OnOpeWorkItemAdded(OpeWorkItemAdded iOpeWorkItemAdded)
        {
            if (this.MatchesFilter(iOpeWorkItemAdded.Task))
            {
                DvNamedWorkItem namedWi = this.AddWorkItem(iOpeWorkItemAdded.Task);
                this.OnWorkItemAdded(namedWi);
            }
        }

        protected override void OnOpeWorkItemUpdated(OpeWorkItemUpdated iOpeWorkItemUpdated)
        {
            // The old Id locates the entry and the new DTO decides membership, giving four cases:
            // absent and now matching is added; present and no longer matching is removed; present
            // and still matching is replaced; absent and not matching is ignored.
            int currWorkItemIndex = this.FindWorkItemIndex(iOpeWorkItemUpdated.TaskOld.Id);
            bool mfNew = MatchesFilter(iOpeWorkItemUpdated.TaskNew);

            if ((currWorkItemIndex == -1) && mfNew)
            {
                var namedWi = AddWorkItem(iOpeWorkItemUpdated.TaskNew);
                this.OnWorkItemAdded(namedWi);
            }
            else if ((currWorkItemIndex >= 0) && (!mfNew))
            {
                this.workItems.RemoveAt(currWorkItemIndex);
                this.OnWorkItemDeleted(iOpeWorkItemUpdated.TaskOld.Id);
            }
            else if ((currWorkItemIndex >= 0) && mfNew)
            {
                // A new wrapper is built rather than patching the old one so path and nickname are
                // looked up again for the new DTO, whose ProjectId may differ from the old one.
                DvNamedWorkItem namedWi = this.MakeNamedWorkItem(iOpeWorkItemUpdated.TaskNew);
                this.workItems[currWorkItemIndex] = namedWi;
                this.OnWorkItemUpdated(namedWi);
            }
        }

        protected override void OnOpeWorkItemDeleted(OpeWorkItemDeleted iOpeWorkItemDeleted)
        {
            // Deleting an item that is not in the list, for example one the filters left out,
            // raises no event.
            var workItemId = iOpeWorkItemDeleted.Task.Id;
            int currWorkItemIndex = this.FindWorkItemIndex(workItemId);
            if (currWorkItemIndex >= 0)
            {
                this.workItems.RemoveAt(currWorkItemIndex);
                this.OnWorkItemDeleted(workItemId);
            }
        }

        protected override void OnOpeWorkItemsDeleted(OpeWorkItemsDeleted iOpeWorkItemsDeleted)
        {
            // Collects only the ids actually removed, so subscribers get one ItemsDeleted listing
            // just the items they hold; nothing is raised when none of the ids were present.
            List<DbIntWn> actual = new List<DbIntWn>();
            foreach (var workItemId in iOpeWorkItemsDeleted.WorkItemIds)
            {
                int currWorkItemIndex = this.FindWorkItemIndex(workItemId);
                if (currWorkItemIndex >= 0)
                {
                    this.workItems.RemoveAt(currWorkItemIndex);
                    actual.Add(workItemId);
                }
            }
            if (actual.Count > 0)
            {
                this.OnWorkItemsDeleted(FrozenCollection.MakeInstance(actual));
            }
        }

        protected override void OnOpeTaskDeleted(OpeTaskDeleted iOpeTaskDeleted)
        {
            // Keeps every item whose task is outside the deleted family by building a new list;
            // workItemsRo is cleared because the list object changes.
            List<DvNamedWorkItem> wisNew = new List<DvNamedWorkItem>();
            foreach (DvNamedWorkItem nwi in workItems)
            {
                if (!iOpeTaskDeleted.TaskFamily.Contains(nwi.Task.ProjectId))
                {
                    wisNew.Add(nwi);
                }
            }
            this.workItems = wisNew;
            workItemsRo = null;

            // Raised even when no item was removed.
            this.OnTaskFamilyDeleted(iOpeTaskDeleted.TaskFamily);
        }

        protected override void OnOpeTasksPathsChanged(OpeTasksPathsChanged iOpeTasksPathsChanged)
        {
            // Walks the root task's family top-down, root included, giving each item of each
            // family task the freshly looked-up path.
            IEnumerable<DbIntWn> familyOrdered = ClientCtx.VTasks.GetTaskFamily(iOpeTasksPathsChanged.RootTaskId,
                ViewTaskHierarchy.GetTaskFamilyTips.IncludeRoot | ViewTaskHierarchy.GetTaskFamilyTips.TopDownOrder);
            foreach (DbIntWn famId in familyOrdered)
            {
                string path = ClientCtx.VTasks.GetTaskPath(famId);
                bool changed = false;
                foreach (DvNamedWorkItem nwi in workItems)
                {
                    if (nwi.Task.ProjectId == famId)
                    {
                        nwi.TaskPath = path;
                        changed = true;
                    }
                }
                // TaskPathChanged fires once per family task that has items here; tasks without
                // items are skipped.
                if (changed)
                {
                    this.OnTaskPathChanged(famId, path);
                }
            }
            // Fires after the loop whether or not any path changed, marking the end of the batch.
            this.OnTaskPathChangedEnd();
        }

        protected override void OnOpeTaskChanged(OpeTaskChanged iOpeTaskChanged)
        {
            // A hidden flag change can move the task's items in or out of the hidden filter, so
            // the list is rebuilt and ItemsRefreshed raised; returning here skips the nickname
            // step, since the rebuild already looked nicknames up again.
            if ((iOpeTaskChanged.ChangedFields & TaskChangedFields.IsHidden) != 0)
            {
                // Replacing with internal collection containing new DTOs
                ReInitialize();

                this.OnWorkItemsRefresh();
                return;
            }

            // A nickname change updates matching items in place and raises one TaskNicknameChanged
            // only if some item belongs to the task.
            if ((iOpeTaskChanged.ChangedFields & TaskChangedFields.Nickname) != 0)
            {
                bool changed = false;
                foreach (DvNamedWorkItem nwi in workItems)
                {
                    if (nwi.Task.ProjectId == iOpeTaskChanged.Task.Id)
                    {
                        nwi.TaskNickname = iOpeTaskChanged.Task.Nickname.ValueNative;
                        changed = true;
                    }
                }
                if (changed)
                {
                    this.OnTaskNicknameChanged(iOpeTaskChanged.Task.Id, iOpeTaskChanged.Task.Nickname.ValueNative);
                }
            }
        }

        /// <summary>
        /// Rate changes can touch many items at once, so the list is rebuilt from the query and one
        /// ItemsRefreshed is raised instead of per-item events.
        /// </summary>
        protected override void OnOpeWorkItemsRate(OpeWorkItemsRate opeWorkItemsRate)
        {
            // Replacing with internal collection containing new DTOs
            ReInitialize();

            this.OnWorkItemsRefresh();
        }

        /// <summary>
        /// Bulk updates are handled the same way as rate changes: a full rebuild followed by one
        /// ItemsRefreshed.
        /// </summary>
        protected override void OnOpeWorkItemUpdateMany(OpeWorkItemUpdateMany opeWorkItemUpdateMany)
        {
            // Replacing with internal collection containing new DTOs
            ReInitialize();

            this.OnWorkItemsRefresh();
        }

        /// <summary>
        /// Reparenting can change the paths of whole subtrees, so the list is rebuilt with fresh
        /// paths and nicknames and one ItemsRefreshed is raised.
        /// </summary>
        protected override void OnOpeTaskReparent(OpeTaskReparent opeTaskReparent)
        {
            // Replacing with internal collection containing new DTOs
            ReInitialize();

            this.OnWorkItemsRefresh();
        }
        #endregion
    }
}
