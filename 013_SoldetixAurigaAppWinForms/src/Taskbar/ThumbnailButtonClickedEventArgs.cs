/*
 * Event data that carries the native handle of the window whose taskbar thumbnail button was
 * clicked.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Soldetix.Auriga.App.WinForms.Taskbar {
  [ExcludeFromCodeCoverage]
  public class ThumbnailButtonClickedEventArgs : EventArgs {
    public IntPtr Window { get; }

    public ThumbnailButtonClickedEventArgs(IntPtr windowHandle)
      => Window = windowHandle;
  } // ThumbnailButtonClickedEventArgs
}
