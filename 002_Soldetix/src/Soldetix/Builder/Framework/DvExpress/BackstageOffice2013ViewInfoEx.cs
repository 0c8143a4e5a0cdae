/*
 * Office 2013-style backstage view info that differs from its base only in using
 * BackstageViewPrefilterMessageControllerEx as the message filter for the backstage control.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;

namespace Soldetix.Builder.Framework.DvExpress
{
    [System.ComponentModel.ToolboxItem(false)]
    public class BackstageOffice2013ViewInfoEx : Office2013BackstageViewInfo
    {
        public BackstageOffice2013ViewInfoEx(BackstageViewControl control) : base(control) { }

        protected override BackstageViewMessageFilter CreatePrefilterMessageController()
        {
            return new BackstageViewPrefilterMessageControllerEx(Control);
        }
    }
}
