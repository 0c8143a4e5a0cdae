/*
 * Totals duration, value and session count over one task's work items within the export settings'
 * period, and can also collect the items themselves. SetupForTask picks the task and drops any
 * cached results. Each getter then calls PrepareFor, which runs a single server enumeration and
 * caches its outcome. It runs again only when the item list is asked for after a totals-only pass.
 */
using System;
using System.Collections.Generic;
using CyroRo.Apps.Config.Export;
using CyroRo.Apps.Extensions;
using CyroRo.Server;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Apps.OldAssembly.Export {
    internal sealed class WorkItemsProcessor {
        private CvExportCls exportSettingsCls;
        
        private DbIntWn queryTaskId;
        private TimeSpan totalDurationExact;
        private TimeSpan totalDurationQnt;
        private DbDecimalWn totalValueExact;
        private DbDecimalWn totalValueQnt;
        private int sessionCount;
        /// <summary>
        /// Null except during or after a details pass; the handler's null check uses this to decide
        /// whether to collect items.
        /// </summary>
        private List<IDtoTask> workItems;
        /// <summary>
        /// Null means not yet queried, false means totals are cached, true means totals and items
        /// are cached.
        /// </summary>
        private bool? queryForDetails;

        private DateTime dateEffFrom;
        private DateTime dateEffTo;
        
        internal WorkItemsProcessor(CvExportCls es) {
            exportSettingsCls = es;
            ClearVars(DbIntWn.Null);
            dateEffFrom = es.TimePeriodFromEx.ValueNative.Date;
            // The end bound is exclusive, one day past the period's last date: a period ending 3
            // March gives midnight of 4 March, so the whole last day counts.
            dateEffTo = es.TimePeriodToEx.ValueNative.Date.AddDays(1);
        }
        
        private void ClearVars(DbIntWn taskId) {
            queryTaskId = taskId;
            totalDurationExact = TimeSpan.Zero;
            totalDurationQnt = TimeSpan.Zero;
            // Value totals start as Null rather than zero and stay Null when no work item is
            // enumerated.
            totalValueExact = DbDecimalWn.Null;
            totalValueQnt = DbDecimalWn.Null;
            sessionCount = 0;
            workItems = null;
            queryForDetails = null;
        }

        /// <summary>
        /// Must be called before any getter, since the constructor leaves the task id Null and
        /// PrepareFor then throws.
        /// </summary>
        internal void SetupForTask(DbIntWn taskId) {
            ClearVars(taskId);
        }
        
        internal TimeSpan GetTotalDurationExact() {
            PrepareFor(false);
            return totalDurationExact;
        }

        internal TimeSpan GetTotalDurationQnt() {
            PrepareFor(false);
            return totalDurationQnt;
        }

        internal DbDecimalWn GetTotalValueExact() {
            PrepareFor(false);
            return totalValueExact;
        }
        
        internal DbDecimalWn GetTotalValueQnt() {
            PrepareFor(false);
            return totalValueQnt;
        }
        
        internal int GetSessionCount() {
            PrepareFor(false);
            return sessionCount;
        }
        
        /// <summary>
        /// Forces a details pass, so the list is filled even if totals were computed earlier.
        /// </summary>
        internal IEnumerable<IDtoTask> GetWorkItems() {
            PrepareFor(true);
            return workItems;
        }

        private void PrepareFor(bool detailsView) {
            if (queryTaskId.IsNull) {
                throw CheckPoint.VariableIsNull("queryTaskId");
            }
            
            // A details pass satisfies any request, and any pass satisfies a totals request:
            // totals then items reruns the query, items then totals does not.
            if (queryForDetails.HasValue && (queryForDetails.Value || !detailsView)) {
                return;
            }

            if (detailsView) {
                workItems = new List<IDtoTask>();
            }

            // Totals are cleared before each pass, so a repeat query after a totals-only pass
            // does not add onto the sums of the earlier run.
            totalDurationExact = TimeSpan.Zero;
            totalDurationQnt = TimeSpan.Zero;
            totalValueExact = DbDecimalWn.Null;
            totalValueQnt = DbDecimalWn.Null;
            sessionCount = 0;
            ClientCtx.SLogic.WorkItem.EnumerateAll(queryTaskId, exportSettingsCls.TimePeriodFromEx, exportSettingsCls.TimePeriodToEx, exportSettingsCls.FilterByInvoiced, HandleOneWorkItemCls);
            // Set only after the enumeration returns, so if it throws, the next getter queries
            // again.
            queryForDetails = detailsView;
        }
        
        private void HandleOneWorkItemCls(IDtoTask task) {
            sessionCount++;
            // Each item is measured against the effective day bounds rather than the raw period
            // values.
            totalDurationExact += task.Duration(dateEffFrom, dateEffTo);
            totalDurationQnt += task.DurationQuant(dateEffFrom, dateEffTo);
            totalValueExact = DbDecimalWn.AddEx(totalValueExact, task.Value(dateEffFrom, dateEffTo));
            totalValueQnt = DbDecimalWn.AddEx(totalValueQnt, task.ValueQuant(dateEffFrom, dateEffTo));

            if (workItems != null) {
                workItems.Add(task);
            }
        }
        
        /// <summary>
        /// Same as the handler above, but leaves the value totals untouched.
        /// </summary>
        private void HandleOneWorkItemExp(IDtoTask task) {
            sessionCount++;
            totalDurationExact += task.Duration(dateEffFrom, dateEffTo);
            totalDurationQnt += task.DurationQuant(dateEffFrom, dateEffTo);

            if (workItems != null) {
                workItems.Add(task);
            }
        }

    }
}
