using System.Drawing;
using System.Windows.Forms;

namespace CyroRo.Apps.BackStage
{
    /// <summary>
    /// The backstage page with the libraries the program has loaded and their versions.
    /// </summary>
    public class Diagnostics : BackStageBase
    {
        public Diagnostics()
        {
            backStageTitle.Text = "Diagnostics";
            contentsPanel.Controls.Add(new DiagnosticsContents { BackColor = Color.Transparent, Dock = DockStyle.Fill, Name = "diagnosticsContents1" });
        }
    }
}
