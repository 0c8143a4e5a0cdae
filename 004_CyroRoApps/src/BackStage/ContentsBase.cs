using System.Windows.Forms;

namespace CyroRo.Apps.BackStage
{
    /// <summary>
    /// The contents of a backstage page; its BackStageBase tells it when the page is activated
    /// and when it is left.
    /// </summary>
    public class ContentsBase : UserControl
    {
        protected internal virtual void SendRaiseNotification(bool activate)
        {
        }
    }
}
