using CyroRo.Server;
using System;


namespace CyroRo.Apps
{
    /// <summary>
    /// Provider of the task selection info which supports event for selection change.
    /// </summary>
    public interface ITaskSelectionProviderEv : ITaskSelectionProvider
    {

        /// <summary>
        /// Occurs when selection of a task changes.
        /// </summary>
        event Action<TaskSelectionType, IDtoProject> SelectedTaskChanged;
    }
}
