/*
 * Hands out shared Font instances for tooltips, sized relative to the default DevExpress
 * ToolTipItem font. Fonts are cached by family, integer size and style, so each combination is
 * created only once.
 */
using DevExpress.Utils;
using System.Collections.Generic;
using System.Drawing;

namespace Soldetix.Builder.Framework
{
	/// <summary>
	/// Fonts standard applicativi
	/// </summary>
	public static class FontCache
	{
		private static System.Drawing.FontStyle CreateFontStyle(
			  bool optBold
			, bool optItalic
			)
		{
			// Regular is zero, so OR-ing it changes nothing. Bold plus italic gives Bold|Italic,
			// and neither gives Regular.
			return
				  System.Drawing.FontStyle.Regular
				| (optBold ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular)
				| (optItalic ? System.Drawing.FontStyle.Italic : System.Drawing.FontStyle.Regular)
				;
		}

		private static readonly Dictionary<(string familyName, int size, System.Drawing.FontStyle fontStyle), System.Drawing.Font> Fonts = new Dictionary<(string familyName, int size, System.Drawing.FontStyle fontStyle), System.Drawing.Font>();

		internal static System.Drawing.Font ForTooltip(int sizeOffset /* Inizialmente storicamente vuto questo valore */, bool optBold, bool optItalic)
		{
			// Load o creo un ToolTip di default
			if (_toolTipItem == null)
					_toolTipItem = new ToolTipItem();

			// The base size is truncated to an int before the offset is added. For example, 8.25
			// with offset 1 gives 9.
			return GetFont(_toolTipItem.Font.Name, (int) (_toolTipItem.Font.Size) + sizeOffset, CreateFontStyle(optBold, optItalic));
		}

		private static System.Drawing.Font GetFont(string familyName, int size, FontStyle fontStyle)
		{
			System.Drawing.Font font;

			if (Fonts.TryGetValue((familyName, size, fontStyle), out font))
				return font;

			// Cached fonts are never removed or disposed here, so a caller must not dispose a
			// returned font: other callers share it.
			Fonts.Add((familyName, size, fontStyle), font = new System.Drawing.Font(familyName, size, fontStyle));
			return font;
		}

		/// <summary>
		/// Cahce usara ToolTip per prendere le default font settings
		/// </summary>
		private static ToolTipItem _toolTipItem;
	}
}
