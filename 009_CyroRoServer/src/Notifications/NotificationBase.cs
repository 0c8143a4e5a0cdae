/*
 * Notification classes: an abstract base holding a NotificationType, plus one sealed class per
 * change kind carrying that change's data. NotificationCollector creates them. Each of the
 * seventeen NotificationType values is passed by exactly one class, so Type identifies the
 * concrete class. Every class sets all of its properties in its constructor and exposes only
 * private setters, so a notification's own members never change after creation.
 */
namespace CyroRo.Server.Notifications {
	/// <summary>
	/// The protected constructor means only subclasses can create one, each passing its own fixed
	/// type.
	/// </summary>
	public abstract class NotificationBase {
		public NotificationType Type { get; private set; }
		protected NotificationBase(NotificationType type) => Type = type;
	}

	// ============================================================================

	public sealed class OpeTaskAdded : NotificationBase {
		/// <summary>
		/// Holds the project exactly as passed to NotificationCollector.OpTaskAdded.
		/// </summary>
		public IDtoProject Task { get; private set; }
		public OpeTaskAdded(IDtoProject task) : base(NotificationType.TaskAdded) => Task = task;
	}

	public sealed class OpeTaskChanged : NotificationBase {
		public IDtoProject Task { get; private set; }
		public TaskChangedFields ChangedFields { get; private set; }

		/// <summary>
		/// ChangedFields is a TaskChangedFields bitmask; for example, a rename together with a rate
		/// change is Name|Rate, 128 + 1024 = 1152.
		/// </summary>
		public OpeTaskChanged(IDtoProject task, TaskChangedFields changedFields) : base(NotificationType.TaskChanged) {
			Task = task;
			ChangedFields = changedFields;
		}
	}

	/// <summary>
	/// Carries no payload; Type alone identifies the event.
	/// </summary>
	public sealed class OpeJobDeleted : NotificationBase {
		public OpeJobDeleted() : base(NotificationType.JobDeleted) {
		}
	}

	public sealed class OpeTasksPathsChanged : NotificationBase {
		public Soldetix.Auriga.Db.Types.DbIntWn RootTaskId { get; private set; }
		public OpeTasksPathsChanged(Soldetix.Auriga.Db.Types.DbIntWn rootTaskId) : base(NotificationType.TasksPathsChanged) => RootTaskId = rootTaskId;
	}

	public sealed class OpeTaskDeleted : NotificationBase {
		public Soldetix.Auriga.Db.Types.DbIntWn TaskId { get; private set; }
		public Soldetix.Auriga.Bs.Core.Collections.IFrozenCollection<Soldetix.Auriga.Db.Types.DbIntWn> TaskFamily { get; private set; }

		/// <summary>
		/// TaskFamily carries a frozen collection of ids alongside the single TaskId.
		/// </summary>
		public OpeTaskDeleted(Soldetix.Auriga.Db.Types.DbIntWn taskId, Soldetix.Auriga.Bs.Core.Collections.IFrozenCollection<Soldetix.Auriga.Db.Types.DbIntWn> taskFamily) : base(NotificationType.TaskDeleted) {
			TaskId = taskId;
			TaskFamily = taskFamily;
		}
	}

	public sealed class OpeTaskSorted : NotificationBase {
		public Soldetix.Auriga.Db.Types.DbIntWn SortRootId { get; private set; }
		public bool Recursive { get; private set; }

		/// <summary>
		/// Recursive is a plain bool here, whereas a sort request encodes recursion as
		/// ProjectSortOrder.RecursiveYes, bit 5 (32).
		/// </summary>
		public OpeTaskSorted(Soldetix.Auriga.Db.Types.DbIntWn sortRootId, bool recursive) : base(NotificationType.TaskSorted) {
			SortRootId = sortRootId;
			Recursive = recursive;
		}
	}

	public sealed class OpeJobStopped : NotificationBase {
		public IDtoRunning Job { get; private set; }
		public bool StartWillFollow { get; private set; }

