/*
 * Window message numbers that SendMessage and PostMessage take unchanged, so each value must equal
 * its native message number or the wrong message is sent.
 */
namespace Soldetix.Auriga.Bs.Win32.Enum
{
  /// <summary>
  /// Window messages (WM_*), with their native numbers.
  /// </summary>
  public enum WMMESSAGE
  {
    PAINT = 0x000F,
    CONTEXTMENU = 0x007B,
    SETICON = 0x0080,
    NCMOUSEFIRST = 0x00A0,
    NCMOUSELAST = 0x00AD,
    COMMAND = 0x0111,
    TIMER = 0x0113,
    SYSTIMER = 0x0118,
    MOUSEMOVE = 0x0200,
    LBUTTONDBLCLK = 0x0203,
    NCMOUSEHOVER = 0x02A0,
    MOUSEHOVER = 0x02A1,
    MOUSELEAVE = 0x02A3,
    DWMSENDICONICTHUMBNAIL = 0x0323,
    DWMSENDICONICLIVEPREVIEWBITMAP = 0x0326
  }
}
