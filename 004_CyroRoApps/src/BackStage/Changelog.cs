namespace CyroRo.Apps.BackStage
{
    /// <summary>
    /// The backstage page with the changes of each version of the program.
    /// </summary>
    public class Changelog : BackStageBase
    {
        public Changelog()
        {
            SetContents("Change log", new ChangelogContents());
        }
    }
}
