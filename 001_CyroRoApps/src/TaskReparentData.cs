/*
 * Carries a validity flag and the new parent id for a task reparent.
 */
using CyroRo.Server;
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Apps
{
    public sealed class TaskReparentData
    {
        public bool             IsValid;
        public DbIntWn       NewParentId;
    }
}
