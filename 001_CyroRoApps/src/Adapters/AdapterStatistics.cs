/*
 * Connects a task selection source, two date pickers and two filter combo boxes to a
 * ViewStatistics instance, and writes the resulting totals into a five-row ListView. Callers must
 * call AttachOutputControls and AttachInputControls, in either order, before InitializeView;
 * InitializeView subscribes to the control and view events and runs the first query. Each input
 * change goes through QueryNewStatistics. When QueryNew returns false, the current stats are drawn
 * at once; otherwise drawing is left to the StatisticsUpdated handler. Changes to the duration
 * format or currency culture settings call InvokeReQuery, so the table is rebuilt with the new
 * formatting.
 */
using System.Windows.Forms;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework.DvExpress;
using CyroRo.Apps.Views;
using CyroRo.Server;
using System;
using Belsavo.Apps.Defs.UI;

namespace CyroRo.Apps.Adapters
{
    public sealed class AdapterStatistics : DisposableOfManaged
    {
        /// <summary>
        /// Rows 0 to 4 hold session count, exact duration, Qnt duration, exact value and Qnt value;
        /// column 1 holds the task alone and column 2 the task with its subtasks.
        /// </summary>
        ListView outTotalTable;
        DateTimePicker inDateFrom;
        DateTimePicker inDateTo;

        ComboBoxWrapper filterByHidden;
        ComboBoxWrapper filterByInvoiced;

        TextBoxWrapper tbTaskPath;

        ITaskSelectionProviderEv inTsProvider;

        /// <summary>
        /// Set by the two Attach methods. InitializeView throws unless both are true, and
        /// DetachEventsOfControls unhooks input controls only when inControlsInitialized is true.
        /// </summary>
        bool outControlsInitialized;
        bool inControlsInitialized;

        ViewStatistics viewStatistics;

        public AdapterStatistics()
        {
            // Settings events are hooked here rather than in InitializeView, so a settings change
            // before initialization already reaches InvokeReQuery.
            viewStatistics = new ViewStatistics();
            AttachEventsOfSettings();
        }

        protected override void DisposeManaged()
        {
            // Events are detached before the view is disposed, because DetachEventsOfControls
            // dereferences viewStatistics.
            DetachEventsOfControls();
            DetachEventsOfSettings();
            Disposer.Dispose(ref viewStatistics);
            base.DisposeManaged();
        }

        void AttachEventsOfSettings()
        {
            CoreEvents.Settings.DurFmtTasks += Settings_DurFmtTasks;
            CoreEvents.Settings.LanguageCultureForCurrencies2 += Settings_LanguageCultureForCurrencies2;
        }

        void DetachEventsOfSettings()
        {
            CoreEvents.Settings.DurFmtTasks -= Settings_DurFmtTasks;
            CoreEvents.Settings.LanguageCultureForCurrencies2 -= Settings_LanguageCultureForCurrencies2;
        }

        /// <summary>
        /// A culture change alters currency text, so the view is asked to requery and raise
        /// StatisticsUpdated rather than reformatting the cells here.
        /// </summary>
        private void Settings_LanguageCultureForCurrencies2()
        {
            DisplayStatistics();
        }

        private void Settings_DurFmtTasks()
        {
            DisplayStatistics();
        }

        void DetachEventsOfControls()
        {
            if (inControlsInitialized)
            {
                inTsProvider.SelectedTaskChanged -= inTsProvider_SelectedTaskChanged;
                filterByHidden.SelectedIndexChanged -= optionFilterByHiddenOrInvoicedChanged;
                filterByInvoiced.SelectedIndexChanged -= optionFilterByHiddenOrInvoicedChanged;
                inDateFrom.ValueChanged -= inDateFrom_ValueChanged;
                inDateTo.ValueChanged -= inDateTo_ValueChanged;
            }

            // Removed whether or not InitializeView ran; removing a handler that was never added
            // leaves a .NET event unchanged.
            viewStatistics.StatisticsUpdated -= viewStatistics_StatisticsUpdated;
            viewStatistics.PathUpdated -= viewStatistics_PathUpdated;
        }

