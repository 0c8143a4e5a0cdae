namespace Soldetix.Auriga.Bs.Win32.Enum
{
  /// <summary>
  /// Commands of ShowWindow (SW_*).
  /// </summary>
  public enum SHOWWINDOW_STYLE
  {
    SW_HIDE = 0,
    SW_SHOW = 5
  }
}
