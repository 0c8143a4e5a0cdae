/*
 * A contents panel that builds its child parts lazily on first activation and forwards every
 * activation notice to them.
 */
using Soldetix.Auriga.App.Services;
using System.Windows.Forms;

namespace CyroRo.Apps.BackStage
{
    public partial class UpdatesContents : ContentsBase
    {
        UpdatesDetailsPart _updatesDetailsPart;
        UpdatesChannels _updatesChannels;

        public UpdatesContents()
        {
            InitializeComponent();
        }
        protected internal override void SendRaiseNotification(bool activate)
        {
            base.SendRaiseNotification(activate);

            // The empty-Controls check makes creation run once, on the first activate; a
            // deactivate before that creates nothing.
            if (activate && this.Controls.Count == 0)
            {
                CreateControls();
            }
            // Null-conditional because the details part exists only when UpdateCenter is
            // installed, and neither part exists before the first activation.
            _updatesDetailsPart?.SendRaiseNotification(activate);
            _updatesChannels?.SendRaiseNotification(activate);
        }
        private void CreateControls()
        {
            // The Fill part is added first so the later Top part docks before it and the channels
            // list fills the space below.
            this.Controls.Add(_updatesChannels = new UpdatesChannels { Dock = DockStyle.Fill });
            if (UpdateCenter.IsInstalled)
            {
                _updatesDetailsPart = new UpdatesDetailsPart { Dock = DockStyle.Top };
                this.Controls.Add(_updatesDetailsPart);
            }
            else
            {
                this.Controls.Add(new UpdatesNonePart { Dock = DockStyle.Top });
            }
        }
    }
}
