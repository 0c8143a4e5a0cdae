namespace CyroRo.Apps.BackStage
{
    /// <summary>
    /// The backstage page of the info center: the notices and warnings the program collected.
    /// </summary>
    public class Notifications : BackStageBase
    {
        public Notifications()
        {
            SetContents("Notifications", new NotificationsContents());
        }
    }
}
