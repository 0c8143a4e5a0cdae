/*
 * A plain menu item whose constructor only runs the designer initialization.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace CyroRo.Apps.Adapters
{
  public partial class QuickMenuItem : ToolStripMenuItem
  {
    public QuickMenuItem()
      : base()
    {
      InitializeComponent();
    }
  }
}
