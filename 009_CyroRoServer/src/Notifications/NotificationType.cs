/*
 * Explicit values 0 to 16 keep each code fixed even if members are reordered; each value belongs
 * to exactly one notification class.
 */
namespace CyroRo.Server.Notifications {
	public enum NotificationType {
		DatabaseChanged		= 0,
		JobDeleted			= 1,
		JobStarted			= 2,
		JobStopped			= 3,
		TaskAdded			= 4,
		TaskChanged			= 5,
		TaskDeleted			= 6,
		TaskSorted			= 7,
		TasksPathsChanged	= 8,
		TaskReparent		= 9,
		TaskStructurePaste	= 10,
		WorkItemAdded		= 11,
		WorkItemUpdated		= 12,
		WorkItemDeleted		= 13,
		WorkItemsDeleted	= 14,
		WorkItemsRate		= 15,
		WorkItemUpdateMany	= 16,
	}
}
