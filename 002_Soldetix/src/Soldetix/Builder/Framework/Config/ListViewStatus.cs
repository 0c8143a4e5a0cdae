using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Auriga.Bs.Tools.Extensions;

namespace Soldetix.Builder.Framework.Config
{
  /// <summary>
  /// ListView visible column widths
  /// </summary>
  [Category("Design")]
  [DisplayName("ListView")]
  [Description("List View Status")]
  public sealed class ListViewStatus
  {
    /// <summary>
    /// List of columns widths in the same order as diplayed in the list view.
    /// </summary>
    public int[] ColumnWidths { get; private set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public ListViewStatus()
    {
      // Null means no widths were ever stored or read, as distinct from an empty list.
      this.ColumnWidths = null;
    }

    /// <summary>
    /// Deserialization after reading from a config file
    /// </summary>
    /// <param name="columnWidths">List of column widths</param>
    public void Deserialize(int[] columnWidths)
    {
      // The passed array is kept as is, so later changes by the caller show up here.
      this.ColumnWidths = columnWidths;
    }

    /// <summary>
    /// On saving operation read from list
    /// </summary>
    /// <param name="columns">Actual column list of the list view</param>
    public void ReadList(IEnumerable<int> columns)
    {
      // Copies the sequence, so the stored widths no longer depend on the source enumeration.
      this.ColumnWidths = new List<int>(columns).ToArray();
    }

    /// <summary>
    /// Clones column widths array from another instance
    /// </summary>
    /// <param name="op">Instance to clone from</param>
    public void CloneFrom(ListViewStatus op)
    {
      // A null source or a source without widths resets this instance to null widths.
      this.ColumnWidths = (op != null && op.ColumnWidths != null) ? op.ColumnWidths.CloneShallow() : null;
    }

    /// <summary>
    /// Compares structure of widths vector
    /// </summary>
    /// <param name="op">Instance to compare to</param>
    /// <returns>True: Both instances structure of widths vectors are equal</returns>
    public bool CompareIsEqual(ListViewStatus op)
    {
      // A null instance to compare to always counts as different.
      return (op != null && 
              this.ColumnWidths.AreEqual<int>(op.ColumnWidths));
    }
  }
}
