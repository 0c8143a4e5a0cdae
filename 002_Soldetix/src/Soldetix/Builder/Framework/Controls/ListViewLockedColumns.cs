using System.Windows.Forms;

namespace Soldetix.Builder.Framework.Controls
{
    /// <summary>
    /// Displays a <see cref="ListViewExplorer"/> with fixed column widths.
    /// </summary>
    public class ListViewLockedColumns : ListViewExplorer
    {
        protected override void OnColumnWidthChanging(ColumnWidthChangingEventArgs e)
        {
            // Restoring the current width and cancelling blocks user resizing by dragging the
            // column divider.
            e.NewWidth = this.Columns[e.ColumnIndex].Width;
            e.Cancel = true;
            base.OnColumnWidthChanging(e);
        }
    }
}
