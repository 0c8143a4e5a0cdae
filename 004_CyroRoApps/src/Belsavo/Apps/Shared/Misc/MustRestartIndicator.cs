using System.Windows.Forms;

namespace Belsavo.Apps.Shared.Misc
{
    /// <summary>
    /// A small restart mark placed beside a setting whose change takes effect only after the
    /// program restarts; its owner shows it while the chosen value differs from the running one.
    /// </summary>
    public class MustRestartIndicator : PictureBox
    {
        public MustRestartIndicator()
        {
            Image = CyroRo.Apps.Properties.Resources.Restart12;
            SizeMode = PictureBoxSizeMode.CenterImage;
        }
    }
}
