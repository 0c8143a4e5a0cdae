namespace CyroRo.Apps
{
    /// <summary>
    /// Visibility statuses of the task in tasks tree.
    /// </summary>
    public enum TaskVisibilityStatus
    {
        /// <summary>
        /// Regular visible task.
        /// </summary>
        Visible,

        /// <summary>
        /// Hidden explicitly (by the corresponding property).
        /// </summary>
        FirstHidden,

        /// <summary>
        /// Hidden implicitly because of the hidden parent.
        /// </summary>
        DeepHidden
    }
}
