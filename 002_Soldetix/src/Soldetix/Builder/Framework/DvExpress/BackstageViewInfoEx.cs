using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;

namespace Soldetix.Builder.Framework.DvExpress
{
    /// <summary>
    /// Устранение ошибки фреймворка, при которой первый же щелчок по кнопке вызывал событие ExitWithoutPerformButtonClick,
    /// и отсылал меню куда подальше. Исправлено в RC.
    /// </summary>

    public class BackstageViewInfoEx : BackstageViewInfo
    {
        /// <summary>
        /// View info for the non-Office 2013 style, created by BackstageViewControlEx.
        /// </summary>
        public BackstageViewInfoEx(BackstageViewControl control) : base(control) { }

        /// <summary>
        /// Same filter as the Office 2013 variant, so both styles behave alike.
        /// </summary>
        protected override BackstageViewMessageFilter CreatePrefilterMessageController()
        {
            return new BackstageViewPrefilterMessageControllerEx(Control);
        }
    }
}
