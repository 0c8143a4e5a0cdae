namespace CyroRo.Apps
{
    /// <summary>
    /// Type of the selected task.
    /// </summary>
    public enum TaskSelectionType
    {
        /// <summary>
        /// None is the default value (0), so an unset selection reads as nothing selected.
        /// </summary>
        None,      // Nothing is selected in tasks list.
        RootTask,  // Root of the tree is selected.
        RegularTask // Any regular task is selected.
    }
}
