using System;
using System.Runtime.InteropServices;
using Soldetix.Auriga.Bs.Win32.Enum;
using Soldetix.Auriga.Bs.Win32.Struct;

namespace Soldetix.Auriga.Bs.Win32.Library
{
  /// <summary>
  /// Calls into shell32: the icons of the notification area and the taskbar's list of buttons.
  /// </summary>
  public static class LibShell32
  {
    /// <summary>
    /// The shell's taskbar list (ITaskbarList3), in its vtable order; only the thumbnail toolbar
    /// methods are used, the others just hold their places. The toolbar calls give their HRESULT:
    /// they fail until the window's taskbar button exists.
    /// </summary>
    [ComImport, Guid("ea1afb91-9e28-4b86-90e9-9e9f8a5eefaf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITaskbarList3
    {
      [PreserveSig] int HrInit();
      void AddTab(IntPtr hwnd);
      void DeleteTab(IntPtr hwnd);
      void ActivateTab(IntPtr hwnd);
      void SetActiveAlt(IntPtr hwnd);
      void MarkFullscreenWindow(IntPtr hwnd, [MarshalAs(UnmanagedType.Bool)] bool fullscreen);
      void SetProgressValue(IntPtr hwnd, ulong completed, ulong total);
      void SetProgressState(IntPtr hwnd, int flags);
      void RegisterTab(IntPtr hwndTab, IntPtr hwndMdi);
      void UnregisterTab(IntPtr hwndTab);
      void SetTabOrder(IntPtr hwndTab, IntPtr hwndInsertBefore);
      void SetTabActive(IntPtr hwndTab, IntPtr hwndMdi, uint reserved);
      [PreserveSig] int ThumbBarAddButtons(IntPtr hwnd, uint count, [MarshalAs(UnmanagedType.LPArray)] THUMBBUTTON[] buttons);
      [PreserveSig] int ThumbBarUpdateButtons(IntPtr hwnd, uint count, [MarshalAs(UnmanagedType.LPArray)] THUMBBUTTON[] buttons);
    }

    private static readonly Guid ClsidTaskbarList = new Guid("56FDF344-FD6D-11d0-958A-006097C9A090");

    /// <summary>
    /// A new taskbar list, or null if the shell does not give one.
    /// </summary>
    public static ITaskbarList3 CreateTaskbarList()
    {
      var taskbarList = (ITaskbarList3) Activator.CreateInstance(Type.GetTypeFromCLSID(ClsidTaskbarList));
      return taskbarList.HrInit() == 0 ? taskbarList : null;
    }

    /// <summary>
    /// Adds, modifies or deletes an icon of the notification area.
    /// </summary>
    public static bool Shell_NotifyIcon(NOTIFYICON_MESSAGE message, ref NOTIFYICONDATA data) => Shell_NotifyIconA(message, ref data);

    [DllImport("shell32.dll", CharSet = CharSet.Ansi)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool Shell_NotifyIconA(NOTIFYICON_MESSAGE message, ref NOTIFYICONDATA data);
  }
}
