using System;
using System.Runtime.InteropServices;
using Soldetix.Auriga.Bs.Win32.Enum;

namespace Soldetix.Auriga.Bs.Win32.Library
{
  /// <summary>
  /// Calls into dwmapi: the bitmaps the taskbar shows for a window's thumbnail and live preview.
  /// </summary>
  public static class LibDwmApi
  {
    private const string DwmApi = "dwmapi.dll";

    public static void SetWindowAttribute(IntPtr hWnd, DWM_ATTRIBUTE attribute, bool value)
    {
      var native = value ? 1 : 0;
      Marshal.ThrowExceptionForHR(DwmSetWindowAttribute(hWnd, attribute, ref native, sizeof(int)));
    }

    public static void SetIconicThumbnail(IntPtr hWnd, IntPtr hBitmap) => Marshal.ThrowExceptionForHR(DwmSetIconicThumbnail(hWnd, hBitmap, 0));

    public static void SetIconicLivePreviewBitmap(IntPtr hWnd, IntPtr hBitmap) => Marshal.ThrowExceptionForHR(DwmSetIconicLivePreviewBitmap(hWnd, hBitmap, IntPtr.Zero, 0));

    /// <summary>
    /// Asks for new bitmaps; the taskbar sends its requests when it next shows them.
    /// </summary>
    public static void InvalidateIconicBitmaps(IntPtr hWnd) => DwmInvalidateIconicBitmaps(hWnd);

    [DllImport(DwmApi)]
    private static extern int DwmSetWindowAttribute(IntPtr hWnd, DWM_ATTRIBUTE attribute, ref int value, int size);

    [DllImport(DwmApi)]
    private static extern int DwmSetIconicThumbnail(IntPtr hWnd, IntPtr hBitmap, int flags);

    [DllImport(DwmApi)]
    private static extern int DwmSetIconicLivePreviewBitmap(IntPtr hWnd, IntPtr hBitmap, IntPtr clientOrigin, int flags);

    [DllImport(DwmApi)]
    private static extern int DwmInvalidateIconicBitmaps(IntPtr hWnd);
  }
}
