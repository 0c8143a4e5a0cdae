using System.Drawing;
using Soldetix.Auriga.Bs.Win32.Enum;

namespace Soldetix.Auriga.App.WinForms.Notifications
{
    public interface INotificationIcon
    {
        void SetCallbackHandler(INotificationIconCallbackHandler handler);

        /// <summary>
        /// This method setups icons to be used for display. 
        /// </summary>
        /// <param name="icons">Note: If more than one notification icon should be displayed then icons should have single index for all notifications. Otherwise Windows API does some fuss with icons selection.</param>
        void SetupIcons(params Icon[] icons);


        /// <summary>
        /// The icon is removed and balloon window is closed (if it's opened)
        /// </summary>
        void HideIcon();

        /// <summary>
        /// Show the icon with default index (0)
        /// </summary>
        void ShowIcon();

        /// <summary>
        /// The index refers to the array passed to SetupIcons.
        /// </summary>
        void ShowIcon(int iconIndex);

        /// <summary>
        /// The current icon is changed to the new one.
        /// </summary>
        void ChangeIcon(int iconIndex);


        /// <summary>
        /// Balloons are queued and shown one after another.
        /// </summary>
        void QueueBalloon(string title, string info, NOTIFYICON_INFO balloonIconType);
    }
}
