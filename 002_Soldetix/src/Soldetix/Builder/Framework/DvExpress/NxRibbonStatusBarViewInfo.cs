/*
 * Status bar view info that returns NxRibbonItemViewInfoCalculator as its item calculator. It is
 * created by NxRibbonStatusBar and matches what NxRibbonViewInfo does for the main ribbon.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;

namespace Soldetix.Builder.Framework.DvExpress
{
    public class NxRibbonStatusBarViewInfo : RibbonStatusBarViewInfo
    {
        public NxRibbonStatusBarViewInfo(RibbonStatusBar ribbonStatusBar) : base(ribbonStatusBar) { }

        protected override RibbonItemViewInfoCalculator CreateItemCalculator()
        {
            return new NxRibbonItemViewInfoCalculator(this);
        }
    }
}
