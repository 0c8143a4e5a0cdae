namespace Soldetix.Auriga.Bs.Win32.Enum
{
  /// <summary>
  /// Actions of Shell_NotifyIcon (NIM_*).
  /// </summary>
  public enum NOTIFYICON_MESSAGE
  {
    ADD = 0,
    MODIFY = 1,
    DELETE = 2,
    SETVERSION = 4
  }
}
