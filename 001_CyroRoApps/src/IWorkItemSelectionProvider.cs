using CyroRo.Apps.Config.Specific;
using CyroRo.Server;
using Soldetix.Auriga.Bs.Core.Collections;
using System.Collections.Generic;


namespace CyroRo.Apps
{
    /// <summary>
    /// SingleSelection holds one item only, so check IsMultiSelection first when several may be
    /// selected.
    /// </summary>
    public interface IWorkItemSelectionProvider
    {
        // More than one item selected.
        bool IsMultiSelection { get; }

        // Real item if  selected; null otherwise.
        IDtoTask SingleSelection { get; }

        // List of the selected items (if any) or empty list (if none).
        IFrozenCollection<IDtoTask> GetMultiSelection();

        // Analysis period (week, etc).
        PolicyAnalysisPeriod GetAnalysisPeriod();

        // Return the number of items totally shown in the list.
        int GetItemsCount();

        /// <summary>
        /// Counts only selected items, unlike GetItemsCount, which counts every shown item.
        /// </summary>
        int GetSelectedItemsCount();
    }
}
