/*
 * Shows balloon messages at error, information or warning level, each given a title and body text.
 */
namespace CyroRo.Apps
{
    public interface INotificationArea
    {
        void ShowBalloonError(string title, string body);
        void ShowBalloonInformation(string title, string body);
        void ShowBalloonWarning(string title, string body);
    }
}
