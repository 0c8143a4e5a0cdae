/*
 * Paints the taskbar preview bitmap for the current job. CreateBitmap fills the background. For
 * sizes below MinWidth by MinHeight it draws only a centred 32-pixel icon; otherwise DrawFullInfo
 * splits the area into an upper task-path region, a white middle band with the current task, and a
 * lower band with the duration and an optional currency amount. Brushes, fonts and the pen are
 * created on the first bitmap and kept until the painter is disposed.
 */
using System;
using System.Drawing;
using Soldetix.Auriga.Bs.Tools;

using AFont = System.Drawing.Font;
using CyroRo.Apps.Properties;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;

namespace CyroRo.Apps
{
    internal sealed class TaskbarViewPainter : DisposableOfManaged
    {
        #region Privates

        private const int MinWidth = 120;
        private const int MinHeight = 80;

        private const int MiddlePartHeight = 22;

        private const int LowerPartHeight = 32;
        private const int LowerPartHeightSub = 38;

        private static readonly StringFormat centerFormat = new StringFormat
        {
            Alignment = StringAlignment.Center,
            LineAlignment = StringAlignment.Center
        };

        /// <summary>
        /// The names describe position: topFormat (Far) puts text at the bottom of its rectangle
        /// and bottomFormat (Near) at the top. In the two-line band, the duration therefore sits at
        /// the top of the upper half and the amount at the bottom of the lower half.
        /// </summary>
        private static readonly StringFormat topFormat = new StringFormat
        {
            Alignment = StringAlignment.Center,
            LineAlignment = StringAlignment.Far
        };

        private static readonly StringFormat bottomFormat = new StringFormat
        {
            Alignment = StringAlignment.Center,
            LineAlignment = StringAlignment.Near
        };

        private bool gdiObjectsCreated;
        private SolidBrush bkgBrush;
        private AFont timeSpanFont;
        private AFont timeSpanFontSub;
        private AFont taskFont;
        private AFont currentTaskFont;
        private Pen linesPen;

        #endregion

        #region Overrides

        protected override void DisposeManaged()
        {
            Disposer.Dispose(ref bkgBrush);
            Disposer.Dispose(ref timeSpanFont);
            Disposer.Dispose(ref timeSpanFontSub);
            Disposer.Dispose(ref taskFont);
            Disposer.Dispose(ref currentTaskFont);
            Disposer.Dispose(ref linesPen);

            base.DisposeManaged();
        }

        #endregion

        #region Privates

        private void ensureGdiObjects()
        {
            if (gdiObjectsCreated) return;
            gdiObjectsCreated = true;

            bkgBrush = new SolidBrush(Color.FromArgb(-2039584));

            timeSpanFont = new AFont("Tahoma", 19.2f, FontStyle.Bold, GraphicsUnit.Pixel);
            timeSpanFontSub = new AFont("Tahoma", 15.36f, FontStyle.Bold, GraphicsUnit.Pixel);
            taskFont = new AFont("Tahoma", 10f, GraphicsUnit.Pixel);
            currentTaskFont = new AFont("Tahoma", 12f, FontStyle.Bold, GraphicsUnit.Pixel);

            linesPen = new Pen(Color.FromArgb(60, 60, 60)) { DashStyle = DashStyle.Dot };
        }

        #endregion

        #region Internals 

        internal Bitmap CreateBitmap(int width, int height)
        {
            // The caller owns the returned bitmap; TaskbarCenter disposes it in the Dispose phase.
            var retVal = new Bitmap(width, height);
            ensureGdiObjects();

            using (var g = Graphics.FromImage(retVal))
            {
                g.FillRectangle(bkgBrush, new Rectangle(0, 0, width, height));

                if (width < MinWidth || height < MinHeight)
                {
                    // The icon is centred at (width/2-16, height/2-16); for example, a 100x60
                    // request places it at (34, 14).
                    g.DrawIcon(Resources.qtt_ico_taskbar, new Rectangle(width / 2 - 16, height / 2 - 16, 32, 32));
                }
                else DrawFullInfo(g, width, height);
            }

            return retVal;
        }

