/*
 * Holds one setting as an identifier paired with its value.
 */
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Server
{
    internal sealed class DtoSetting : IDtoSetting
    {
        public DbString Ident { get; set; }
        public DbString Value {get;set;}
    }
}
