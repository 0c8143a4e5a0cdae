using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Soldetix.Auriga.Bs.Win32.Library;

namespace Soldetix.Auriga.App.WinForms.WinTools
{
    /// <summary>
    /// The top-level windows of the current thread, as they were when this instance was made.
    /// </summary>
    public sealed class Win32Enumerator
    {
        private readonly List<IntPtr> _windows = new List<IntPtr>();

        public Win32Enumerator()
        {
            LibUser32.EnumThreadWindows((hWnd, lParam) => {
                _windows.Add(hWnd);
                return true;
            });
        }

        /// <summary>
        /// The first visible system dialog box, or IntPtr.Zero.
        /// </summary>
        public IntPtr FindFirstClassicDialogBox()
            => _windows.FirstOrDefault(hWnd => Win32Wrapper.IsDialog(hWnd) && LibUser32.IsWindowVisible(hWnd));

        /// <summary>
        /// The first form shown modally, or null.
        /// </summary>
        public Form FindFirstModalForm()
            => _windows.Select(hWnd => Control.FromHandle(hWnd) as Form).FirstOrDefault(form => form != null && form.Modal);
    }
}
