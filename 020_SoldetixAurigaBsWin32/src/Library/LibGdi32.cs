using System;
using System.Runtime.InteropServices;

namespace Soldetix.Auriga.Bs.Win32.Library
{
  /// <summary>
  /// Calls into gdi32: the handles of GDI objects.
  /// </summary>
  public static class LibGdi32
  {
    /// <summary>
    /// Frees a GDI object, e.g. the handle of Bitmap.GetHbitmap.
    /// </summary>
    [DllImport("gdi32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool DeleteObject(IntPtr hObject);
  }
}
