/*
 * Painter for picture item links that adds nothing to the static-link painter.
 * NxBarManagerPaintStyle creates it, passing itself as the paint style.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars.Painters;
using DevExpress.XtraBars.Ribbon.Drawing;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraBars.Styles;
using DevExpress.XtraBars.ViewInfo;

namespace Soldetix.Builder.Framework.DvExpress
{
    public class BarPictureLinkPainter : BarStaticLinkPainter
    {
        public BarPictureLinkPainter(BarManagerPaintStyle paintStyle) : base(paintStyle) { } 
    }
}
