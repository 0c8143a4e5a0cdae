/*
 * Supplies the system tray with the running job and a menu of pinned shortcuts. The static
 * UpdateStatus tells menu code how much to rebuild: a shortcut add, delete or update forces
 * FullRefresh, and a job change raises InTact to ActiveTask. Initialize resets the status to
 * FullRefresh, subscribes to job and shortcut events, and then initializes ViewShortcuts.
 * PopulateMenu adds one PinnedMenuItem per shortcut, and clicking an item raises TaskChosen or
 * TaskChosenCont with its task id. UpdateMenuCheck marks the item whose task is currently running.
 */
using System;
using System.Windows.Forms;

using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Db.Types;

using CyroRo.Apps.Extensions;
using CyroRo.Apps.Views;
using CyroRo.Server;

namespace CyroRo.Apps.Adapters
{
    public sealed class AdapterSysTray : DisposableOfManaged
    {
        public enum MenuUpdateStatus
        {
            FullRefresh = 0,         // modified shortcuts
            ActiveTask = 1,         // job state changed
            InTact = 2,      // nothing
        }

        /// <summary>
        /// Static, so its value is shared by all instances. This class never sets InTact; only the
        /// public setter can.
        /// </summary>
        public static MenuUpdateStatus UpdateStatus { get; set; }


        ViewShortcuts viewShortcuts;

        public int ShortcutsCount
        {
            get { return viewShortcuts.ShortcutsCount; }
        }

        /// <summary>
        /// Starts at FullRefresh so the first menu build is a full one.
        /// </summary>
        static AdapterSysTray()
        {
            UpdateStatus = MenuUpdateStatus.FullRefresh;
        }


        public AdapterSysTray()
        {
            viewShortcuts = new ViewShortcuts();
        }

        protected override void DisposeManaged()
        {
            DetachEvents();
            // Setting the events to null drops every outside subscriber, so no handler keeps a
            // reference to the disposed adapter.
            DetachPublishedEvents();
            Disposer.Dispose(ref viewShortcuts);
            base.DisposeManaged();
        }

        public event Action JobChanged;
        public event Action<DbIntWn> TaskChosen;
        public event Action<DbIntWn> TaskChosenCont;

        private void OnJobChanged()
        {
            if (JobChanged != null)
            {
                JobChanged();
            }
        }

        private void OnTaskChosen(DbIntWn taskId)
        {
            if (TaskChosen != null)
            {
                TaskChosen(taskId);
            }
        }

        private void OnTaskChosenCont(DbIntWn taskId)
        {
            if (TaskChosenCont != null)
            {
                TaskChosenCont(taskId);
            }
        }

        void DetachPublishedEvents()
        {
            JobChanged = null;
            TaskChosen = null;
            TaskChosenCont = null;
        }

        void DetachEvents()
        {
            ClientCtx.VJob.JobChanged -= viewJob_JobChanged;
            viewShortcuts.AddShortcut -= viewShortcuts_AddShortcut;
            viewShortcuts.DeleteShortcut -= viewShortcuts_DeleteShortcut;
            viewShortcuts.UpdateShortcut -= viewShortcuts_UpdateShortcut;
        }

        public bool IsRunning
        {
            // IsRunning, Started and TaskId query the job on each access; no value is cached here.
            get { return ClientCtx.VJob.QrJob.IsRunning(); }
        }

        public DbTimeWn Started
        {
            get { return ClientCtx.VJob.QrJob.CxStarted(); }
        }

        public DbIntWn TaskId
        {
            get { return ClientCtx.VJob.QrJob.CxTaskId(); }
        }

        public void Initialize()
        {
            // event originator
            AdapterSysTray.UpdateStatus = MenuUpdateStatus.FullRefresh;

            // events
            ClientCtx.VJob.JobChanged += viewJob_JobChanged;
            viewShortcuts.AddShortcut += viewShortcuts_AddShortcut;
            viewShortcuts.DeleteShortcut += viewShortcuts_DeleteShortcut;
            viewShortcuts.UpdateShortcut += viewShortcuts_UpdateShortcut;

            // doing this
            viewShortcuts.Initialize();
        }

        void viewShortcuts_UpdateShortcut(int oldIndex, ViewShortcuts.ComboItem dvComboRecordItem, int newIndex)
        {
            UpdateStatus = MenuUpdateStatus.FullRefresh;
        }

        void viewShortcuts_DeleteShortcut(int index)
        {
            UpdateStatus = MenuUpdateStatus.FullRefresh;
        }

        void viewShortcuts_AddShortcut(int index, ViewShortcuts.ComboItem dvComboRecordItem)
        {
            UpdateStatus = MenuUpdateStatus.FullRefresh;
        }

        void viewJob_JobChanged(IDtoRunning job)
        {
            // Raises the status only from InTact. A pending FullRefresh is not lowered to
            // ActiveTask, so a required full rebuild survives a job change.
            if (UpdateStatus == MenuUpdateStatus.InTact)
            {
                UpdateStatus = MenuUpdateStatus.ActiveTask;
            }

            OnJobChanged();
        }

        /// <summary>
        /// Appends items to miNewStart without clearing existing ones. fCont chooses whether clicks
        /// raise TaskChosenCont or TaskChosen.
        /// </summary>
        public void PopulateMenu(ToolStripMenuItem miNewStart, bool fCont)
        {
            foreach (var shortcut in viewShortcuts.GetShortcuts())
            {
                // recreate menu of all tasks
                var menuItem = new PinnedMenuItem(shortcut);

                if (fCont)
                {
                    menuItem.Click += miRunTaskCont_Click;
                }
                else
                {
                    menuItem.Click += miRunTask_Click;
                }

                // add menu item
                miNewStart.DropDownItems.Add(menuItem);
            }
        }

        /// <summary>
        /// Ignores senders that are not PinnedMenuItem and items whose TaskId is null.
        /// </summary>
        void miRunTask_Click(object sender, EventArgs e)
        {
            var task = sender as PinnedMenuItem;

            if (task != null)
            {
                if (task.TaskId.IsNotNull)
                {
                    OnTaskChosen(task.TaskId);
                }
            }
        }

        void miRunTaskCont_Click(object sender, EventArgs e)
        {
            var task = sender as PinnedMenuItem;

            if (task != null)
            {
                if (task.TaskId.IsNotNull)
                {
                    OnTaskChosenCont(task.TaskId);
                }
            }
        }

        public void UpdateMenuCheck(ToolStripMenuItem menuItem)
        {
            // The drop-down must hold only PinnedMenuItem entries, because foreach casts each item
            // and any other type throws InvalidCastException.
            foreach (PinnedMenuItem task in menuItem.DropDownItems)
            {
                // An item is checked only while a job is running and its non-null TaskId equals
                // the job's task; each access re-queries the job.
                task.Checked = IsRunning && task.TaskId.IsNotNull && task.TaskId == TaskId;
            }
        }
    }
}
