using System.Drawing;
using System.Windows.Forms;

namespace CyroRo.Apps.BackStage
{
    /// <summary>
    /// The backstage page about the program: name, version, copyright and links.
    /// </summary>
    public class About : BackStageBase
    {
        public About()
        {
            backStageTitle.Text = "About";
            contentsPanel.Controls.Add(new AboutContents { BackColor = Color.Transparent, Dock = DockStyle.Fill, Name = "aboutContents1" });
        }
    }
}
