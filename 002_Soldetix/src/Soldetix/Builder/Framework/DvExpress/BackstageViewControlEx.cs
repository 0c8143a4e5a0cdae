using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;

namespace Soldetix.Builder.Framework.DvExpress
{
    /// <summary>
    /// Устранение ошибки фреймворка, при которой первый же щелчок по кнопке вызывал событие ExitWithoutPerformButtonClick,
    /// и отсылал меню куда подальше. Исправлено в RC.
    /// </summary>

    public class BackstageViewControlEx : BackstageViewControl
    {
        /// <summary>
        /// Picks the Office 2013 or classic view info, and both of them install the custom message
        /// filter.
        /// </summary>
        protected override BackstageViewInfo CreateViewInfo()
        {
            return ShouldUseOffice2013Style()
                ? new BackstageOffice2013ViewInfoEx(this)
                : new BackstageViewInfoEx(this);
        }
    }
}
