/*
 * A ListView that passes its window handle to LibUxTheme.SetWindowThemeExplorer once the handle
 * exists, selects every item on Ctrl+A when multiple selection is allowed, and offers helpers that
 * report a selection only when exactly one item is selected.
 */
using Soldetix.Auriga.Bs.Win32.Library;
using System;
using System.Windows.Forms;

namespace Soldetix.Builder.Framework.Controls
{
    public class ListViewExplorer : ListView
    {
        protected override void OnHandleCreated(EventArgs args)
        {
            LibUxTheme.SetWindowThemeExplorer(this.Handle);

            base.OnHandleCreated(args);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                this.SelectAll();
                // Marked handled before the base call so the key press counts as consumed.
                e.Handled = true;
            }
            
            base.OnKeyDown(e);
        }

        private void SelectAll()
        {
            if (!this.MultiSelect)
            {
                return;
            }

            foreach (object item in this.Items)
            {
                ((ListViewItem)item).Selected = true;
            }
        }

        public ListViewItem GetSingleSelection()
        {
            // Two selected items, or none, give null rather than the first one; the index helper
            // below gives -1 in the same cases.
            return this.SelectedItems.Count != 1 ? null : this.SelectedItems[0];
        }

        public int GetSingleSelectionIndex()
        {
            return this.SelectedIndices.Count != 1 ? -1 : this.SelectedIndices[0];
        }
    }
}
