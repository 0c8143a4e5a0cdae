using System;
using System.Runtime.InteropServices;
using Soldetix.Auriga.Bs.Win32.Enum;

namespace Soldetix.Auriga.Bs.Win32.Struct
{
  /// <summary>
  /// The native THUMBBUTTON: a button of the toolbar in a window's taskbar thumbnail.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
  public struct THUMBBUTTON
  {
    public THUMBBUTTON_MASK Mask;
    public uint Id;
    public uint Bitmap;
    public IntPtr Icon;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string Tip;
    public THUMBBUTTON_FLAG Flags;
  }
}
