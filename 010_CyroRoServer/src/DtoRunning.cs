/*
 * Carries the values of one running entry for a project, and only code inside this assembly can
 * set them.
 */
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Server
{
    internal sealed class DtoRunning : IDtoRunning
    {
        public DbIntWn ProjectId { get; internal set; }
        public DbTimeWn Started { get; internal set; }
        public DbString Description { get; internal set; }
        public DbString Evidence { get; internal set; }
        public DbDecimalWn Rate { get; internal set; }
        public DbBoolWn Invoiced { get; internal set; }
    }
}
