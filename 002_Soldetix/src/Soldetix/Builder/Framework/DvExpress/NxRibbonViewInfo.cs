/*
 * Ribbon view info created by NxRibbonControl that returns NxRibbonItemViewInfoCalculator instead
 * of the base item calculator for the ribbon's items.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraBars.ViewInfo;

namespace Soldetix.Builder.Framework.DvExpress
{
    public class NxRibbonViewInfo : RibbonViewInfo
    {
        public NxRibbonViewInfo(RibbonControl ribbonControl) : base(ribbonControl) { }

        protected override RibbonItemViewInfoCalculator CreateItemCalculator()
        {
            return new NxRibbonItemViewInfoCalculator(this);
        }
    }
}
