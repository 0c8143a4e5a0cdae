/*
 * Computes time and money totals over an optional date range, either for one selected task and its
 * descendants or for all work, and hands them to listeners. QueryNew stores the task and dates and
 * triggers a recompute. PrepareStatistics then builds a fresh DvStatistics by enumerating work
 * items and passing each to QueryStatisticsWi, which files it into one of six buckets keyed by the
 * task's hidden flag and the item's invoiced state. Server notifications and a settings event call
 * InvokeReQuery, which does nothing until the first QueryNew has marked the view initialized.
 * Consumers read the totals through GetAggregate with hidden and invoiced filters.
 */
using Belsavo.Apps.Defs;
using Belsavo.Apps.Defs.UI;
using CyroRo.Apps.Extensions;
using CyroRo.Server;
using CyroRo.Server.Notifications;
using Soldetix.Auriga.Db.Types;
using System;
using System.Linq.Expressions;

namespace CyroRo.Apps.Views
{
    internal sealed class ViewStatistics : ViewBase
    {
        #region ---------- data records
        /// <summary>
        /// Running sums for one bucket: a session count, exact and quantized durations, and exact
        /// and quantized values. Values start at DbDecimalWn.Null and are combined with
        /// DbDecimalWn.AddEx.
        /// </summary>
        internal sealed class DvStatisticsTotals
        {
            internal System.TimeSpan DurationExact = TimeSpan.Zero;
            internal System.TimeSpan DurationQnt = TimeSpan.Zero;
            internal DbDecimalWn ValueExact = DbDecimalWn.Null;
            internal DbDecimalWn ValueQnt = DbDecimalWn.Null;
            internal int Sessions = 0;

            internal void Register(System.TimeSpan durationExact, System.TimeSpan durationQnt, DbDecimalWn valueExact, DbDecimalWn valueQnt)
            {
                ++Sessions;
                DurationExact += durationExact;
                DurationQnt += durationQnt;
                ValueExact = DbDecimalWn.AddEx(ValueExact, valueExact);
                ValueQnt = DbDecimalWn.AddEx(ValueQnt, valueQnt);
            }
            /// <summary>
            /// Counts a session and adds its durations but leaves both value totals untouched.
            /// </summary>
            internal void Register(System.TimeSpan durationExact, System.TimeSpan durationQnt)
            {
                ++Sessions;
                DurationExact += durationExact;
                DurationQnt += durationQnt;
            }
            /// <summary>
            /// Merges another accumulator into this one field by field; op is only read.
            /// </summary>
            internal void Sum(DvStatisticsTotals op)
            {
                Sessions += op.Sessions;
                DurationExact += op.DurationExact;
                DurationQnt += op.DurationQnt;
                ValueExact = DbDecimalWn.AddEx(ValueExact, op.ValueExact);
                ValueQnt = DbDecimalWn.AddEx(ValueQnt, op.ValueQnt);
            }
        }

        /// <summary>
        /// Holds two accumulators: taskAndSubTasks receives every registration, while task receives
        /// only those flagged as belonging to the selected task itself.
        /// </summary>
        internal sealed class DvStatisticsTaskTotals
        {
            internal DvStatisticsTotals task = new DvStatisticsTotals();
            internal DvStatisticsTotals taskAndSubTasks = new DvStatisticsTotals();

            internal void Register(bool rootTask, System.TimeSpan durationExact, System.TimeSpan durationQnt, DbDecimalWn valueExact, DbDecimalWn valueQnt)
            {
                taskAndSubTasks.Register(durationExact, durationQnt, valueExact, valueQnt);
                if (rootTask)
                    task.Register(durationExact, durationQnt, valueExact, valueQnt);
            }
            internal void Register(bool rootTask, System.TimeSpan durationExact, System.TimeSpan durationQnt)
            {
                taskAndSubTasks.Register(durationExact, durationQnt);
                if (rootTask)
                    task.Register(durationExact, durationQnt);
            }
            internal void Sum(DvStatisticsTaskTotals op)
            {
                task.Sum(op.task);
                taskAndSubTasks.Sum(op.taskAndSubTasks);
            }
        }

        /// <summary>
        /// Six buckets, one for each combination of the task's hidden flag and the item's invoiced
        /// state (invoiced, not invoiced, or null).
        /// </summary>
        internal sealed class DvStatistics
        {
            private readonly DvStatisticsTaskTotals hidden_inv = new DvStatisticsTaskTotals();
            private readonly DvStatisticsTaskTotals hidden_ninv = new DvStatisticsTaskTotals();
            private readonly DvStatisticsTaskTotals hidden_nnn = new DvStatisticsTaskTotals();
            private readonly DvStatisticsTaskTotals nhidden_inv = new DvStatisticsTaskTotals();
            private readonly DvStatisticsTaskTotals nhidden_ninv = new DvStatisticsTaskTotals();
            private readonly DvStatisticsTaskTotals nhidden_nnn = new DvStatisticsTaskTotals();

