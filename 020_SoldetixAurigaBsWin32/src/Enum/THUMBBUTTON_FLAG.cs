using System;

namespace Soldetix.Auriga.Bs.Win32.Enum
{
  /// <summary>
  /// State of a taskbar thumbnail button (THBF_*).
  /// </summary>
  [Flags]
  public enum THUMBBUTTON_FLAG
  {
    Enabled = 0x00,
    Disabled = 0x01,
    DismissOnClick = 0x02,
    NoBackground = 0x04,
    Hidden = 0x08,
    NonInteractive = 0x10
  }
}
