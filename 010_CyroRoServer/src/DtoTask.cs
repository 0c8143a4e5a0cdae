/*
 * Carries one task row, in which only the Id is limited to setting from inside this assembly.
 */
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Server
{
    internal sealed class DtoTask : IDtoTask
    {
        public DbIntWn Id { get; internal set; }
        public DbIntWn ProjectId { get; set; }
        public DbString Description { get; set; }
        public DbTimeWn Started {get; set; }
        public DbTimeWn Finished { get; set; }
        public DbDecimalWn Rate { get; set; }
        public DbBoolWn Invoiced { get; set; }
        public DbString Evidence { get; set; }
    }
}
