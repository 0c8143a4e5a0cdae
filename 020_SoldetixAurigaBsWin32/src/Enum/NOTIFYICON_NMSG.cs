namespace Soldetix.Auriga.Bs.Win32.Enum
{
  /// <summary>
  /// Balloon events the shell sends in place of a mouse message (NIN_*).
  /// </summary>
  public enum NOTIFYICON_NMSG
  {
    BALLOON_APP_HIDE = 0x403,
    BALLOON_CLOSE_BUTTON = 0x404,
    BALLOON_USER_CLICK = 0x405,
    BALLOON_HIDE_REQ = 0x407
  }
}
