/*
 * Message filter for a backstage view that keeps its own reference to the owning view, so it can
 * check the view's focus before deferring to the base filtering.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace Soldetix.Builder.Framework.DvExpress
{
    public class BackstageViewPrefilterMessageControllerEx : BackstageViewMessageFilter
    {
        private readonly BackstageViewControl ownerView;

        public BackstageViewPrefilterMessageControllerEx(BackstageViewControl backstageView) : base(backstageView)
        {
            ownerView = backstageView;
        }

        public override bool PreFilterMessage(int msg, IntPtr hWnd, IntPtr wParam, IntPtr lParam, object owner, Control wnd)
        {
            // Message 0x100 with wParam 0x1b, received while the view lacks focus, returns false
            // without reaching the base filter. Every other message goes to the base.
            if (msg == 0x100 && wParam.ToInt32() == 0x1b && !ownerView.Focused) return false;
            return base.PreFilterMessage(msg, hWnd, wParam, lParam, owner, wnd);
        }
    }
}
