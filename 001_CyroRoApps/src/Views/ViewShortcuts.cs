/*
 * Holds the pinned tasks as combo items sorted by display path, and reports each change to that
 * list through events that carry list indexes. A combo box can then apply the same insertions,
 * removals and moves without reloading. Initialize must run before GetShortcuts or ShortcutsCount,
 * because the list is null until then. Path updates are bracketed by BeginUpdate and EndUpdate so
 * the listener can batch them.
 */
using System;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Tools.Collections;
using Soldetix.Auriga.Db.Types;
using CyroRo.Apps.Extensions;
using CyroRo.Server;
using CyroRo.Server.Notifications;

namespace CyroRo.Apps.Views
{
	/// <summary>
	/// View on the list of shortcuts in combo window.
	/// </summary>
	internal sealed class ViewShortcuts : ViewBase
	{
		/// <summary>
		/// Null until Initialize runs, and null again after DestroyData.
		/// </summary>
		private SortedList<ComboItem> shortcutsList;

		internal FrozenCollection<ComboItem> GetShortcuts()
		{
			EnsureLinked();
			return shortcutsList.AsFrozen();
		}

		/// <summary>Синхронное определение количества записей в combo box'е.</summary>
		/// <returns>Возвращает количество строк в список</returns>
		internal int ShortcutsCount
		{
			get
			{
				EnsureLinked();
				return shortcutsList.Count;
			}
		}

		internal ViewShortcuts() : base(false)
		{ }

		protected override void DestroyData()
		{
			shortcutsList = null;
			DetachEvents();
		}

		internal void Initialize()
		{
			shortcutsList = new SortedList<ComboItem>(CompareItems);

			foreach (DbIntWn taskId in ClientCtx.VTasks.EnumeratePinnedTasks())
			{
				AddTaskToList(taskId, ClientCtx.VTasks.GetTaskPath(taskId));
			}

			MarkInitialized();
		}

		/// <summary>
		/// Orders by DisplayValue using string.CompareTo, which is culture-sensitive; a null item
		/// sorts before any non-null item.
		/// </summary>
		private int CompareItems(ComboItem op1, ComboItem op2)
		{
			if (op1 != null && op2 != null)
				return op1.DisplayValue.CompareTo(op2.DisplayValue);

			if (op1 == null && op2 == null)
				return 0;

			if (op1 == null)
				return -1;

			return 1; // op2 == null
		}

		/// <summary>
		/// Returns the position the sorted list chose; the add event passes this index on to the
		/// listener.
		/// </summary>
		private int AddTaskToList(DbIntWn taskId, string taskPath)
		{
			return shortcutsList.Add(new ComboItem { RecordId = taskId, DisplayValue = taskPath });
		}

		internal event Action<int, ComboItem> AddShortcut;
		internal event Action<int> DeleteShortcut;
		internal event Action<int, ComboItem, int> UpdateShortcut;
		internal event Action BeginUpdate;
		internal event Action EndUpdate;

		private void DetachEvents()
		{
			AddShortcut = null;
			DeleteShortcut = null;
			UpdateShortcut = null;
			BeginUpdate = null;
			EndUpdate = null;
		}

		private void OnAddShortcut(int index, ComboItem comboRecordItem)
		{
			if (AddShortcut != null)
				AddShortcut(index, comboRecordItem);
		}

		private void OnDeleteShortcut(int index)
		{
			if (DeleteShortcut != null)
				DeleteShortcut(index);
		}

		private void OnUpdateShortcut(int index, ComboItem record, int newIndex)
		{
			if (UpdateShortcut != null)
				UpdateShortcut(index, record, newIndex);
		}

		private void OnEndUpdate()
		{
			if (EndUpdate != null)
				EndUpdate();
		}

		private void OnBeginUpdate()
		{
			if (BeginUpdate != null)
				BeginUpdate();
		}

		private void OpeAddTask(DbIntWn taskId, string taskPath)
		{
			int index = AddTaskToList(taskId, taskPath);
			OnAddShortcut(index, shortcutsList[index]);
		}

