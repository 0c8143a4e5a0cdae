namespace CyroRo.Apps
{
    /// <summary>
    /// Options of the task visibility in the task tree.
    /// </summary>
    public enum TaskTreeVisibility
    {
        /// <summary>
        /// Regular is the default value (0) for an unset visibility.
        /// </summary>
        Regular,      // Non-hidden task.
        FirstHidden,  // Hidden task
        All           // Non-hidden task with the hidden parent.
    }
}
