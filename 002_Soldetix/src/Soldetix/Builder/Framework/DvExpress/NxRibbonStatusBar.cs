/*
 * Ribbon status bar that only replaces its view info with NxRibbonStatusBarViewInfo, which brings
 * in NxRibbonItemViewInfoCalculator.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;

namespace Soldetix.Builder.Framework.DvExpress
{
    public class NxRibbonStatusBar : RibbonStatusBar
    {
        protected override RibbonStatusBarViewInfo CreateViewInfo()
        {
            return new NxRibbonStatusBarViewInfo(this);
        }
    }
}
