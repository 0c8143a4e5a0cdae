using System.Drawing;
using System.Windows.Forms;

namespace CyroRo.Apps.BackStage
{
    /// <summary>
    /// The backstage page of the info center: the notices and warnings the program collected.
    /// </summary>
    public class Notifications : BackStageBase
    {
        public Notifications()
        {
            backStageTitle.Text = "Notifications";
            contentsPanel.Controls.Add(new NotificationsContents { BackColor = Color.Transparent, Dock = DockStyle.Fill, Name = "notificationsContents1" });
        }
    }
}
