/*
 * Collects notifications, in call order, into one list. Each Op method wraps its arguments in the
 * matching Ope class from CyroRo.Server.Notifications and appends it, and the list is read through
 * Notifications.
 */
namespace CyroRo.Server {
	using System.Collections.Generic;

	using Soldetix.Auriga.Db.Types;
	using Soldetix.Auriga.Bs.Core.Collections;
	using CyroRo.Server.Notifications;

	public sealed class NotificationCollector {
		/// <summary>
		/// The setter is private, but the List itself is handed out, so readers can still add,
		/// remove or clear entries.
		/// </summary>
		public List<NotificationBase> Notifications { get; private set; }

 		/// <summary>
 		/// The constructor is private, so instances come only from MakeInstance, each starting with
 		/// an empty list.
 		/// </summary>
 		private NotificationCollector() => Notifications = new List<NotificationBase>();
		public static NotificationCollector MakeInstance() => new NotificationCollector();

		void Add(NotificationBase notificationItem) => Notifications.Add(notificationItem);

		public void OpTaskAdded(IDtoProject task) => Add(new OpeTaskAdded(task));
		public void OpTaskChanged(IDtoProject task, TaskChangedFields taskChangedFields) => Add(new OpeTaskChanged(task, taskChangedFields));
		public void OpJobDeleted() => Add(new OpeJobDeleted());
		public void OpTasksPathsChanged(DbIntWn rootTaskId) => Add(new OpeTasksPathsChanged(rootTaskId));
		public void OpTaskDeleted(DbIntWn taskId, IFrozenCollection<DbIntWn> taskFamily) => Add(new OpeTaskDeleted(taskId, taskFamily));
		public void OpTaskSorted(DbIntWn sortRootId, bool recursive) => Add(new OpeTaskSorted(sortRootId, recursive));
		public void OpTaskReparent(IDtoProject taskMoved, bool setHidden) => Add(new OpeTaskReparent(taskMoved, setHidden));
		public void OpTaskStructurePaste(DbIntWn targetTaskId) => Add(new OpeTaskStructurePaste(targetTaskId));

		public void OpJobStopped(IDtoRunning job, bool fStartWillFollow) => Add(new OpeJobStopped(job, fStartWillFollow));
		public void OpJobStarted(IDtoRunning job) => Add(new OpeJobStarted(job));

		public void OpWorkItemAdded(IDtoTask dtoTask) => Add(new OpeWorkItemAdded(dtoTask));
		/// <summary>
		/// The arguments go on in the new-then-old order that the OpeWorkItemUpdated constructor
		/// expects.
		/// </summary>
		public void OpWorkItemUpdated(IDtoTask dtoTaskNew, IDtoTask dtoTaskOld) => Add(new OpeWorkItemUpdated(dtoTaskNew, dtoTaskOld));
		public void OpWorkItemDeleted(IDtoTask dtoTask) => Add(new OpeWorkItemDeleted(dtoTask));
		public void OpWorkItemsDeleted(DbIntWn[] workItemIds) => Add(new OpeWorkItemsDeleted(workItemIds));
		public void OpWorkItemsRate(DbIntWn taskId) => Add(new OpeWorkItemsRate(taskId));
		public void OpWorkItemUpdateMany() => Add(new OpeWorkItemUpdateMany());

		public void OpDatabaseChanged(IDtoDatabase dtoDatabase) => Add(new OpeDatabaseChanged(dtoDatabase));
	}
}
