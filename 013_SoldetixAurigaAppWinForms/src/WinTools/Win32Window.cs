using System;
using System.Windows.Forms;

namespace Soldetix.Auriga.App.WinForms.WinTools
{
    /// <summary>
    /// A bare window handle where WinForms asks for an owner window.
    /// </summary>
    public sealed class Win32Window : IWin32Window
    {
        public Win32Window(IntPtr hWnd)
        {
            Handle = hWnd;
        }

        public IntPtr Handle { get; }
    }
}
