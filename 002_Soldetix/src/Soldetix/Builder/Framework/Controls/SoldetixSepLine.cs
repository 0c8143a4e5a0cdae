/*
 * Draws one line, dotted navy by default, either along the top edge across the client width or
 * down the left edge across the client height, depending on LineOrientation. The background is
 * made transparent when the control is created, and the pen is cached and rebuilt only when width
 * or color changes.
 */
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Soldetix.Builder.Framework.Controls
{
    /// <summary>
    /// This is a comma line such as on the winhelp html pages
    /// </summary>
    public class SoldetixSepLine : Control
    {
        private IContainer components;
        private Pen pen;

        /// <summary>
        /// Each designer default mirrors the constructor's assignment; LineOrientation is not
        /// assigned, but its backing field starts at Horizontal, the enum's zero value, which
        /// matches its default.
        /// </summary>
        [DefaultValue(typeof(Color), "Navy")]
        public Color LineColor {get; set;}

        [DefaultValue(1)]
        public int LineWidth { get; set; }

        [DefaultValue(DashStyle.Dot)]
        public DashStyle LineDash { get; set; }

        [DefaultValue(Orientation.Horizontal)]
        public Orientation LineOrientation { get; set; }

        public SoldetixSepLine()
        {
            this.LineColor = Color.Navy;
            this.LineDash = DashStyle.Dot;
            this.LineWidth = 1;
            InitializeComponent();
            // Needed before OnCreateControl assigns Color.Transparent, which a control without
            // this style rejects.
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

            // For Vertical, a control 40 pixels high gets a line from (0,0) to (0,40), and its
            // width is ignored.
            if (this.LineOrientation == Orientation.Horizontal)
                pe.Graphics.DrawLine(this.pen, 0, 0, this.ClientRectangle.Width, 0);
            else
                pe.Graphics.DrawLine(this.pen, 0, 0, 0, this.ClientRectangle.Height);
        }

        private void ensurePen()
        {
            // Width is compared approximately because the pen holds a float and the property an
            // int.
            if (this.pen != null)
                if (this.pen.Width.ApproxNotEqual((float)this.LineWidth) || this.pen.Color != this.LineColor)
                    Disposer.Dispose(ref this.pen);

            if (this.pen == null)
                this.pen = new Pen(this.LineColor, this.LineWidth) {DashStyle = this.LineDash};
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }
        #endregion
    }
}
