using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using System.Drawing;

namespace Soldetix.Builder.Framework.DvExpress
{
    /// <summary>
    /// Displays a Ribbon <see cref="T:DevExpress.XtraBars.Ribbon.RibbonPictureItem">RibbonPictureItem.</see>
    /// A standard <see cref="T:DevExpress.XtraBars.Ribbon.ViewInfo.RibbonPictureItemViewInfo">RibbonPictureItem</see> will scale 
    /// the picture to fit within the available height, sometimes distorting it along the way.
    /// This <see cref="T:DevExpress.XtraBars.Ribbon.ViewInfo.RibbonPictureItemViewInfo">RibbonPictureItem</see>  will always display the entire 
    /// picture unscaled, shifting it vertically to fit within the available height.
    /// </summary>
    public class RibbonPictureItemViewInfo : RibbonStaticItemViewInfo
    {
        public RibbonPictureItemViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item) : base(viewInfo, item)
        {
        }

        public override Size ImageSize
        {
            get { 
                // The cast assumes this view info is only created for a picture item link.
                var picture = ((BarPictureItemLink)Item).Glyph;
                if (picture == null)
                {
                    // With no picture there is nothing to keep unscaled, so the base size is used.
                    return base.ImageSize;
                }  
                // Keeps the picture's own width but the base height, so wide pictures are not
                // squeezed to fit.
                return new Size(picture.Width, base.ImageSize.Height);
            }
        }
    }
}
