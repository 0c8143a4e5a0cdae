namespace Soldetix.Auriga.Bs.Win32.Enum
{
  /// <summary>
  /// Behaviour version set by NIM_SETVERSION (NOTIFYICON_VERSION*).
  /// </summary>
  public enum NOTIFYICON_DATAVER
  {
    XP = 3,
    VISTA = 4
  }
}