        /// <summary>
        /// An unchecked picker means no lower bound and yields DbDateWn.Null. Otherwise the time of
        /// day is dropped, so 14:30 on a day becomes midnight of that same day.
        /// </summary>
        DbDateWn ControlDateFrom
        {
            get
            {
                if (!inDateFrom.Checked)
                {
                    return DbDateWn.Null;
                }
                else
                {
                    return inDateFrom.Value.Date;
                }
            }
        }

        /// <summary>
        /// Same rule as ControlDateFrom: unchecked gives DbDateWn.Null, checked gives the date at
        /// midnight.
        /// </summary>
        DbDateWn ControlDateTo
        {
            get
            {
                if (!inDateTo.Checked)
                {
                    return DbDateWn.Null;
                }
                else
                {
                    return inDateTo.Value.Date;
                }
            }
        }

        /// <summary>
        /// Casts the combo's SelectedIndex straight to the enum, so the combo's item order must
        /// match the enum's numeric order. An index of -1 (no selection) becomes -1 cast to the
        /// enum.
        /// </summary>
        FilterByHidden FilterByHidden
        {
            get { return (FilterByHidden)filterByHidden.SelectedIndex; }
        }

        FilterByInvoiced FilterByInvoiced
        {
            get { return (FilterByInvoiced)filterByInvoiced.SelectedIndex; }
        }


        /// <summary>
        /// Only the null check is done; the table is assumed to already have at least five rows
        /// with three subitems each.
        /// </summary>
        public void AttachOutputControls(ListView outTotalTable)
        {
            if (outTotalTable == null)
            {
                throw CheckPoint.ParameterIsNull("outTotalTable");
            }

            this.outTotalTable = outTotalTable;
            outControlsInitialized = true;
        }

        /// <summary>
        /// Only the first three parameters are null-checked. The filter combos and tbTaskPath are
        /// stored as given and are dereferenced later, in InitializeView and UpdateTaskPath.
        /// </summary>
        public void AttachInputControls(
            ITaskSelectionProviderEv taskSelectionProvider
            , DateTimePicker inDateFrom, DateTimePicker inDateTo
            , ComboBoxWrapper filterByHidden, ComboBoxWrapper filterByInvoiced
            , TextBoxWrapper tbTaskPath
            )
        {
            if (taskSelectionProvider == null)
            {
                throw CheckPoint.ParameterIsNull("taskSelectionProvider");
            }

            if (inDateFrom == null)
            {
                throw CheckPoint.ParameterIsNull("inDateFrom");
            }

            if (inDateTo == null)
            {
                throw CheckPoint.ParameterIsNull("inDateTo");
            }

            this.inTsProvider = taskSelectionProvider;
            this.filterByHidden = filterByHidden;
            this.filterByInvoiced = filterByInvoiced;
            this.inDateFrom = inDateFrom;
            this.inDateTo = inDateTo;
            this.tbTaskPath = tbTaskPath;
            inControlsInitialized = true;
        }

        /// <summary>
        /// Hooks all input and view events, then queries once, so the table is filled without
        /// waiting for user input.
        /// </summary>
        public void InitializeView()
        {
            if (!inControlsInitialized || !outControlsInitialized)
                throw ExceptionFactory.AdapterStatistics_ControlsNotInitialized();

            inTsProvider.SelectedTaskChanged += inTsProvider_SelectedTaskChanged;
            filterByHidden.SelectedIndexChanged += optionFilterByHiddenOrInvoicedChanged;
            filterByInvoiced.SelectedIndexChanged += optionFilterByHiddenOrInvoicedChanged;
            inDateFrom.ValueChanged += inDateFrom_ValueChanged;
            inDateTo.ValueChanged += inDateTo_ValueChanged;
            viewStatistics.StatisticsUpdated += viewStatistics_StatisticsUpdated;
            viewStatistics.PathUpdated += viewStatistics_PathUpdated;

            // querying statistics
            QueryNewStatistics();
        }


        void viewStatistics_StatisticsUpdated(ViewStatistics.DvStatistics statistics)
        {
            DisplayStatistics(statistics);
        }