            /// <summary>
            /// Picks the bucket for a work item. A null invoiced goes to the nnn pair, true to inv
            /// and false to ninv, and hidden.ValueNative chooses between the hidden_ and nhidden_
            /// prefixes. For example, hidden false with invoiced false returns nhidden_ninv.
            /// </summary>
            internal DvStatisticsTaskTotals this[DbBool hidden, DbBoolWn invoiced]
            {
                get
                {
                    if (invoiced.IsNull)
                    {
                        if (!hidden.ValueNative) return nhidden_nnn; else return hidden_nnn;
                    }
                    if (invoiced.ValueNative)
                    {
                        if (!hidden.ValueNative) return nhidden_inv; else return hidden_inv;
                    }
                    if (!hidden.ValueNative) return nhidden_ninv; else return hidden_ninv;
                }
            }

            /// <summary>
            /// Builds a new totals object by summing selected buckets, without changing them.
            /// Hidden buckets are skipped only for Visible, and non-hidden ones only for Hidden.
            /// NonInvoicable takes the nnn buckets, Invoiced takes inv, NotInvoiced takes ninv,
            /// Invoiceable takes both inv and ninv, and NoFiltering takes all three. For instance,
            /// Visible with Invoiceable sums nhidden_inv and nhidden_ninv.
            /// </summary>
            internal DvStatisticsTaskTotals GetAggregate(FilterByHidden filterByHidden, FilterByInvoiced filterByInvoiced)
            {
                var result = new DvStatisticsTaskTotals();
                if (filterByHidden != FilterByHidden.Visible)
                {
                    if (filterByInvoiced == FilterByInvoiced.NonInvoicable || filterByInvoiced == FilterByInvoiced.NoFiltering) result.Sum(hidden_nnn);
                }
                if (filterByHidden != FilterByHidden.Visible)
                {
                    if (filterByInvoiced == FilterByInvoiced.NoFiltering || filterByInvoiced == FilterByInvoiced.Invoiced || filterByInvoiced == FilterByInvoiced.Invoiceable) result.Sum(hidden_inv);
                }
                if (filterByHidden != FilterByHidden.Visible)
                {
                    if (filterByInvoiced == FilterByInvoiced.NoFiltering || filterByInvoiced == FilterByInvoiced.NotInvoiced || filterByInvoiced == FilterByInvoiced.Invoiceable) result.Sum(hidden_ninv);
                }
                if (filterByHidden != FilterByHidden.Hidden)
                {
                    if (filterByInvoiced == FilterByInvoiced.NonInvoicable || filterByInvoiced == FilterByInvoiced.NoFiltering) result.Sum(nhidden_nnn);
                }
                if (filterByHidden != FilterByHidden.Hidden)
                {
                    if (filterByInvoiced == FilterByInvoiced.NoFiltering || filterByInvoiced == FilterByInvoiced.Invoiced || filterByInvoiced == FilterByInvoiced.Invoiceable) result.Sum(nhidden_inv);
                }
                if (filterByHidden != FilterByHidden.Hidden)
                {
                    if (filterByInvoiced == FilterByInvoiced.NoFiltering || filterByInvoiced == FilterByInvoiced.NotInvoiced || filterByInvoiced == FilterByInvoiced.Invoiceable) result.Sum(nhidden_ninv);
                }
                return result;
            }
        }
        #endregion

        /// <summary>
        /// The range as requested by the caller; either end may be null, which leaves that side
        /// open.
        /// </summary>
        private DbDateWn dateFrom;
        private DbDateWn dateTo;
        private DbIntWn taskId;
        /// <summary>
        /// The effective range used to measure durations and to match notifications, set in
        /// PrepareStatistics; its end is exclusive.
        /// </summary>
        private DbDateWn dateFromEff;
        private DbDateWn dateToEff;
        /// <summary>
        /// Replaced on every recompute, so a listener keeps whatever instance it was handed.
        /// </summary>
        private DvStatistics statistics;

        /// <summary>
        /// Subscribes to the settings event here, paired with the unsubscribe in DisposeManaged.
        /// </summary>
        internal ViewStatistics() : base(false)
        {
            statistics = new DvStatistics();
            AttachSettingsEvents();
        }

