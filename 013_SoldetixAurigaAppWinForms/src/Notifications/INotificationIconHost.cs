/*
 * Internal services an icon gets from its owner: a scheduler, deferred hiding by id and serial,
 * foreground switching, notify-icon data and tooltip flags.
 */
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.Bs.Win32.Enum;
using Soldetix.Auriga.Bs.Win32.Struct;

namespace Soldetix.Auriga.App.WinForms.Notifications
{
    internal interface INotificationIconHost
    {
        IScheduler GetScheduler();
        void PostHideIcon(int iconId, int serial);
        bool SetNotificationForeground();
        NOTIFYICONDATA GetNotifyIconData(int iconId, bool withVersion, bool withMessageHandler);
        NOTIFYICON_FLAG GetTooltipFlags();
    }
}
