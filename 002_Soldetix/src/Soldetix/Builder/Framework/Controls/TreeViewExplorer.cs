/*
 * A TreeView that passes its window handle to LibUxTheme.SetWindowThemeExplorer as soon as the
 * handle is created.
 */
using Soldetix.Auriga.Bs.Win32.Library;
using System;
using System.Windows.Forms;

namespace Soldetix.Builder.Framework.Controls
{
    public class TreeViewExplorer : TreeView
    {
        protected override void OnHandleCreated(EventArgs args)
        {
            LibUxTheme.SetWindowThemeExplorer(this.Handle);

            base.OnHandleCreated(args);
        }
    }
}
