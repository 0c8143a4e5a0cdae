namespace Soldetix.Auriga.Bs.Win32.Enum
{
  /// <summary>
  /// Window attributes set by DwmSetWindowAttribute (DWMWA_*).
  /// </summary>
  public enum DWM_ATTRIBUTE
  {
    FORCE_ICONIC_REPRESENTATION = 7,
    HAS_ICONIC_BITMAP = 10
  }
}
