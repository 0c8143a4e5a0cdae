namespace CyroRo.Apps
{
    /// <summary>
    /// Overall UI provider for shared objects, params and actions.
    /// </summary>
    public interface IUIProvider
    {
        /// <summary>
        /// UI-object providing members for the task selection.
        /// </summary>
        ITaskSelectionProvider GetTaskSelectionProvider();

        /// <summary>
        /// UI-object providing members for the work item selection.
        /// </summary>
        IWorkItemSelectionProvider GetWorkItemSelectionProvider();

        /// <summary>
        /// Return a feature provider object of the required type.
        /// </summary>
        /// <typeparam name="TFeature">The type of window feature of interest.</typeparam>
        /// <returns>The provider of a specified type, if available. Null otherwise.</returns>
        TFeature GetUIFeature<TFeature>() where TFeature : class;
    }
}
