namespace CyroRo.Apps
{
    using CyroRo.Server.Notifications;
    using Soldetix.Auriga.Bs.Core.Collections;

    /// <summary>
    /// Tasks analytic diagram.
    /// </summary>
    internal interface IViewItem
    {
        /// <summary>
        /// To make the view visible.
        /// </summary>
        void OnLinkOpened();

        /// <summary>
        /// To cleanup the presence in the window.
        /// </summary>
        void OnLinkClosed();

        /// <summary>
        /// Process new events.
        /// </summary>
        void OnEvent(IFrozenCollection<NotificationBase> notifications);
    }
}
