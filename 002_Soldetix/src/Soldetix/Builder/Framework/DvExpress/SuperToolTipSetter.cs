/*
 * Builds DevExpress super tooltips for bar items from plain text or from a list of styled lines. A
 * null or empty input removes the tooltip; otherwise each non-null Item becomes a tooltip line
 * with a font from FontCache, and each null entry becomes a separator. Items offers a list type
 * whose Add and AddSeparator calls produce exactly those entries.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using System.Collections.Generic;

namespace Soldetix.Builder.Framework.DvExpress
{
    public static class SuperToolTipSetter
    {
        public static void Set(BarItem tooltipHost, string tooltipText)
        {
            if (string.IsNullOrEmpty(tooltipText))
            {
                tooltipHost.SuperTip = null;
            }
            else
            {
                // One plain line: size offset 0, not bold, italic or colored.
                Set(tooltipHost, new[] {
                    new Item
                    {
                        Text = tooltipText
                    }
                });
            }
        }

        public static void Set(BarItem tooltipHost, IEnumerable<Item> items)
        {
            if (items == null)
            {
                tooltipHost.SuperTip = null;
            }
            else
            {
                SuperToolTip superToolTip1 = new SuperToolTip();
                foreach (Item i in items)
                {
                    // Null entries, as added by Items.AddSeparator, become separators, so a list
                    // of a bold title, a separator and body text yields three tooltip entries.
                    if (i != null)
                    {
                        ToolTipItem toolTipItem = new ToolTipItem()
                        {
                            Text = i.Text,
                            Font = FontCache.ForTooltip(i.SizeOffset, i.Bold, i.Italic)
                        };
                        if (i.Color)
                        {
                            // Color is only a flag; every flagged line uses DarkRed.
                            toolTipItem.Appearance.ForeColor = System.Drawing.Color.DarkRed;
                        }
                        superToolTip1.Items.Add(toolTipItem);
                    }
                    else
                    {
                        superToolTip1.Items.AddSeparator();
                    }
                }
                // An empty sequence leaves the collection empty, so the host ends up with no
                // tooltip instead of a blank one.
                tooltipHost.SuperTip = (superToolTip1.Items.Count > 0 ? superToolTip1 : null);
            }
        }

        [System.Diagnostics.DebuggerDisplay("{Text}, {SizeOffset}, {Bold}, {Italic}")]
        public class Item
        {
            public string Text;
            public int SizeOffset;
            public bool Bold;
            public bool Italic;
            public bool Color;
        }

        public class Items : List<Item>
        {
            public void Add(string text, int sizeOffset = 0, bool optBold = false, bool optItalic = false, bool optColor = false)
            {
                base.Add(new Item()
                {
                    Text = text,
                    SizeOffset = sizeOffset,
                    Bold = optBold,
                    Italic = optItalic,
                    Color = optColor
                });
            }

            public void AddSeparator()
            {
                base.Add(null);
            }
        }
    }
}
