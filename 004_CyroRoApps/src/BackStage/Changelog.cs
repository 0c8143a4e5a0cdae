using System.Drawing;
using System.Windows.Forms;

namespace CyroRo.Apps.BackStage
{
    /// <summary>
    /// The backstage page with the changes of each version of the program.
    /// </summary>
    public class Changelog : BackStageBase
    {
        public Changelog()
        {
            backStageTitle.Text = "Changelog";
            contentsPanel.Controls.Add(new ChangelogContents { BackColor = Color.Transparent, Dock = DockStyle.Fill, Name = "changelogContents1" });
        }
    }
}
