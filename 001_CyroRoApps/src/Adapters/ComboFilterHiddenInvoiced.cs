/*
 * Static helpers fill DevExpress combo boxes with fixed lists of localized filter or invoicing
 * choices, and convert between the three-choice invoicing combo's selected index and a nullable
 * database boolean. Each setup method replaces the editor buttons with a single dropdown button
 * and hides the text editor, so the user can only pick from the list. Items are appended without
 * clearing, so calling a setup method twice on the same combo duplicates its entries. The two
 * converters depend on SetupInv's item order: index 0 null, 1 false, 2 true.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Soldetix.Auriga.Db.Types;
using Soldetix.Auriga.Bs.Core;

namespace CyroRo.Apps.Adapters
{
  public static class ComboFilterHiddenInvoiced
  {
    public static void SetupHidden(ComboBoxEdit combo)
    {
      combo.Properties.Buttons.Clear();
      combo.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Combo));
      combo.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.FilterHiddenOff);
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.FilterHiddenVisible);
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.FilterHiddenHidden);
    }

    /// <summary>
    /// Adds five choices; SetupExport adds the same five in the same order, so indices mean the
    /// same in both combos.
    /// </summary>
    public static void SetupInvoiced(ComboBoxEdit combo)
    {
      combo.Properties.Buttons.Clear();
      combo.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Combo));
      combo.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.FilterInvoicedOff);
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.FilterInvoicedInvoicable);
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.FilterInvoicedNonInvoicable);
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.FilterInvoicedInvoiced);
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.FilterInvoicedNotInvoiced);
    }

    public static void SetupInv(ComboBoxEdit combo)
    {
      combo.Properties.Buttons.Clear();
      combo.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Combo));
      combo.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.InvoicedNonInvocable);
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.InvoicedNo);
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.InvoicedYes);
    }

    /// <summary>
    /// Adds the same three items as SetupInv after one extra leading item, so each of those items
    /// sits one index higher than in SetupInv.
    /// </summary>
    public static void SetupInvMulti(ComboBoxEdit combo)
    {
      combo.Properties.Buttons.Clear();
      combo.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Combo));
      combo.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.InvoicedDoNotChange);
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.InvoicedNonInvocable);
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.InvoicedNo);
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.InvoicedYes);
    }

    public static void SetupExport(ComboBoxEdit combo)
    {
      combo.Properties.Buttons.Clear();
      combo.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Combo));
      combo.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.FilterInvoicedOff);
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.FilterInvoicedInvoicable);
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.FilterInvoicedNonInvoicable);
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.FilterInvoicedInvoiced);
      combo.Properties.Items.Add(ComboFilterHiddenInvoicedResx.FilterInvoicedNotInvoiced);
    }

    /// <summary>
    /// Maps the SetupInv order to a tri-state value; any other index, such as -1 when nothing is
    /// selected or 3, raises InvalidAppState instead of returning a value.
    /// </summary>
    public static DbBoolWn InvoicedToBoolTri(ComboBoxEdit combo)
    {
      switch (combo.SelectedIndex)
      {
        case 0:
          return DbBoolWn.Null;
        case 1:
          return DbBoolWn.False;
        case 2:
          return DbBoolWn.True;
        default:
          throw CheckPoint.InvalidAppState("combo.SelectedIndex");
      }
    }

    /// <summary>
    /// Reverse of InvoicedToBoolTri, giving an index to assign to a SetupInv combo: null gives 0,
    /// false gives 1 and true gives 2.
    /// </summary>
    public static int BoolTriToInv(DbBoolWn invoiced)
    {
      return invoiced.IsNull
        ? 0
        : invoiced.ValueNative
          ? 2
          : 1;
    }
  }
}
