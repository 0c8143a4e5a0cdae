using System;
using System.Runtime.InteropServices;

namespace Soldetix.Auriga.Bs.Win32.Library
{
  /// <summary>
  /// Calls into uxtheme: the visual theme of a control.
  /// </summary>
  public static class LibUxTheme
  {
    /// <summary>
    /// Gives a list or tree view the look of the Explorer's.
    /// </summary>
    public static void SetWindowThemeExplorer(IntPtr hWnd) => SetWindowTheme(hWnd, "Explorer", null);

    [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
    private static extern int SetWindowTheme(IntPtr hWnd, string subAppName, string subIdList);
  }
}