        protected override void DisposeManaged()
        {
            DetachSettingsEvents();
            base.DisposeManaged();
        }

        protected override void DestroyData()
        {
            // Drops every StatisticsUpdated and PathUpdated subscriber, not only known handlers.
            DetachEvents();
        }

        #region ---------- interest in events
        private void AttachSettingsEvents()
        {
            CoreEvents.Settings.TimeQuantumDefinition += Settings_TimeQuantumDefinition;
        }
        private void DetachSettingsEvents()
        {
            CoreEvents.Settings.TimeQuantumDefinition -= Settings_TimeQuantumDefinition;
        }
        /// <summary>
        /// A change to the time quantum definition recomputes all totals, so the DurationQuant
        /// figures are rebuilt.
        /// </summary>
        private void Settings_TimeQuantumDefinition()
        {
            InvokeReQuery();
        }
        #endregion
        #region ---------- ViewChanged events
        internal event Action<DvStatistics> StatisticsUpdated;
        internal event Action PathUpdated;
        #endregion
        #region ---------- cleanup
        private void DetachEvents()
        {
            StatisticsUpdated = null;
            PathUpdated = null;
        }
        #endregion
        #region ---------- trigger events

        private void OnStatisticsUpdated()
        {
            if (StatisticsUpdated != null) StatisticsUpdated(statistics);
        }
        private void OnPathUpdated()
        {
            if (PathUpdated != null) PathUpdated();
        }

        #endregion       
        #region ---------- subscriptions to viewmodel
        /// <summary>
        /// A work-item change triggers a recompute only when the item's time span overlaps the
        /// effective range. MatchesPeriod does not check the selected task.
        /// </summary>
        protected override void OnOpeWorkItemAdded(OpeWorkItemAdded iOpeWorkItemAdded)
        {
            if (MatchesPeriod(iOpeWorkItemAdded.Task)) InvokeReQuery();
        }
        protected override void OnOpeWorkItemDeleted(OpeWorkItemDeleted iOpeWorkItemDeleted)
        {
            if (MatchesPeriod(iOpeWorkItemDeleted.Task)) InvokeReQuery();
        }
        protected override void OnOpeWorkItemUpdated(OpeWorkItemUpdated iOpeWorkItemUpdated)
        {
            // An update counts if either the old or the new state overlaps, so moving an item out
            // of the range still recomputes.
            if (MatchesPeriod(iOpeWorkItemUpdated.TaskOld) || MatchesPeriod(iOpeWorkItemUpdated.TaskNew)) InvokeReQuery();
        }
        /// <summary>
        /// Bulk and structural operations recompute unconditionally, since they carry no single
        /// item to test.
        /// </summary>
        protected override void OnOpeTaskDeleted(OpeTaskDeleted iOpeTaskDeleted)
        {
            InvokeReQuery();
        }
        protected override void OnOpeWorkItemsDeleted(OpeWorkItemsDeleted iOpeWorkItemsDeleted)
        {
            InvokeReQuery();
        }
        protected override void OnOpeWorkItemUpdateMany(OpeWorkItemUpdateMany opeWorkItemUpdateMany)
        {
            InvokeReQuery();
        }
        protected override void OnOpeTaskReparent(OpeTaskReparent opeTaskReparent)
        {
            InvokeReQuery();
        }
        /// <summary>
        /// Rate changes, and task changes below, recompute only for tasks that ClientCtx.VTasks
        /// reports as descendants of the selected task.
        /// </summary>
        protected override void OnOpeWorkItemsRate(OpeWorkItemsRate iOpeWorkItemsRate)
        {
            if (ClientCtx.VTasks.IsTaskDescendantOf(iOpeWorkItemsRate.TaskId, taskId)) InvokeReQuery();
        }
        /// <summary>
        /// A path change only notifies PathUpdated; the totals are not recomputed.
        /// </summary>
        protected override void OnOpeTasksPathsChanged(OpeTasksPathsChanged iOpeTasksPathsChanged)
        {
            OnPathUpdated();
        }
        protected override void OnOpeTaskChanged(OpeTaskChanged iOpeTaskChanged)
        {
            if (ClientCtx.VTasks.IsTaskDescendantOf(iOpeTaskChanged.Task.Id, taskId)) InvokeReQuery();
        }
        #endregion
        #region ---------- load data
        internal ViewStatistics.DvStatistics GetStats()
        {
            // Falls back to an empty instance if statistics is null.
            return statistics ?? new ViewStatistics.DvStatistics();
        }

