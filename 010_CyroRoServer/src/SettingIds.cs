/*
 * Names the setting row that holds the application's settings.
 */
namespace CyroRo.Server
{

  internal static class SettingIds
  {
    internal static readonly string AppSettings = "DEFAULT_SETTING";
  }
}
