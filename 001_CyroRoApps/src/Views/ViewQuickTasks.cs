/*
 * Keeps a sorted cache of the user's favourite tasks for quick-start buttons and tray menus, and
 * keeps it in step with task notifications. AutoInitialize builds the cache in full, or the first
 * notification builds it if it is still null. After that, notifications patch it one entry at a
 * time through UpdateCache, which re-sorts only the entry it touched. Each patch reports the
 * lowest changed index through QtChanged, so listeners can rebuild from that slot onward;
 * Int32.MaxValue means nothing moved and is never raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using CyroRo.Apps.Extensions;
using CyroRo.Server;
using CyroRo.Server.Notifications;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Collections;
using Soldetix.Auriga.Bs.Tools.Extensions;
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Apps.Views
{
	public sealed class ViewQuickTasks : ViewBase
	{
		public const int MaxFavButtons = 8;
		public const int MaxFavMenus = 8;

		private List<FavProject> _favProjectsCache;

		internal event Action<int> QtChanged;

		private void DetachEvents()
		{
			QtChanged = null;
		}

		private void OnQtChanged(int maxIndex)
		{
			if (QtChanged == null || maxIndex == Int32.MaxValue)
				return;

			QtChanged(maxIndex);
		}

		protected override void DestroyData()
		{
			DetachEvents();
			_favProjectsCache = null;
		}

		internal ViewQuickTasks() : base(true)
		{
			DestroyData();
		}

		protected override void AutoInitialize()
		{
			InitCache(true);
		}

		/// <summary>
		/// Rebuilds the list from the task store when it is null or force is set, then sorts it
		/// with FavProject.CompareTo; returns true only when a rebuild happened.
		/// </summary>
		private bool InitCache(bool force)
		{
			if (_favProjectsCache != null && !force)
				return false;

			_favProjectsCache = new List<FavProject>(ClientCtx.VTasks.EnumerateFavouriteTasks().Select(CreateFavProject));
			_favProjectsCache.Sort();
			return true;
		}

		[NotNull]
		private static FavProject CreateFavProject([NotNull] IDtoProject project)
		{
			return new FavProject(project);
		}

		[NotNull]
		public IEnumerable<FavProject> GetAll(int maxCount)
		{
			// Because this is an iterator, this runs only when enumeration starts; a null cache or
			// a maxCount of 0 or less yields nothing.
			EnsureLinked();

			if (_favProjectsCache == null)
				yield break;

			for (int index = 0; index < Math.Min(maxCount, _favProjectsCache.Count); index++)
			{
				yield return _favProjectsCache[index];
			}
		}

		public void StartTask(int numerSlotu, bool fSysTrayMenu)
		{
			EnsureLinked();

			if (_favProjectsCache == null)
				return;

			// A slot past the end of the cache is ignored, so a button whose favourite was just
			// removed does nothing.
			if (numerSlotu >= _favProjectsCache.Count)
				return;

			if (fSysTrayMenu)
				StandardOperations.Project.StartFromSysTray(_favProjectsCache[numerSlotu].ID, false);
			else
				StandardOperations.Project.StartFromJobPad(_favProjectsCache[numerSlotu].ID);
		}

		/// <summary>
		/// If the cache was still null, building it already includes the incoming change, so
		/// listeners refresh from index 0 and the caller stops there.
		/// </summary>
		private bool FullyRefreshed()
		{
			if (InitCache(false))
			{
				OnQtChanged(0);
				return true;
			}

			return false;
		}

		private void AddOrUpdateProjectInCache([CanBeNull] IDtoProject task)
		{
			if (FullyRefreshed()) return;	// quick exit

			OnQtChanged(UpdateCache(task.Id, task));
		}

		private void UpdateFamilyInCache(DbIntWn taskId)
		{
			if (FullyRefreshed()) return;	// quick exit

			// Patches each child in turn and keeps the smallest returned index; seeded with
			// Int32.MaxValue, a family with no changes raises no event.
			OnQtChanged(ClientCtx.VTasks.EnumerateTaskChildren(taskId).Aggregate(Int32.MaxValue, (int aggr, IDtoProject project) => Math.Min(aggr, UpdateCache(project.Id, project))));
		}

		private void RemoveFamilyFromCache([NotNull] IFrozenCollection<DbIntWn> taskFamily)
		{
			if (FullyRefreshed()) return;	// quick exit

			// Every member is treated as deleted, so no task lookup is made; for example, removals
			// at indexes 4 and 2 report 2.
			OnQtChanged(taskFamily.Aggregate(Int32.MaxValue, (int aggr, DbIntWn taskId) => Math.Min(aggr, UpdateCache(taskId, null, true))));
		}

		private int FindByProjectId(DbIntWn projectid)
		{
			return _favProjectsCache.FindIndex(fav => fav.ID == projectid);
		}

		/// <summary>
		/// Returns the lowest index whose slot changed, or Int32.MaxValue when the project was
		/// neither cached nor a favourite. A deleted or no longer favourite project is dropped and
		/// its old index returned; a favourite one is replaced in place or appended, then moved to
		/// its sorted position.
		/// </summary>
		private int UpdateCache(DbIntWn projectId, [CanBeNull] IDtoProject project, bool deleted = false)
		{
			if (project == null && !deleted)
				project = ClientCtx.VTasks.GetTask(projectId);

			if (deleted || project.Favourite != ProjectFavourite.Favourite)
			{
				int oldIndex = FindByProjectId(projectId);

				if (oldIndex < 0)
					return Int32.MaxValue;

				_favProjectsCache.RemoveAt(oldIndex);
				return oldIndex;
			}

			// still favorite

			if (project.Favourite == ProjectFavourite.Favourite)
			{
				int oldIndex = FindByProjectId(projectId);

				if (oldIndex >= 0)
				{
					_favProjectsCache[oldIndex] = CreateFavProject(project);
				}
				else
				{
					_favProjectsCache.Add(CreateFavProject(project));
					oldIndex = _favProjectsCache.Count - 1;
				}

				return UpdateCacheResortElem(oldIndex);
			}

			return Int32.MaxValue;
		}

		/// <summary>
		/// Moves one element up or down to its sorted place and relies on the rest of the list
		/// already being sorted. Returns the lower of its start and end positions: with [A, C, D]
		/// and B appended at 3, B swaps down to 1 and 1 is returned; an element moving down from 1
		/// to 3 also returns 1.
		/// </summary>
		private int UpdateCacheResortElem(int index)
		{
			int retval = index;
			while (index > 0 && _favProjectsCache[index - 1].CompareTo(_favProjectsCache[index]) > 0)
			{
				_favProjectsCache.Swap(index, index - 1);
				index--;
			}
			if (index != retval)
				return index;

			while (index < _favProjectsCache.Count - 1 && _favProjectsCache[index].CompareTo(_favProjectsCache[index + 1]) > 0)
			{
				_favProjectsCache.Swap(index, index + 1);
				index++;
			}
			return retval;
		}

		protected override void OnOpeTaskAdded(OpeTaskAdded iOpeTaskAdded)
		{
			AddOrUpdateProjectInCache(iOpeTaskAdded.Task);
		}

		protected override void OnOpeTaskChanged(OpeTaskChanged iOpeTaskChanged)
		{
			AddOrUpdateProjectInCache(iOpeTaskChanged.Task);
		}

		protected override void OnOpeTaskReparent(OpeTaskReparent opeTaskReparent)
		{
			UpdateFamilyInCache(opeTaskReparent.TaskMoved.Id);
		}

		protected override void OnOpeTasksPathsChanged(OpeTasksPathsChanged iOpeTasksPathsChanged)
		{
			UpdateFamilyInCache(iOpeTasksPathsChanged.RootTaskId);
		}

		protected override void OnOpeTaskDeleted(OpeTaskDeleted iOpeTaskDeleted)
		{
			RemoveFamilyFromCache(iOpeTaskDeleted.TaskFamily);
		}

		public class FavProject : IComparable<FavProject>
		{
			/// <summary>
			/// Sort group: 0 for a task with a nickname, 1 for a task with no nickname and no
			/// parent, 2 for all others; lower groups come first.
			/// </summary>
			private readonly int _orgType;
			public DbIntWn ID;
			public string NameInMenu;
			public string ButtonTooltip;

			public FavProject([NotNull] IDtoProject project)
			{
				ID = project.Id;

				if (project.Nickname.IsNotNull)
					_orgType = 0;	// top-level
				else if (project.ParentId.IsNull)
					_orgType = 1;	// pure top-level
				else
					_orgType = 2;	// rest

				string fullname = ClientCtx.VTasks.GetTaskFullName(project.Id).Path;
				ButtonTooltip = fullname;
				NameInMenu = GetMenuName(project, fullname);
			}

			/// <summary>
			/// A nicknamed task shows its nickname after a marker. A task whose name equals its
			/// full path gets "/ ", and a deeper task gets "... / " before its own name.
			/// </summary>
			private static string GetMenuName([NotNull] IDtoProject project, string fullname)
			{
				if (project.Nickname.IsNotNull)
					return "♦ " + project.Nickname.ValueNative;

				if (project.Name == (DbString)fullname)
					return "/ " + project.Name.ValueNative;

				return "... / " + project.Name.ValueNative;
			}

			/// <summary>
			/// Orders by group, then by menu text with ordinal comparison, so the order does not
			/// depend on culture.
			/// </summary>
			public int CompareTo(FavProject other)
			{
				if (other == null)
					throw CheckPoint.VariableIsNull("other");

				if (_orgType != other._orgType)
					return _orgType.CompareTo(other._orgType);

				return String.Compare(NameInMenu, other.NameInMenu, StringComparison.Ordinal);
			}
		}
	}
}
