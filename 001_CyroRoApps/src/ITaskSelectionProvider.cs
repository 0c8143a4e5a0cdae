using CyroRo.Server;

namespace CyroRo.Apps
{
    /// <summary>
    /// Provider of the task selection info.
    /// </summary>
    public interface ITaskSelectionProvider
    {
        /// <summary>
        /// Type of the selected task.
        /// </summary>
        TaskSelectionType TaskSelectionType { get; }

        /// <summary>
        /// Selected task.
        /// </summary>
        IDtoProject SelectedTask { get; }

        /// <summary>
        /// Visibility of the parent tree item of the selected task.
        /// </summary>
        TaskTreeVisibility TTVisibility { get; }

        // Reparent in multiselecion context, show reparent reverse commands for selected tasks.
        // True if selected subtasks.
        bool HasSelectedChildren { get; }

        // Deselect combined task.
        // Parent task of the selection.
        IDtoProject ParentOfSelectedTask { get; }
    }
}