        /// <summary>
        /// Stores the selected task and dates, and recomputes when any of them differs from the
        /// stored value or on the first call. Returns whether a recompute ran. A null task selects
        /// all work items.
        /// </summary>
        internal bool QueryNew(IDtoProject selectedTask, DbDateWn dateFrom, DbDateWn dateTo)
        {
            var invokeReQuery = false;
            var newTaskId = selectedTask == null ? DbIntWn.Null : selectedTask.Id;
            if (newTaskId != taskId)
            {
                taskId = newTaskId;
                invokeReQuery = true;
            }
            if (this.dateFrom != dateFrom)
            {
                this.dateFrom = dateFrom;
                invokeReQuery = true;
            }
            if (this.dateTo != dateTo)
            {
                this.dateTo = dateTo;
                invokeReQuery = true;
            }
            if (!IsInitialized)
            {
                invokeReQuery = true;
                // Must come before InvokeReQuery, which does nothing while the view is not
                // initialized.
                MarkInitialized();
            }
            if (invokeReQuery)
            {
                InvokeReQuery();
                return true;
            }
            else
            {
                return false;
            }
        }

        private void PrepareStatistics()
        {
            statistics = new DvStatistics();

            dateFromEff = dateFrom;
            // One day is added so the exclusive end covers the whole dateTo day. For example,
            // dateTo on the 10th gives an end of the 11th, so an item starting late on the 10th
            // still counts.
            dateToEff = dateTo.IsNotNull ? dateTo.ValueNative.AddDays(1.0) : DbDateWn.Null;

            if (taskId.IsNull)
            {
                // With no task selected, every work item in the range is enumerated with no hidden
                // or invoiced filtering; GetAggregate applies those filters afterwards.
                ClientCtx.QueryHelpers.EnumerateAllWiCls(dateFrom, dateTo, FilterByHidden.NoFiltering, FilterByInvoiced.NoFiltering, QueryStatisticsWi);
            }
            else
            {
                // The selected task plus its descendants, root included, are enumerated top-down,
                // and each task's work items are fed to QueryStatisticsWi.
                var getTaskFamilytips = ViewTaskHierarchy.GetTaskFamilyTips.IncludeRoot | ViewTaskHierarchy.GetTaskFamilyTips.TopDownOrder;
                var taskFamily = ClientCtx.VTasks.GetTaskFamily(taskId, getTaskFamilytips);
                foreach (var iTask in taskFamily)
                {
                    ClientCtx.SLogic.WorkItem.EnumerateAll(iTask, dateFrom, dateTo, FilterByInvoiced.NoFiltering, QueryStatisticsWi);
                }
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the totals, then raises StatisticsUpdated with the new instance. Ignored before
        /// the first QueryNew.
        /// </summary>
        internal void InvokeReQuery()
        {
            if (IsInitialized)
            {
                PrepareStatistics();
                OnStatisticsUpdated();
            }
        }

        #region ---------- Auxiliaries
        /// <summary>
        /// True when the item overlaps the effective range: it must finish after dateFromEff and
        /// start before dateToEff, and each test is skipped when that end is null. An item
        /// finishing exactly at dateFromEff is rejected.
        /// </summary>
        private bool MatchesPeriod(IDtoTask iDtoTask)
        {
            if (dateFromEff.IsNotNull)
            {
                if (iDtoTask.Finished.ValueNative <= dateFromEff.ValueNative) return false;
            }
            if (dateToEff.IsNotNull)
            {
                if (iDtoTask.Started.ValueNative >= dateToEff.ValueNative) return false;
            }
            return true;
        }

        /// <summary>
        /// Callback for each enumerated work item. Exact and quantized durations are measured
        /// against the effective range and priced with the item's rate. The bucket follows the
        /// hidden flag of the item's task and the item's invoiced state. rootTask is set when the
        /// item belongs directly to the selected task, so the task accumulator leaves out
        /// descendants.
        /// </summary>
        private void QueryStatisticsWi(IDtoTask task)
        {
            var durationExct = task.Duration(dateFromEff, dateToEff);
            var durationQnt = task.DurationQuant(dateFromEff, dateToEff);
            var valueExct = DurationValue.CalculateValue(durationExct, task.Rate);
            var valueQnt = DurationValue.CalculateValue(durationQnt, task.Rate);
            var hidden = ClientCtx.VTasks.GetTaskHidden(task.ProjectId);
            var invoiced = task.Invoiced;
            statistics[hidden, invoiced].Register(
                rootTask: task.ProjectId == taskId,
                durationExact: durationExct,
                durationQnt: durationQnt,
                valueExact: valueExct,
                valueQnt: valueQnt
            );
        }
        #endregion
    }
}
