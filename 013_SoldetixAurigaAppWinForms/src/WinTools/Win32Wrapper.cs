/*
 * Wraps user32 calls for windows: spotting a system dialog box by its class name, setting a
 * window's big icon by message, and changing style bits by reading the window long, adding and
 * removing bits, then writing it back.
 */
using System;
using Soldetix.Auriga.Bs.Win32.Enum;
using Soldetix.Auriga.Bs.Win32.Library;

namespace Soldetix.Auriga.App.WinForms.WinTools
{
    /// <summary>
    /// Small window operations built on user32.
    /// </summary>
    public static class Win32Wrapper
    {
        /// <summary>
        /// The window class of the system's dialog boxes (message boxes, common dialogs).
        /// </summary>
        private const string DialogClassName = "#32770";

        public static bool IsDialog(IntPtr hWnd) => LibUser32.GetClassName(hWnd) == DialogClassName;

        public static void SetIcon(IntPtr hWnd, ICON_TYPE iconType, IntPtr hIcon)
            => LibUser32.SendMessage(hWnd, WMMESSAGE.SETICON, (IntPtr) iconType, hIcon);

        public static void ChangeWindowExStyle(IntPtr hWnd, WINDOW_STYLEX set, WINDOW_STYLEX clear)
            => ChangeWindowLong(hWnd, WINDOW_LONG.GWL_EXSTYLE, (int) set, (int) clear);

        public static void ChangeTreeViewStyle(IntPtr hWnd, TREEVIEW_STYLE set, TREEVIEW_STYLE clear)
            => ChangeWindowLong(hWnd, WINDOW_LONG.GWL_STYLE, (int) set, (int) clear);

        /// <summary>
        /// Set bits are added before clear bits are removed, so a bit in both ends cleared; e.g.
        /// style 0x0020 with set 0x1000 and clear 0x0020 gives 0x1000.
        /// </summary>
        private static void ChangeWindowLong(IntPtr hWnd, WINDOW_LONG index, int set, int clear)
            => LibUser32.SetWindowLong(hWnd, index, (LibUser32.GetWindowLong(hWnd, index) | set) & ~clear);
    }
}
