using Soldetix.Auriga.Db.Types;

namespace CyroRo.Apps
{
    /// <summary>
    /// Provider of the task selection info to be passed to some subwindows.
    /// </summary>
    public interface ITaskSelectionProviderSm
    {
        /// <summary>
        /// Id of the selected task.
        /// </summary>
        DbIntWn SelectedTaskId { get; }
    }
}
