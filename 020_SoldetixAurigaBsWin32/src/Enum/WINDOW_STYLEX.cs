using System;

namespace Soldetix.Auriga.Bs.Win32.Enum
{
  /// <summary>
  /// Extended window styles (WS_EX_*).
  /// </summary>
  [Flags]
  public enum WINDOW_STYLEX
  {
    None = 0,
    WS_EX_APPWINDOW = 0x00040000
  }
}
