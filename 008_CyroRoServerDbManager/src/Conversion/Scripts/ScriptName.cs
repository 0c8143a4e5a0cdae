/*
 * Names one database creation script followed by an ordered series of conversion scripts.
 */
namespace CyroRo.Server.DbManager.Conversion.Scripts {
  internal enum ScriptName {
    CreateDatabase,

    Convert1520,
    Convert1600,
    Convert1700,
    Convert4100,
    Convert4200,
    Convert5000,
    Convert5100,
    Convert5200,
    Convert5200A
  }
}
