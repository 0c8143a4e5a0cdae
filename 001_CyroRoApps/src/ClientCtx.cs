/*
 * Holds the client's process-wide objects: one server link and the task-hierarchy, job, taskbar,
 * quick-task and UI-center views, all kept in static fields. Initialize must run before any
 * property is read, because until then every field is null and SLogic would throw a
 * NullReferenceException. Dispose releases the objects in the reverse of their creation order, so
 * the server link goes last. QueryHelpers reads work items through that link and can filter them
 * by the hidden flag that the task view keeps for each project.
 */
using System;
using System.Diagnostics;
using Belsavo.Apps.Defs.UI;
using CyroRo.Apps.Views;
using CyroRo.Server;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Apps
{
    public static class ClientCtx
    {

        static ServerLink sLink;
        static ViewTaskHierarchy vTasks;


        static ViewJob vJob;
        static ViewTaskbar vTaskbar;
        static ViewQuickTasks vQuickTasks;
        static UICenter uiCenter;


        public static ServerLink SLink
        {
            get
            {
                return sLink;
            }
        }


        public static ILogicLayer SLogic
        {
            get
            {
                return sLink.Logic;
            }
        }


        /// <summary>
        /// Returns the same ServerLink object as SLink, typed as its IViewContainer interface.
        /// </summary>
        internal static IViewContainer SViewContainer
        {
            get
            {
                return sLink;
            }
        }


        public static ViewTaskHierarchy VTasks
        {
            get
            {
                return vTasks;
            }
        }


        public static ViewJob VJob
        {
            get
            {
                return vJob;
            }
        }


        public static ViewTaskbar VTaskbar
        {
            get
            {
                return vTaskbar;
            }
        }


        public static ViewQuickTasks VQuickTasks
        {
            get
            {
                return vQuickTasks;
            }
        }


        public static UICenter UICenter
        {
            get
            {
                return uiCenter;
            }
        }


        /// <summary>
        /// Creates the server link before the views. Calling it a second time replaces the existing
        /// objects without disposing them.
        /// </summary>
        public static void Initialize()
        {

            sLink = new ServerLink();
            vTasks = new ViewTaskHierarchy();
            vJob = new ViewJob();
            vTaskbar = new ViewTaskbar();
            vQuickTasks = new ViewQuickTasks();
            uiCenter = new UICenter();

        }


        /// <summary>
        /// Tears down the objects in reverse creation order, so the views are released while the
        /// server link still exists.
        /// </summary>
        public static void Dispose()
        {

            Disposer.Dispose(ref uiCenter);
            Disposer.Dispose(ref vQuickTasks);
            Disposer.Dispose(ref vTaskbar);
            Disposer.Dispose(ref vJob);
            Disposer.Dispose(ref vTasks);
            Disposer.Dispose(ref sLink);

        }


        public static class QueryHelpers
        {

            /// <summary>
            /// Calls enumerateProc for each work item in the period that passes the invoiced
            /// filter. With NoFiltering the callback goes straight to EnumerateAll, and otherwise
            /// it is wrapped so that hidden status is checked per record.
            /// </summary>
            public static void EnumerateAllWiCls(DbDateWn filterPeriodBegin, DbDateWn filterPeriodEnd, FilterByHidden filterByHidden, FilterByInvoiced filterByInvoiced, Action<IDtoTask> enumerateProc)
            {

                if (filterByHidden == FilterByHidden.NoFiltering)
                {

                    SLogic.WorkItem.EnumerateAll(DbIntWn.Null, filterPeriodBegin, filterPeriodEnd, filterByInvoiced, enumerateProc);

                }
                else
                {

                    // Filter value Hidden keeps only records whose project is hidden. Any other
                    // value keeps only records whose project is not hidden.
                    WiHiddenProcessor proc = new WiHiddenProcessor(enumerateProc, filterByHidden == FilterByHidden.Hidden);
                    SLogic.WorkItem.EnumerateAll(DbIntWn.Null, filterPeriodBegin, filterPeriodEnd, filterByInvoiced, proc.Process);

                }

            }


            sealed class WiHiddenProcessor
            {

                readonly Action<IDtoTask> _action;
                readonly bool _hidden;


                internal WiHiddenProcessor(Action<IDtoTask> action, bool hidden)
                {
                    this._action = action;
                    this._hidden = hidden;
                }


                /// <summary>
                /// Reads the hidden flag from the shared VTasks view, so Initialize must have run.
                /// It forwards the record only when that flag equals the wanted state.
                /// </summary>
                internal void Process(IDtoTask wiRecord)
                {

                    if (VTasks.GetTaskHidden(wiRecord.ProjectId) == _hidden)
                    {

                        _action(wiRecord);

                    }

                }

            }

        }

    }

}
