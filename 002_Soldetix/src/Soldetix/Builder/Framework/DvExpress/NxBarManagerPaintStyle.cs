/*
 * Skin-based bar paint style that registers BarPictureItem, together with its link, view info and
 * painter types, under the name "BarPictureItem". NxRibbonForm installs this style as the only
 * paint style of the default controller.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Painters;
using DevExpress.XtraBars.Styles;

namespace Soldetix.Builder.Framework.DvExpress
{
    public class NxBarManagerPaintStyle : SkinBarManagerPaintStyle
    {
        public NxBarManagerPaintStyle(BarManagerPaintStyleCollection collection) : base(collection) { }

        protected override void RegisterItemInfo()
        {
            ItemInfoCollection.Add(new BarItemInfo(
                "BarPictureItem",
                "PictureItem",
                0,
                typeof(BarPictureItem),
                typeof(BarPictureItemLink),
                typeof(BarPictureItemViewInfo),
                new BarPictureLinkPainter(this),
                true,
                true));

            // The picture item entry is added before the base registers its standard items.
            base.RegisterItemInfo();
        }
    }
}
