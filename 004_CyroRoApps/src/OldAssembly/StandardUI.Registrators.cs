/*
 * Points StandardUI's static slots at the task, work-item, paste, clipboard and task-chooser
 * methods of concrete forms and helpers. Initialize must run before any caller goes through those
 * slots.
 */
using Soldetix.Auriga.Bs.Core.Collections;

namespace CyroRo.Apps.OldAssembly
{
	/// <summary>
	/// Registering UI commands into <see cref="StandardUI"/>.
	/// </summary>
	public static class FormRegistrator
	{
		/// <summary>Initializes this instance and registers commands.</summary>
		public static void Initialize()
		{
			// Creating, editing and sort-flag lookup for tasks.
			StandardUI.TaskCreateCls = FrmCreateTask.CreateOneTask;
			StandardUI.TaskEditCls = FrmTaskInfo.EditOneTask;
			StandardUI.TaskGetSortCls = SortTask.GetSortFlag;

			StandardUI.WorkItemAsModifyCls = FrmCreateChangeActivity.StartAsModify;
			StandardUI.WorkItemAsReviewCls = FrmCreateChangeActivity.StartAsReview;
			StandardUI.WorkItemAsDuplicateCls = FrmCreateChangeActivity.StartAsDuplicate;
			StandardUI.WorkItemAsDuplicateTodayCls = FrmCreateChangeActivity.StartAsDuplicateToday;
			// The by-task and by-date slots both take StartAsNew, and the compiler binds whichever
			// overload fits each slot's delegate type.
			StandardUI.WorkItemAsNewByTaskCls = FrmCreateChangeActivity.StartAsNew;
			StandardUI.WorkItemAsNewByDateCls = FrmCreateChangeActivity.StartAsNew;
			StandardUI.WorkItemAsNewContinuouslyCls = FrmCreateChangeActivity.StartAsContinued;
			StandardUI.WorkItemsAsModify = FrmModifyActivities.Start;

			StandardUI.PasteStructure = PasteStructureParamsForm.Execute;

			StandardUI.WorkItemGetCopyToClipboardCls = CopyWorkItemsToClipboardCls.GetMask;

			// Both task-picking slots go to TaskChooserCls, one for reparenting and one for plain
			// selection.
			StandardUI.ChooseReparentTask = TaskChooserCls.ChooseReparentTask;
			StandardUI.ChooseSelectTaskCls = TaskChooserCls.ChooseSelectTask;
		}
	}
}