		/// <summary>
		/// An id that is not in the list is ignored, so a deleted family raises events only for
		/// members that were listed.
		/// </summary>
		private void OpeDeleteTask(DbIntWn taskId)
		{
			int index = shortcutsList.FindIndex(item => item.RecordId == taskId);
			if (index == -1) return;
			shortcutsList.RemoveAt(index);
			OnDeleteShortcut(index);
		}

		private void OpeAddOrUpdateTask(DbIntWn taskId, string taskPath)
		{
			if (shortcutsList.FindIndex(item => item.RecordId == taskId) == -1)
				OpeAddTask(taskId, taskPath);
			else
				OpeChangeTask(taskId, taskPath);
		}

		/// <summary>
		/// Does nothing when the path is unchanged. Otherwise a new item replaces the old one, and
		/// UpdateItem returns where that item lands after re-sorting. The event reports both the
		/// old and the new index so the listener can move the row.
		/// </summary>
		private void OpeChangeTask(DbIntWn taskId, string taskPath)
		{
			int index = shortcutsList.FindIndex(item => item.RecordId == taskId);
			if (index == -1) return;

			ComboItem oldrec = shortcutsList[index];
			if (oldrec.DisplayValue == taskPath) return;

			ComboItem newrec = new ComboItem { RecordId = oldrec.RecordId, DisplayValue = taskPath };
			int newindex = shortcutsList.UpdateItem(index, newrec);
			OnUpdateShortcut(index, newrec, newindex);
		}

		/// <summary>
		/// The finally block makes EndUpdate fire even if enumeration or a path lookup throws, so
		/// every batch the listener opens is closed.
		/// </summary>
		private void UpdateFromTask(DbIntWn rootTaskId)
		{
			OnBeginUpdate();
			try
			{
				foreach (DbIntWn taskId in ClientCtx.VTasks.EnumeratePinnedTasks(rootTaskId))
				{
					// Only items already in the list change; OpeChangeTask skips any pinned task
					// that is not listed yet.
					OpeChangeTask(taskId, ClientCtx.VTasks.GetTaskPath(taskId));
				}
			}
			finally
			{
				OnEndUpdate();
			}
		}

		protected override void OnOpeTaskAdded(OpeTaskAdded iOpeTaskAdded)
		{
			// A task that is neither pinned nor a favourite is not added.
			if (iOpeTaskAdded.Task.IsPinOrFav())
				OpeAddTask(iOpeTaskAdded.Task.Id, ClientCtx.VTasks.GetTaskPath(iOpeTaskAdded.Task.Id));
		}

		protected override void OnOpeTaskDeleted(OpeTaskDeleted iOpeTaskDeleted)
		{
			foreach (DbIntWn taskId in iOpeTaskDeleted.TaskFamily)
			{
				OpeDeleteTask(taskId);
			}
		}

		protected override void OnOpeTaskChanged(OpeTaskChanged iOpeTaskChanged)
		{
			// A task that loses both pin and favourite status is removed; OpeDeleteTask does
			// nothing if the task was never listed.
			if (iOpeTaskChanged.Task.IsPinOrFav())
				OpeAddOrUpdateTask(iOpeTaskChanged.Task.Id, ClientCtx.VTasks.GetTaskPath(iOpeTaskChanged.Task.Id));
			else
				OpeDeleteTask(iOpeTaskChanged.Task.Id);
		}

		protected override void OnOpeTasksPathsChanged(OpeTasksPathsChanged iOpeTasksPathsChanged)
		{
			UpdateFromTask(iOpeTasksPathsChanged.RootTaskId);
		}

		protected override void OnOpeTaskReparent(OpeTaskReparent opeTaskReparent)
		{
			// Passes DbIntWn.Null as the root instead of the moved task's id.
			UpdateFromTask(DbIntWn.Null);
		}

		/// <summary>Структура элемента Combo, хранит вещи, связанные с этим объектом</summary>
		internal class ComboItem
		{
			/// <summary>Id of task in the combo</summary>
			internal DbIntWn RecordId { get; set; }
			/// <summary>Текстовое значение выводимое в комбо</summary>
			internal string DisplayValue { get; set; }

			/// <summary>
			/// The combo box shows the path as the item's text.
			/// </summary>
			public override string ToString()
			{
				return DisplayValue;
			}
		}
	}
}
