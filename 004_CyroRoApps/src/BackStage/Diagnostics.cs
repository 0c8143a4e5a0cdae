namespace CyroRo.Apps.BackStage
{
    /// <summary>
    /// The backstage page with the libraries the program has loaded and their versions.
    /// </summary>
    public class Diagnostics : BackStageBase
    {
        public Diagnostics()
        {
            SetContents("Diagnostics", new DiagnosticsContents());
        }
    }
}
