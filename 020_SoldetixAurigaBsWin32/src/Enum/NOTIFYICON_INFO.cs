namespace Soldetix.Auriga.Bs.Win32.Enum
{
  /// <summary>
  /// Icon of a balloon notification (NIIF_*).
  /// </summary>
  public enum NOTIFYICON_INFO
  {
    none = 0,
    INFO = 1,
    WARNING = 2,
    ERROR = 3
  }
}
