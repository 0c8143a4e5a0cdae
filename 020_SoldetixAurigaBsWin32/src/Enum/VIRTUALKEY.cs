namespace Soldetix.Auriga.Bs.Win32.Enum
{
  /// <summary>
  /// Virtual-key codes (VK_*).
  /// </summary>
  public enum VIRTUALKEY
  {
    VK_CONTROL = 0x11
  }
}
