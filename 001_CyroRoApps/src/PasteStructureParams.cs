/*
 * Carries the source and target task ids, the paste policy, and the OutSuffix and OutRootName
 * strings for a structure paste.
 */
using Belsavo.Apps.Defs.UI;
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Apps
{
    public sealed class PasteStructureParams
    {
        public DbIntWn SourceTaskId;
        public DbIntWn TargetTaskId;
        public PolicyPasteStructure Policy;
        public string OutSuffix;
        public string OutRootName;
    }
}
