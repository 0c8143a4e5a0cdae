/*
 * Holds identifying data about a database: its version text, an identifier string, and a GUID.
 */
namespace CyroRo.Server
{
    internal sealed class DtoDatabase : IDtoDatabase
    {
        public string DbVersion { get; internal set; }
        public string DbSid { get; internal set; }
        public System.Guid DbGuid { get; internal set; }
    }
}
