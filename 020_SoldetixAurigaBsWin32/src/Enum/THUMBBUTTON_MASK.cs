using System;

namespace Soldetix.Auriga.Bs.Win32.Enum
{
  /// <summary>
  /// Fields of THUMBBUTTON that are valid (THB_*).
  /// </summary>
  [Flags]
  public enum THUMBBUTTON_MASK
  {
    Bitmap = 0x01,
    Icon = 0x02,
    Tooltip = 0x04,
    Flags = 0x08
  }
}
