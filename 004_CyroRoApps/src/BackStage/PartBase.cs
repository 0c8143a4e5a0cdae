using System.Windows.Forms;

namespace CyroRo.Apps.BackStage
{
    /// <summary>
    /// A part of a backstage page that reloads what it shows when asked.
    /// </summary>
    public class PartBase : UserControl
    {
        public virtual void Reinitialize()
        {
        }
    }
}
