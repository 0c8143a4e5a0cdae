using System;
using System.Drawing;
using System.Windows.Forms;
using Belsavo.Help.UI.Properties;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using DevExpress.XtraEditors;

namespace Belsavo.Help.UI {
    /// <summary>
    /// The help window: the index on the left and the page on the right, both filled by the help
    /// controller. It opens where it was last placed (ConfigProxy.Window.HelpWindow) and keeps
    /// that place up to date while it is shown.
    /// </summary>
    internal sealed class HelpWindow : XtraForm {
        internal HelpWindow(IBelsavoHelpController controller) {
            var split = new SplitContainer { Dock = DockStyle.Fill };
            Controls.Add(split);
            Text = Resources.HelpWindowCaption;
            Size = new Size(820, 560);
            split.SplitterDistance = 240;

            CvHelpWindow place = ConfigProxy.Window.HelpWindow;
            if(place.IsValid) {
                StartPosition = FormStartPosition.Manual;
                Location = place.Location;
                Size = place.Size;
                if(place.State == FormWindowState.Maximized) {
                    WindowState = FormWindowState.Maximized;
                }
            }
            controller.Init(split.Panel1, split.Panel2);
        }

        protected override void OnLocationChanged(EventArgs e) {
            base.OnLocationChanged(e);
            KeepPlace();
        }

        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            KeepPlace();
        }

        private void KeepPlace() {
            if(Visible) {
                ConfigProxy.Window.HelpWindow.UpdateFromWindow(this);
            }
        }
    }
}
