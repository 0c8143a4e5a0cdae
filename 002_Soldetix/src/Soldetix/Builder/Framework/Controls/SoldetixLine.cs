/*
 * Draws one horizontal line along the top edge of the client area, from x 0 to the client width,
 * on a transparent background. The pen is cached between paints and rebuilt when the configured
 * width or color no longer matches it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools;

namespace Soldetix.Builder.Framework.Controls
{
    /// <summary>
    /// This is houselines such as on the winhelp html pages
    /// </summary>
    public class SoldetixLine : Control
    {
        private IContainer components;
        private Pen pen;

        /// <summary>
        /// Designer default values match those assigned in the constructor, so the designer writes
        /// these properties only when they differ.
        /// </summary>
        [DefaultValue(typeof(Color), "Black")]
        public Color LineColor {get; set;}

        [DefaultValue(1)]
        public int LineWidth {get; set;}

        /// <summary>
        /// A dash style.
        /// </summary>
        [DefaultValue(DashStyle.Solid)]
        public DashStyle LineDash {get; set;}

        public SoldetixLine()
        {
            this.LineColor = Color.Black;
            this.LineDash = DashStyle.Solid;
            this.LineWidth = 1;

            InitializeComponent();
            // This style must be on before OnCreateControl sets a transparent BackColor; WinForms
            // rejects a transparent background otherwise.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        protected override void OnCreateControl()
        {
            this.BackColor = Color.Transparent;
            base.OnCreateControl();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            this.ensurePen();
            pe.Graphics.DrawLine(this.pen, 0, 0, this.ClientRectangle.Width, 0);
        }

        private void ensurePen()
        {
            // A pen whose width or color differs from the properties is passed to Disposer.Dispose
            // by reference; when the field is then null, a fresh pen is built from the current
            // color, width and dash style.
            if (this.pen != null)
                if (this.pen.Width.ApproxNotEqual((float)this.LineWidth) || this.pen.Color != this.LineColor)
                    Disposer.Dispose(ref this.pen);
            if (this.pen == null)
                this.pen = new Pen(this.LineColor, this.LineWidth) {DashStyle = this.LineDash};
        }

        #region Component Designer generated code

        // Required method for Designer support.
        private void InitializeComponent()
        {
            this.components = new Container();
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }
        #endregion
    }
}
