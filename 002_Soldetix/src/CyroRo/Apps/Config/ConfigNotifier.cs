#region using claus

using System.Collections;
using System.Collections.Generic;

using Soldetix.Auriga.Bs.Core;

#endregion

namespace CyroRo.Apps.Config
{
	/// <summary>
	/// Purpose: store & execute functions which are activated by Configure Me dialog.
	/// 
	/// The pattern is this:
	///		1. while locked, each notified function is only registered; it is run once
	///		when Unlock() is called.
	///		2. the echo list is ordered, which means the echo functions
	///		will be activated in a pre-set sequence.
	/// 
	/// The notification needs to be paired with the related Lock() and Unlock() methods.
	/// </summary>
	internal sealed class ConfigNotifier
	{
		/// <summary>
		/// Values run from MinId without gaps, and Unlock walks every value from MinId up to MaxId,
		/// so a new option must be inserted before MaxId and given an entry in actionMapper.
		/// </summary>
		internal enum Id
		{
			/// <summary>
			/// DurFmtTasks shares 0 with MinId.
			/// </summary>
			MinId = 0,

			DurFmtTasks = MinId,
			DurFmtWorkItems,
			DurFmtWorkItemsSts,
			DurFmtWorkItemsPanel,
			DurFmtTaskController,
			DropDownPickersInTasks,
			DropDownPickersInWorkItems,
			LanguageCultureForDates,
			LanguageCultureForCurrencies,
			NotificationSettings,
			NumberOfRecentDatabases,
			TaskbarPresenceConfigured,
			TaskCreateTimeShownInStatus,
			TimeQuantumDefinition,
			MaintainMenuStartContinuously,
			MaintainQuickTasks,
			AutomaticUpdates,
			WorkItemColumns,
			DatabasePresentation,
			AdvancedThumbnailPreview,
			WiShowTotalsPanel,
			PolicyIconDoubleClick,
			CompilationInfoInTitle,
			AdjacentTaskMinutes,

			/// <summary>
			/// MaxId is the count of real ids and sizes the pending array; it has no handler, and
			/// notifying it while locked indexes past the array's end.
			/// </summary>
			MaxId,
		}

		// mapper -- (Id / Echo Action)
		private static readonly Dictionary<Id, System.Action> actionMapper
			= new Dictionary<Id, System.Action>();

		/// <summary>
		/// Null means unlocked and Notify runs the handler at once; non-null holds one bit per Id
		/// for the current batch.
		/// </summary>
		private BitArray lockedArray; // pending notifications while locked

		// Static Constructor
		static ConfigNotifier()
		{
			actionMapper.Add(Id.DurFmtTasks, CoreEvents.Settings.Rs_DurFmtTasks);
			actionMapper.Add(Id.DurFmtWorkItems, CoreEvents.Settings.Rs_DurFmtWorkItems);
			actionMapper.Add(Id.DurFmtWorkItemsSts, CoreEvents.Settings.Rs_DurFmtWorkItemsSts);
			actionMapper.Add(Id.DurFmtWorkItemsPanel, CoreEvents.Settings.Rs_DurFmtWorkItemsPanel);
			actionMapper.Add(Id.DurFmtTaskController, CoreEvents.Settings.Rs_DurFmtTaskController);
			actionMapper.Add(Id.DropDownPickersInTasks, CoreEvents.Settings.Rs_DropDownPickersInTasks);
			actionMapper.Add(Id.DropDownPickersInWorkItems, CoreEvents.Settings.Rs_DropDownPickersInWorkItems);
			actionMapper.Add(Id.LanguageCultureForDates, CoreEvents.Settings.Rs_LanguageCultureForDates);
			actionMapper.Add(Id.LanguageCultureForCurrencies, CoreEvents.Settings.Rs_LanguageCultureForCurrencies);
			actionMapper.Add(Id.NotificationSettings, CoreEvents.Settings.Rs_NotificationSettings);
			actionMapper.Add(Id.NumberOfRecentDatabases, CoreEvents.Settings.Rs_NumberOfRecentDatabases);
			actionMapper.Add(Id.TaskbarPresenceConfigured, CoreEvents.Settings.Rs_TaskbarPresenceConfigured);
			actionMapper.Add(Id.TaskCreateTimeShownInStatus, CoreEvents.Settings.Rs_TaskCreateTimeShownInStatus);
			actionMapper.Add(Id.TimeQuantumDefinition, CoreEvents.Settings.Rs_TimeQuantumDefinition);
			actionMapper.Add(Id.MaintainMenuStartContinuously, CoreEvents.Settings.Rs_MaintainMenuStartContinuously);
			actionMapper.Add(Id.MaintainQuickTasks, CoreEvents.Settings.Rs_MaintainQuickTasks);
			actionMapper.Add(Id.AutomaticUpdates, CoreEvents.Settings.Rs_AutomaticUpdates);
			actionMapper.Add(Id.WorkItemColumns, CoreEvents.Settings.Rs_WorkItemColumns);
			actionMapper.Add(Id.DatabasePresentation, CoreEvents.Settings.Rs_DbPresentation);
			actionMapper.Add(Id.AdvancedThumbnailPreview, CoreEvents.Settings.Rs_ThumbnailPreview);
			actionMapper.Add(Id.WiShowTotalsPanel, CoreEvents.Settings.Rs_WiShowTotalsPanel);
			actionMapper.Add(Id.PolicyIconDoubleClick, CoreEvents.Settings.Rs_PolicyIconDoubleClick);
			actionMapper.Add(Id.CompilationInfoInTitle, CoreEvents.Settings.Rs_CompilationInfoInTitle);
			actionMapper.Add(Id.AdjacentTaskMinutes, CoreEvents.Settings.Rs_AdjacentTaskMinutes);
		}

		/// <summary>
		/// While locked, repeated notifications of the same id set the same bit, so its handler
		/// runs only once at Unlock.
		/// </summary>
		internal void Notify(Id id)
		{
			if (lockedArray != null)
			{
				// register in an array
				lockedArray[(int)id] = true;
			}
			else
				Execute(id);
		}

		private void Execute(Id id)
		{
			// An id without a mapped handler throws instead of being skipped silently.
			if (!actionMapper.ContainsKey(id))
				throw ExceptionFactory.ConfigNotifier_UnknownId(id);

			actionMapper[id]();
		}

		/// <summary>
		/// Lock calls cannot nest: a second Lock before Unlock throws.
		/// </summary>
		internal void Lock()
		{
			if (lockedArray != null)
				throw CheckPoint.VariableIsNotNull(@"lockedArray");

			lockedArray = new BitArray((int)Id.MaxId);
		}

		/// <summary>
		/// Pending handlers run in Id order, not in the order they were notified.
		/// </summary>
		internal void Unlock()
		{
			if (lockedArray == null)
				throw CheckPoint.VariableIsNull(@"lockedArray");

			// The finally clears the lock even when a handler throws, so handlers after the
			// failing one are dropped and the next Lock still succeeds.
			try
			{
				// walk array from front to tail
				for (Id id = Id.MinId; id < Id.MaxId; id++)
				{
					if (lockedArray[(int)id])
						Execute(id);
				}
			}
			finally
			{
				// release the locked status
				lockedArray = null;
			}
		}
	}
}
