/*
 * Bar view info type registered for picture item links in NxBarManagerPaintStyle. It only forwards
 * the draw parameters and link to the static-link base.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Drawing;
using DevExpress.XtraBars.Painters;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.ViewInfo;

namespace Soldetix.Builder.Framework.DvExpress
{
    public class BarPictureItemViewInfo : BarStaticLinkViewInfo
    {
        public BarPictureItemViewInfo(BarDrawParameters parameters, BarItemLink link)
            : base(parameters, link) { }
    }
}
