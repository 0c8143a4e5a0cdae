/*
 * Contract for database values: SQL type, null support and database-ready value.
 */
namespace Soldetix.Auriga.Db.Types {
  public interface IDbType {
    System.Data.SqlDbType SqlDbType { get; }
    bool SupportsNull { get; }
    object ValueDatabase { get; }
  }
}
