/*
 * Link type for BarPictureItem. Through IRibbonItemViewInfoProvider it supplies a
 * RibbonPictureItemViewInfo whenever the ribbon asks it for an item's view info. Otherwise it
 * keeps the static-link behaviour, with true passed as the base constructor's fourth argument.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Internal;
using DevExpress.XtraBars.Ribbon.ViewInfo;

namespace Soldetix.Builder.Framework.DvExpress
{
    public class BarPictureItemLink : BarStaticItemLink, IRibbonItemViewInfoProvider
    {
        public BarPictureItemLink(BarItemLinkReadOnlyCollection aLinks, BarItem aItem, object aLinkedObject)
            : base(aLinks, aItem, aLinkedObject, true) { }

        RibbonItemViewInfo IRibbonItemViewInfoProvider.CreateViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item)
        {
            return new RibbonPictureItemViewInfo(viewInfo, item);
        }
    } 
}
