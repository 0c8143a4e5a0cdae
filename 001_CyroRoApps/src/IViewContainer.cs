namespace CyroRo.Apps
{
    /// <summary>
    /// Container of analytic views.
    /// </summary>
    internal interface IViewContainer
    {
        /// <summary>
        /// Each RegisterView call should be paired with UnregisterView for the same view.
        /// </summary>
        void RegisterView(IViewItem view);
        void UnregisterView(IViewItem view);
    }
}
