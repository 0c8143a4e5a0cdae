using System;

namespace Soldetix.Auriga.Bs.Win32.Enum
{
  /// <summary>
  /// Fields of NOTIFYICONDATA that are valid (NIF_*).
  /// </summary>
  [Flags]
  public enum NOTIFYICON_FLAG
  {
    message = 0x01,
    icon = 0x02,
    tip = 0x04,
    info = 0x10,
    showtip = 0x80
  }
}
