/*
 * Draws a text editor's text either as a single string or as an upper and a lower row. The two-row
 * form is used when AdvancedTextEditLayout.CreateFromText can build a layout from the text. If
 * building fails or yields null, drawing falls back to the standard single string with the
 * editor's own text options. For two rows, CalcBounds cuts the control bounds into halves and
 * DrawRow places each row's spans left to right within its half. AdvancedTextEditViewInfo adds
 * nothing to the base view info.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using System.Drawing;

namespace Soldetix.Builder.Framework.DvExpress
{
    public class AdvancedTextEditPainter : TextEditPainter
    {
        protected override void DrawString(ControlGraphicsInfoArgs info,
            Rectangle bounds, string text, DevExpress.Utils.AppearanceObject appearance)
        {
            AdvancedTextEditLayout textLayout = null;

            // Any exception from building the layout is swallowed and leaves textLayout null, so
            // such text is drawn plainly below.
            try { textLayout = AdvancedTextEditLayout.CreateFromText(text); }
            catch { }

            if (textLayout == null)
            {
                appearance.DrawString(info.Cache, text, bounds, appearance.GetForeBrush(info.Cache),
                    appearance.GetTextOptions().GetStringFormat(info.ViewInfo.DefaultTextOptions));
                return;
            }

            // Both rows are laid out in info.Bounds, the control's bounds, rather than in the
            // bounds argument that the fallback path uses.
            DrawRow(info, CalcBounds(info.Bounds, 0), textLayout.RowUpper, appearance);
            DrawRow(info, CalcBounds(info.Bounds, 1), textLayout.RowLower, appearance);
        }

        /// <summary>
        /// Example: Y 10 and height 40 give row 0 at Y 13 and row 1 at Y 30, both 20 high. With
        /// height 41, integer halving drops the last pixel.
        /// </summary>
        private static Rectangle CalcBounds(Rectangle bounds, int rowNum)
        {
            return new Rectangle(
                bounds.X,
                bounds.Y + rowNum * (bounds.Height / 2) + (rowNum == 0 ? 3 : 0), // чтобы просто визуально расположить текст посредине
                bounds.Width,
                bounds.Height / 2);
        }
        private static 
            void DrawRow(ControlGraphicsInfoArgs info,
            Rectangle bounds, AdvancedTextEditLayout.TextRow textRow, DevExpress.Utils.AppearanceObject appearance)
        {
            // Every span is drawn with the same appearance, each one starting where the previous
            // span ended, so spans in one row are placed side by side.
            int x = bounds.X;
            foreach (var span in textRow.Texts)
            {
                var format = appearance.GetTextOptions().GetStringFormat(info.ViewInfo.DefaultTextOptions);
                // Width is clamped at zero once x passes the right edge, so any later span gets an
                // empty rectangle.
                var spanBounds = new Rectangle(x, bounds.Y, System.Math.Max(0, bounds.Right - x), bounds.Height);
                appearance.DrawString(info.Cache, span.Text, spanBounds, appearance.GetForeBrush(info.Cache),
                     format); // вывод текста
                // The measured width is rounded up, so 37.2 becomes 38 and the next span starts at
                // or after this span's measured end.
                x += (int)System.Math.Ceiling(appearance.CalcTextSize(info.Cache, format, span.Text, spanBounds.Width).Width);
            }
        }

    }


    public class AdvancedTextEditViewInfo : TextEditViewInfo
    {
        public AdvancedTextEditViewInfo(RepositoryItem item) : base(item) { }
    }
}