        private void DrawFullInfo(Graphics g, int width, int height)
        {
            // The placeholder stays when no job runs. The amount stays empty unless the setting is
            // on and the value is not null.
            string desc = "--:--:--";
            string sumAmount = string.Empty;
            if (ClientCtx.VTaskbar.JobRunning)
            {
                DurationValue duVa = ClientCtx.VJob.GetDurationValue();
                desc = FormattingCenter.Duration.FormatForTaskbar(duVa.Duration);
                if (Config.ConfigProxy.General.Fmt.FmtShowLabourValueTaskbar && duVa.Value.IsNotNull)
                    sumAmount = FormattingCenter.Currency.ToString(duVa.Value);
            }

            // For a 200x110 bitmap without an amount: the lower band is 32, the middle band 22,
            // and the upper region 110-32-22 = 56. The middle band spans y 56 to 78, and the lower
            // band starts at 78.
            var lowerHeight = string.IsNullOrEmpty(sumAmount) ? LowerPartHeight : LowerPartHeightSub;

            var uprRect = new Rectangle(0, 0, width, height - lowerHeight - MiddlePartHeight);
            var midRect = new Rectangle(0, uprRect.Height, width, MiddlePartHeight);
            var lwrRect = new Rectangle(0, height - lowerHeight, width, lowerHeight);

            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            // The lower band is moved 2 pixels down. In the two-line case r2 starts 17 pixels
            // below r1, so the two 19-pixel halves overlap by 2.
            lwrRect.Offset(0, 2);
            if (string.IsNullOrEmpty(sumAmount))
                g.DrawString(desc, timeSpanFont, Brushes.Black, lwrRect, centerFormat);
            else
            {
                var r1 = lwrRect;
                r1.Height = lwrRect.Height / 2;
                var r2 = r1;
                r2.Offset(0, r2.Height - 2);
                g.DrawString(desc, timeSpanFontSub, Brushes.Black, r1, bottomFormat);
                g.DrawString(sumAmount, timeSpanFontSub, Brushes.Black, r2, topFormat);
            }

            // Without an assigned task the array is empty, so the middle band shows "---" and the
            // tree is skipped.
            var taskStruc = ClientCtx.VTaskbar.JobTaskAssigned ? ClientCtx.VTaskbar.TaskStructure : new string[0];

            g.FillRectangle(Brushes.White, midRect);
            g.DrawLine(Pens.Gray, 0, midRect.Top, midRect.Width, midRect.Top);
            g.DrawLine(Pens.Gray, 0, midRect.Bottom, midRect.Width, midRect.Bottom);
            midRect.Offset(0, 1);
            g.DrawString(taskStruc.Length == 0 ? "---" : taskStruc.Last(), currentTaskFont, Brushes.Black, midRect, centerFormat);

            if (taskStruc.Length >= 2)
            {
                var ypos = 5;
                var fh = taskFont.Height;
                // offset drops the outermost entries that don't fit. With 6 entries, upper height
                // 56 and font height 12, (56-10)/12 = 3 rows fit, so offset = 6-1-3 = 2 and
                // entries 2 to 4 are drawn.
                var offset = Math.Max(0, taskStruc.Length - 1 - (uprRect.Height - 2 * ypos) / fh);
                var xindent = 10;
                var xpos = 18 + offset * xindent;
                var sxc = new Point(xindent, ypos + fh / 2);
                var sx = new Rectangle(sxc.X - 4, sxc.Y - 4, 8, 8);

                for (int i = offset; i < taskStruc.Length - 1; i++)
                {
                    g.DrawString(taskStruc[i], taskFont, Brushes.Black, xpos, ypos);
                    // Only index 0 gets the boxed marker and straight connector, so it appears
                    // only when offset is 0.
                    if (i == 0)
                    {
                        g.DrawRectangle(Pens.Black, sx);
                        var sxr = sx; sxr.Inflate(-2, -2);
                        g.DrawRectangle(linesPen, sxr);
                        g.DrawLine(linesPen, sxc, new Point(xpos - 2, sxc.Y));
                    }
                    else
                    {
                        // Each other entry gets a dotted L-shaped line from the marker centre down
                        // to its row and right to 2 pixels before its text.
                        var y = sxc.Y + fh * (i - offset);
                        g.DrawLines(linesPen, new Point[] { sxc, new Point(sxc.X, y), new Point(xpos - 2, y) });
                    }
                    xpos += xindent;
                    ypos += fh;
                }
            }
        }

        #endregion
    }
}
