namespace CyroRo.Apps.BackStage
{
    /// <summary>
    /// The backstage page about the program: name, version, copyright and links.
    /// </summary>
    public class About : BackStageBase
    {
        public About()
        {
            SetContents("About", new AboutContents());
        }
    }
}