        /// <summary>
        /// Reads the selection type and task from the provider at call time, because PathUpdated
        /// carries no arguments.
        /// </summary>
        void viewStatistics_PathUpdated()
        {
            UpdateTaskPath(inTsProvider.TaskSelectionType, inTsProvider.SelectedTask);
        }

        void DisplayStatistics()
        {
            viewStatistics.InvokeReQuery();
        }

        /// <summary>
        /// GetAggregate picks the totals that match the current combo filters; op.task fills column
        /// 1 and op.taskAndSubTasks fills column 2.
        /// </summary>
        void DisplayStatistics(ViewStatistics.DvStatistics stats)
        {
            var op = stats.GetAggregate(FilterByHidden, FilterByInvoiced);

            DisplayStatistics(op.task, 1);
            DisplayStatistics(op.taskAndSubTasks, 2);
        }

        /// <summary>
        /// When Sessions is zero or less, all five rows get TxtNoWork. For example, Sessions = 3
        /// writes "3" to row 0 and the formatted durations and values to rows 1 to 4.
        /// </summary>
        void DisplayStatistics(ViewStatistics.DvStatisticsTotals stats, int index)
        {
            if (stats.Sessions > 0)
            {
                outTotalTable.Items[0].SubItems[index].Text = stats.Sessions.ToString();
                outTotalTable.Items[1].SubItems[index].Text = FormattingCenter.Duration.FormatForTasksAndStatistics(stats.DurationExact);
                outTotalTable.Items[2].SubItems[index].Text = FormattingCenter.Duration.FormatForTasksAndStatistics(stats.DurationQnt);
            }
            else
            {
                outTotalTable.Items[0].SubItems[index].Text = ClientResx.TxtNoWork;
                outTotalTable.Items[1].SubItems[index].Text = ClientResx.TxtNoWork;
                outTotalTable.Items[2].SubItems[index].Text = ClientResx.TxtNoWork;
            }
            
            if (stats.Sessions > 0)
            {
                outTotalTable.Items[3].SubItems[index].Text = FormattingCenter.Currency.ToString(stats.ValueExact);
                outTotalTable.Items[4].SubItems[index].Text = FormattingCenter.Currency.ToString(stats.ValueQnt);
            }
            else
            {
                outTotalTable.Items[3].SubItems[index].Text = ClientResx.TxtNoWork;
                outTotalTable.Items[4].SubItems[index].Text = ClientResx.TxtNoWork;
            }
        }


        void inTsProvider_SelectedTaskChanged(TaskSelectionType taskSelectionType, IDtoProject taskSelection)
        {
            // querying statistics
            QueryNewStatistics();

            // updating task path
            UpdateTaskPath(taskSelectionType, taskSelection);
        }

        void inDateTo_ValueChanged(object sender, EventArgs e)
        {
            // querying statistics
            QueryNewStatistics();
        }

        void inDateFrom_ValueChanged(object sender, EventArgs e)
        {
            // querying statistics
            QueryNewStatistics();
        }

        void optionFilterByHiddenOrInvoicedChanged(object sender, EventArgs e)
        {
            // querying statistics
            QueryNewStatistics();
        }


        /// <summary>
        /// Passes the selected task and both date bounds. A false result means no new query was
        /// started, so the stats already held are drawn right away.
        /// </summary>
        void QueryNewStatistics()
        {
            if (!viewStatistics.QueryNew(inTsProvider.SelectedTask, ControlDateFrom, ControlDateTo))
            {
                DisplayStatistics(viewStatistics.GetStats());
            }
        }

        /// <summary>
        /// RootTask shows the root name in parentheses, and RegularTask looks up the path by task
        /// Id. Any other selection type leaves path empty, which clears the text box.
        /// </summary>
        void UpdateTaskPath(
            TaskSelectionType taskSelectionType
            , IDtoProject taskSelection
        )
        {
            string path = string.Empty;

            if (taskSelectionType == TaskSelectionType.RootTask)
            {
                path = string.Format("({0})", ClientResx.RootTaskName);
            }
            else if (taskSelectionType == TaskSelectionType.RegularTask)
            {
                path = ClientCtx.VTasks.GetTaskPath(taskSelection.Id);
            }

            tbTaskPath.Text = path;
        }
    }
}
