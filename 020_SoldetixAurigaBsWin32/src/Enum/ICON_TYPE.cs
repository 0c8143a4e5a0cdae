namespace Soldetix.Auriga.Bs.Win32.Enum
{
  /// <summary>
  /// Which of a window's icons WM_SETICON sets (ICON_*).
  /// </summary>
  public enum ICON_TYPE
  {
    ICONTYPE_BIG = 1
  }
}
