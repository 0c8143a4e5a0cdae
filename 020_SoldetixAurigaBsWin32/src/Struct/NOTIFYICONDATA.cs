using System;
using System.Runtime.InteropServices;
using Soldetix.Auriga.Bs.Win32.Enum;

namespace Soldetix.Auriga.Bs.Win32.Struct
{
  /// <summary>
  /// The native NOTIFYICONDATAA of Shell_NotifyIcon: an icon of the notification area, its tooltip
  /// and its balloon. The callers give cbSize as the 32-bit sizes of this ANSI form.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct NOTIFYICONDATA
  {
    public int cbSize;
    public IntPtr hwnd;
    public int uID;
    public NOTIFYICON_FLAG uFlags;
    public int uCallbackMessage;
    public IntPtr hIcon;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
    public string szTip;
    public int dwState;
    public int dwStateMask;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string szInfo;
    /// <summary>
    /// Balloon timeout in milliseconds, or the version for NIM_SETVERSION (a union).
    /// </summary>
    public int uTimeoutOrVersion;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
    public string szInfoTitle;
    public NOTIFYICON_INFO dwInfoFlags;
    public Guid guidItem;
    public IntPtr hBalloonIcon;
  }
}
