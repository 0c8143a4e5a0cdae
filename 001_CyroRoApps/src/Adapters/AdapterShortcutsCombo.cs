/*
 * Keeps a ComboBox in step with the shortcut list of a ViewShortcuts instance that the adapter
 * creates itself, and reports the chosen record's id through SelectedTaskId. The constructor
 * subscribes to the view's add, delete, update and batch events, and each handler replays that
 * change on the combo's item list by index. InitializeView must run next: it loads the initial
 * items, clears the selection, and only then subscribes to the combo's own events. Listeners get
 * SelectionChanged with HasSelection taken from SelectedIndex and a Commited flag that is true for
 * index changes and deletions and false for SelectionChangeCommitted.
 */
using CyroRo.Apps.Views;
using Soldetix.Builder.Framework;
using Soldetix.Auriga.Bs.Tools;
using System;
using System.Windows.Forms;
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Apps.Adapters
{
	public sealed class AdapterShortcutsCombo : DisposableOfManaged, ITaskSelectionProviderSm
	{
		public class SelectionChangedEventArgs : EventArgs
		{
            public bool HasSelection { get; private set; }

            public bool Commited { get; private set; }

            internal SelectionChangedEventArgs(bool hasSelection, bool commited)
            {
                this.HasSelection = hasSelection;
                this.Commited = commited;
            }
		}

		public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        /// <summary>
        /// HasSelection is read from the combo when the event is raised, so it reflects the state
        /// after the change.
        /// </summary>
        void OnSelectionChanged(bool commited)
        {
            SelectionChanged?.Invoke(this,
                                     new SelectionChangedEventArgs(this.shortcutsCombo.SelectedIndex >= 0, commited));
        }

        private ViewShortcuts	viewShortcuts;
		private ComboBox		shortcutsCombo;

		public AdapterShortcutsCombo(ComboBox shortcutsCombo)
		{
			// The view belongs to this adapter; its handlers are added here and removed in
			// DisposeManaged.
			viewShortcuts			= new ViewShortcuts();
			this.shortcutsCombo	= shortcutsCombo;

            this.viewShortcuts.AddShortcut += viewShortcuts_AddShortcut;
            this.viewShortcuts.DeleteShortcut += viewShortcuts_DeleteShortcut;
            this.viewShortcuts.UpdateShortcut += viewShortcuts_UpdateShortcut;
            this.viewShortcuts.BeginUpdate += viewShortcuts_BeginUpdate; 
            this.viewShortcuts.EndUpdate += viewShortcuts_EndUpdate;
        }

		protected override void DisposeManaged()
		{
            this.viewShortcuts.AddShortcut -= viewShortcuts_AddShortcut;
            this.viewShortcuts.DeleteShortcut -= viewShortcuts_DeleteShortcut;
            this.viewShortcuts.UpdateShortcut -= viewShortcuts_UpdateShortcut;
            this.viewShortcuts.BeginUpdate -= viewShortcuts_BeginUpdate;
            this.viewShortcuts.EndUpdate -= viewShortcuts_EndUpdate;
            // The combo handlers attached in InitializeView are removed here as well.
            this.shortcutsCombo.SelectedIndexChanged -= this.shortcutsCombo_SelectedIndexChanged;
            this.shortcutsCombo.SelectionChangeCommitted -= shortcutsCombo_SelectionChangeCommitted;
            base.DisposeManaged();
		}

		public void	InitializeView()
		{
			viewShortcuts.Initialize();

			using (UpdateLock.Begin(shortcutsCombo))
			{
				shortcutsCombo.Items.Clear();
				foreach(ViewShortcuts.ComboItem shortcut in viewShortcuts.GetShortcuts())
				{
					shortcutsCombo.Items.Add(shortcut);
				}
			}
			// The selection is cleared and reported once, explicitly, before the combo handlers
			// are attached, so this reset does not raise SelectionChanged a second time.
			shortcutsCombo.SelectedIndex = -1;
			this.OnSelectionChanged(true);

			shortcutsCombo.SelectedIndexChanged += shortcutsCombo_SelectedIndexChanged;
			shortcutsCombo.SelectionChangeCommitted += shortcutsCombo_SelectionChangeCommitted;
		}

		/// <summary>
		/// WinForms raises this event only for a user's choice, so a user pick raises
		/// SelectionChanged twice: once with true from SelectedIndexChanged and once with false
		/// from here.
		/// </summary>
		private void shortcutsCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
			this.OnSelectionChanged(false);
		}
		private void shortcutsCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.OnSelectionChanged(true);
		}
		/// <summary>
		/// BeginUpdate and EndUpdate from the view bracket a batch of item changes, so the combo
		/// holds off redrawing until the batch ends.
		/// </summary>
		private void viewShortcuts_EndUpdate()
		{
			shortcutsCombo.EndUpdate();
		}
		private void viewShortcuts_BeginUpdate()
		{
			shortcutsCombo.BeginUpdate();
		}
		/// <summary>
		/// Indexes from the view are used directly as combo positions, so both lists must keep the
		/// same order.
		/// </summary>
		private void viewShortcuts_AddShortcut(int index, ViewShortcuts.ComboItem record)
		{
			shortcutsCombo.Items.Insert(index, record);
		}
		private void viewShortcuts_DeleteShortcut(int index)
		{
			// If the selected record is removed, the selection is cleared explicitly; listeners
			// are notified in both branches.
			if (index == shortcutsCombo.SelectedIndex)
			{
				shortcutsCombo.Items.RemoveAt(index);
				shortcutsCombo.SelectedIndex = -1;
			}
			else
			{
				shortcutsCombo.Items.RemoveAt(index);
			}
			this.OnSelectionChanged(true);
		}
		private void viewShortcuts_UpdateShortcut(int indexFrom, ViewShortcuts.ComboItem record, int indexTo)
		{
			// At the same position the entry is replaced in place; a move removes it, reinserts it
			// and selects it at its new position, whatever was selected before.
			if (indexFrom == indexTo)
			{
				shortcutsCombo.Items[indexFrom] = record;
			}
			else
			{
				shortcutsCombo.Items.RemoveAt(indexFrom);
				shortcutsCombo.Items.Insert(indexTo, record);
				shortcutsCombo.SelectedIndex = indexTo;
			}
		}

		public DbIntWn SelectedTaskId
		{
			get
			{
				var item = shortcutsCombo.SelectedItem as ViewShortcuts.ComboItem;
				// Returns DbIntWn.Null when nothing is selected or when the selected entry is not
				// a ComboItem.
				return (item == null) ? DbIntWn.Null : item.RecordId;
			}
		}
	}
}
