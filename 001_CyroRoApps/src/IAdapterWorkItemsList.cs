using CyroRo.Apps.Config.Specific;

namespace CyroRo.Apps
{
    /// <summary>
    /// Aggregates members of adapter interfaces to the period and items lists.
    /// </summary>
    public interface IAdapterWorkItemsList : ICopyToClipboardCommand, IWorkItemSelectionProvider
    {
        /// <summary>
        /// Property form of the period; implementers also supply it through GetAnalysisPeriod() of
        /// IWorkItemSelectionProvider.
        /// </summary>
        PolicyAnalysisPeriod AnalysisPeriod { get; }
    }
}
