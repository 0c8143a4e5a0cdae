namespace CyroRo.Apps
{
    /// <summary>
    /// Commands for main menu actions.
    /// </summary>
    public enum MenuCommandId
    {
        // ===> Task-only commands. Regular task(s) selected.

        // Structure.
        CollapseAllTasks,
        ContainerTask,
        CopyStructure,
        DeleteTask,
        ExpandAllTasks,
        HiddenTask,
        ModifyTask,
        NewTask,
        NewWorkItemFromTask,
        PasteStructure,
        PinnedTask,
        FavouriteTask,
        RenameTask,
        ReparentTask,
        SortTask,

        // Work Items.
        StartTask,
        StartTaskCont,
        StopReviewTask,
        StopTask,

        // <=== Task-only commands

        // ===> Work-item-only commands

        NewWorkItem,
        NewWorkItemDate,
        NewWorkItemCont,
        ModifyWorkItem,
        ModifyWorkItems,
        DeleteWorkItem,
        DeleteWorkItems,
        DuplicateWorkItem,
        DuplicateWorkItemToday,

        // ===> Task and work item commands

        StartSameTask,
        StartSameTaskCont,

        // <=== Task and work item commands

        RestartWorkItem,
        CopyWorkItemsToClipboard,
        ModifyTaskFromWorkItem,

        // <=== Work-item-only commands.


        // ===> Context menu, Group Work Items.
        
        // Regular task(s) selected.
        GroupWiDuplicate,
        GroupWiModifyTask,

        // Restart, same task, null task, or nothing.
        GroupWiStart,
        // <=== Context menu, Group Work Items.


        ModifyTaskRibbon,
        /// <summary>
        /// Ribbon variants are separate ids from the same-named commands, so handlers can tell
        /// which source triggered them.
        /// </summary>
        ModifyWorkItemRibbon,
        DeleteWorkItemRibbon,
        GotoPeriodPrev,
        /// <summary>
        /// Members get implicit values by position; inserting mid-list shifts every later value, so
        /// add new commands at the end.
        /// </summary>
        GotoPeriodNext
    }
}
