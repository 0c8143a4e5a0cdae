/*
 * Ribbon item calculator with no changes of its own, created by NxRibbonViewInfo and
 * NxRibbonStatusBarViewInfo.
 */
using DevExpress.XtraBars.Ribbon.ViewInfo;

namespace Soldetix.Builder.Framework.DvExpress
{
    public class NxRibbonItemViewInfoCalculator : RibbonItemViewInfoCalculator
    {
        public NxRibbonItemViewInfoCalculator(BaseRibbonViewInfo viewInfo) : base(viewInfo) { }
    }
}