		/// <summary>
		/// StartWillFollow records the caller's fStartWillFollow, telling whether a start follows
		/// this stop.
		/// </summary>
		public OpeJobStopped(IDtoRunning job, bool startWillFollow) : base(NotificationType.JobStopped) {
			Job = job;
			StartWillFollow = startWillFollow;
		}
	}

	public sealed class OpeJobStarted : NotificationBase {
		public IDtoRunning Job { get; private set; }
		public OpeJobStarted(IDtoRunning job) : base(NotificationType.JobStarted) => Job = job;
	}

	public sealed class OpeWorkItemAdded : NotificationBase {
		public IDtoTask Task { get; private set; }
		public OpeWorkItemAdded(IDtoTask task) : base(NotificationType.WorkItemAdded) => Task = task;
	}

	public sealed class OpeWorkItemUpdated : NotificationBase {
		public IDtoTask TaskOld { get; private set; }
		public IDtoTask TaskNew { get; private set; }

		/// <summary>
		/// Parameters come new then old, while the properties are declared old then new. A caller
		/// passing them the other way round swaps TaskOld and TaskNew.
		/// </summary>
		public OpeWorkItemUpdated(IDtoTask taskNew, IDtoTask taskOld) : base(NotificationType.WorkItemUpdated) {
			TaskNew = taskNew;
			TaskOld = taskOld;
		}
	}

	public sealed class OpeWorkItemDeleted : NotificationBase {
		public IDtoTask Task { get; private set; }
		public OpeWorkItemDeleted(IDtoTask task) : base(NotificationType.WorkItemDeleted) => Task = task;
	}

	public sealed class OpeWorkItemsDeleted : NotificationBase {
		public Soldetix.Auriga.Db.Types.DbIntWn[] WorkItemIds { get; private set; }
		/// <summary>
		/// The array is stored, not copied, so later changes to it by the caller show in the
		/// notification.
		/// </summary>
		public OpeWorkItemsDeleted(Soldetix.Auriga.Db.Types.DbIntWn[] workItemIds) : base(NotificationType.WorkItemsDeleted) => WorkItemIds = workItemIds;
	}

	public sealed class OpeWorkItemsRate : NotificationBase {
		public Soldetix.Auriga.Db.Types.DbIntWn TaskId { get; private set; }
		public OpeWorkItemsRate(Soldetix.Auriga.Db.Types.DbIntWn taskId) : base(NotificationType.WorkItemsRate) => TaskId = taskId;
	}

	public sealed class OpeWorkItemUpdateMany : NotificationBase {
		/// <summary>
		/// Like OpeJobDeleted, it carries nothing but its Type.
		/// </summary>
		public OpeWorkItemUpdateMany() : base(NotificationType.WorkItemUpdateMany) {
		}
	}

	public sealed class OpeDatabaseChanged : NotificationBase {
		public IDtoDatabase Database { get; private set; }
		public OpeDatabaseChanged(IDtoDatabase database) : base(NotificationType.DatabaseChanged) => Database = database;
	}

	public sealed class OpeTaskReparent : NotificationBase {
		public IDtoProject TaskMoved { get; private set; }
		public bool SetHidden { get; private set; }

		/// <summary>
		/// SetHidden travels with the moved project, whereas ILogicLayerProject.ChangeParent takes
		/// no hidden flag.
		/// </summary>
		public OpeTaskReparent(IDtoProject taskMoved, bool setHidden) : base(NotificationType.TaskReparent) {
			TaskMoved = taskMoved;
			SetHidden = setHidden;
		}
	}

	public sealed class OpeTaskStructurePaste : NotificationBase {
		public Soldetix.Auriga.Db.Types.DbIntWn TargetTaskId { get; private set; }

		public OpeTaskStructurePaste(Soldetix.Auriga.Db.Types.DbIntWn targetTaskId) : base(NotificationType.TaskStructurePaste) => TargetTaskId = targetTaskId;
	}
}
