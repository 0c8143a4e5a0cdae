using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Soldetix.Auriga.Bs.Win32.Enum;
using Soldetix.Auriga.Bs.Win32.Struct;

namespace Soldetix.Auriga.Bs.Win32.Library
{
  /// <summary>
  /// Calls into user32: windows and their styles, messages, icons, keyboard and cursor.
  /// </summary>
  public static class LibUser32
  {
    private const string User32 = "user32.dll";
    private const int GA_ROOTOWNER = 3;

    /// <summary>
    /// Called for each window of an enumeration; returning false stops it.
    /// </summary>
    public delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

    public static IntPtr LoadIcon(ICON_IDI icon) => LoadIconW(IntPtr.Zero, (IntPtr) icon);

    /// <summary>
    /// Enumerates the top-level windows of the current thread. False if the callback stopped it
    /// (or the thread has no window).
    /// </summary>
    public static bool EnumThreadWindows(EnumWindowsProc callback)
      => EnumThreadWindows(AppDomain.GetCurrentThreadId(), callback, IntPtr.Zero);

    /// <summary>
    /// The cursor position in screen coordinates.
    /// </summary>
    public static POINT GetCursorPos()
    {
      GetCursorPos(out var point);
      return point;
    }

    /// <summary>
    /// True while the key is down (the high bit of GetKeyState).
    /// </summary>
    public static bool GetKeyStatePressed(VIRTUALKEY key) => (GetKeyState((int) key) & 0x8000) != 0;

    /// <summary>
    /// The owner at the top of the window's chain of owners.
    /// </summary>
    public static IntPtr GetTopLevelOwner(IntPtr hWnd) => GetAncestor(hWnd, GA_ROOTOWNER);

    public static WINDOW_STYLEX GetWindowExStyle(IntPtr hWnd) => (WINDOW_STYLEX) GetWindowLong(hWnd, WINDOW_LONG.GWL_EXSTYLE);

    public static int GetWindowLong(IntPtr hWnd, WINDOW_LONG index) => GetWindowLongW(hWnd, (int) index);

    public static int SetWindowLong(IntPtr hWnd, WINDOW_LONG index, int value) => SetWindowLongW(hWnd, (int) index, value);

    [DllImport(User32)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool IsIconic(IntPtr hWnd);

    [DllImport(User32)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool IsWindowVisible(IntPtr hWnd);

    /// <summary>
    /// Windows' WinForms follows a window that is shown or hidden here (WM_SHOWWINDOW), Mono's
    /// does not: under Mono a WinForms window is shown or hidden through its Visible.
    /// </summary>
    public static bool ShowWindow(IntPtr hWnd, SHOWWINDOW_STYLE cmdShow)
    {
      if (Type.GetType("Mono.Runtime") == null || !(Control.FromHandle(hWnd) is Control control))
        return ShowWindowNative(hWnd, cmdShow);
      bool wasVisible = control.Visible, visible = cmdShow != SHOWWINDOW_STYLE.SW_HIDE;
      control.Visible = visible;
      // The main form lets the first change after its start pass unseen (Application.Run's show on
      // Windows, which Mono does not make for a shown form), so a change not taken is made again.
      if (control.Visible != visible) control.Visible = visible;
      // Mono only unmaps a hidden window, which keeps a minimized one in the window manager.
      if (!visible) ShowWindowNative(hWnd, cmdShow);
      return wasVisible;
    }

    [DllImport(User32, EntryPoint = "ShowWindow")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool ShowWindowNative(IntPtr hWnd, SHOWWINDOW_STYLE cmdShow);

    [DllImport(User32, EntryPoint = "RegisterWindowMessageW", CharSet = CharSet.Unicode)]
    public static extern int RegisterWindowMessage(string name);

    [DllImport(User32, EntryPoint = "PostMessageW")]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool PostMessage(IntPtr hWnd, WMMESSAGE msg, IntPtr wParam, IntPtr lParam);

    [DllImport(User32, EntryPoint = "SendMessageW")]
    public static extern IntPtr SendMessage(IntPtr hWnd, WMMESSAGE msg, IntPtr wParam, IntPtr lParam);

    /// <summary>
    /// Brings the window to the foreground, which the hidden window of the notification area
    /// needs before it shows a menu.
    /// </summary>
    public static bool SetForegroundWindowEx(IntPtr hWnd) => SetForegroundWindow(hWnd);

    /// <summary>
    /// The name of the window's class, e.g. "#32770" for a dialog box.
    /// </summary>
    public static string GetClassName(IntPtr hWnd)
    {
      var name = new StringBuilder(256);
      GetClassNameW(hWnd, name, name.Capacity);
      return name.ToString();
    }

    [DllImport(User32, CharSet = CharSet.Unicode)]
    private static extern IntPtr LoadIconW(IntPtr hInstance, IntPtr iconName);

    [DllImport(User32)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool EnumThreadWindows(int threadId, EnumWindowsProc callback, IntPtr lParam);

    [DllImport(User32)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool GetCursorPos(out POINT point);

    [DllImport(User32)]
    private static extern short GetKeyState(int virtualKey);

    [DllImport(User32)]
    private static extern IntPtr GetAncestor(IntPtr hWnd, int flags);

    [DllImport(User32)]
    private static extern int GetWindowLongW(IntPtr hWnd, int index);

    [DllImport(User32)]
    private static extern int SetWindowLongW(IntPtr hWnd, int index, int value);

    [DllImport(User32)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool SetForegroundWindow(IntPtr hWnd);

    [DllImport(User32, CharSet = CharSet.Unicode)]
    private static extern int GetClassNameW(IntPtr hWnd, StringBuilder className, int maxCount);
  }
}
