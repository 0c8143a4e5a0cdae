/*
 * A checked menu item stands for one pinned record and keeps its id in TaskId. The internal
 * constructor rejects a null item, a null RecordId or empty display text before copying the id and
 * text.
 */
using System.Windows.Forms;
using CyroRo.Apps.Views;
using Soldetix.Auriga.Db.Types;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;

namespace CyroRo.Apps.Adapters
{
  public partial class PinnedMenuItem : ToolStripMenuItem
  {
    public DbIntWn TaskId { get; private set; }

    internal PinnedMenuItem(ViewShortcuts.ComboItem recordItem)
      : base()
    {
      InitializeComponent();

      if (recordItem == null)
        throw CheckPoint.ParameterIsNull("recordItem");
      if (recordItem.RecordId.IsNull)
        throw CheckPoint.ParameterDataTypeIsNull("recordItem.RecordId");
      if (recordItem.DisplayValue.IsEmpty())
        throw CheckPoint.ParameterStrIsNullOrEmpty("recordItem.DisplayValue");

      this.TaskId = recordItem.RecordId;
      this.Text = recordItem.DisplayValue;
      this.Checked = true;
    }

    public PinnedMenuItem()
      : base()
    {
      InitializeComponent();

      // With no record, the placeholder shows the translated "no pinned" text and carries a null
      // TaskId.
      this.TaskId = DbIntWn.Null;
      this.Text = txtNoPinned.ResText;
      this.Checked = true;
    }
  }
}
