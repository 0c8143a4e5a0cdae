namespace Soldetix.Auriga.Bs.Win32.Enum
{
  /// <summary>
  /// Predefined system icons (IDI_*).
  /// </summary>
  public enum ICON_IDI
  {
    QUESTION = 32514
  }
}
