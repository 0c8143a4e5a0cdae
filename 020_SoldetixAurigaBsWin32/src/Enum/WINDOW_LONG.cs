namespace Soldetix.Auriga.Bs.Win32.Enum
{
  /// <summary>
  /// Values of a window read and written by GetWindowLong and SetWindowLong (GWL_*).
  /// </summary>
  public enum WINDOW_LONG
  {
    GWL_EXSTYLE = -20,
    GWL_STYLE = -16
  }
}
