/*
 * Holds the maximum tooltip length, 127, shared by the notification code.
 */
namespace Soldetix.Auriga.App.WinForms.Notifications
{
    public static class NotificationInfo
    {
        public const int MaxTooltipLength = 127;
    }
}
