/*
 * A row control for one update channel, driven entirely through its setters and methods by an
 * outside caller. Setting BuildId shows the channel and its description, setting ShortCut switches
 * the run button between a "run installed" and a "not installed" state, and UpdateNewVersion shows
 * or hides the web install link. All display text is read from the ResText of the designer's
 * TextTranslator components. A link click passes the stored version info to
 * CoreCtx.Updates.InstallFromWeb, whose start and finish callbacks disable the link and then
 * restore it.
 */
using Belsavo.Apps.Defs;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Builder.Framework;
using System;
using System.Windows.Forms;

namespace CyroRo.Apps.BackStage
{
    public partial class UpdateChannel : UserControl
    {
        private ApkChannelId _buildId;
        public ApkChannelId BuildId
        {
            get { return _buildId; }
            set
            {
                _buildId = value;
                lblBuild.Text = value.ToString();
                // Rtm, Beta and Alpha each get their own text; any other channel value falls back
                // to the test text.
                lblInfo.Text = GetInfoText(value);
            }
        }

        private string _shortCut;
        public string ShortCut
        {
            get { return _shortCut; }
            set
            {
                _shortCut = value;
                // The button is enabled with run text and icon only when IsRegular holds for the
                // shortcut; otherwise it is disabled, relabelled and its image cleared.
                if (_shortCut.IsRegular())
                {
                    btnRunInstalled.Enabled = true;
                    btnRunInstalled.Text = btnInstalled.ResText;
                    btnRunInstalled.Image = Properties.Resources.RunOutline;
                    btnRunInstalled.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
                }
                else
                {
                    btnRunInstalled.Enabled = false;
                    btnRunInstalled.Text = btnNotInstalled.ResText;
                    btnRunInstalled.Image = null;
                }
            }
        }
        private string GetInfoText(ApkChannelId value)
        {
            switch (value)
            {
                case ApkChannelId.Rtm: return txtInfoRelease.ResText;
                case ApkChannelId.Beta: return txtInfoBeta.ResText;
                case ApkChannelId.Alpha: return txtInfoAlfa.ResText;
                default: return txtInfoTest.ResText;
            }
        }

        public UpdateChannel() { InitializeComponent(); }

        private void btnRunInstalled_Click(object sender, EventArgs e)
        {
            // Rechecked on click so Process.Start never receives a shortcut that failed IsRegular.
            if (_shortCut.IsRegular())
            {
                System.Diagnostics.Process.Start(_shortCut);
            }
        }

        NewVersionInfo _versionInfo;
        internal void UpdateNewVersion(NewVersionInfo newVersionInfo)
        {
            _versionInfo = newVersionInfo;
            if (_versionInfo != null)
            {
                // With a null Version the ?. yields null, so the label shows just the prefix text.
                lblWebVersion.Text = txtVersion.ResText + _versionInfo.Version?.ToString();
                lblWebLink.Visible = true;
                lblWebVersion.Visible = true;
            }
            else
            {
                lblWebLink.Visible = false;
                lblWebVersion.Visible = false;
            }
        }
        private void lblWebLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_versionInfo != null)
            {
                // Only the finish callback is wrapped in InvokeIfRequired, so FinishedInstalling
                // updates the link on the control's thread; StartInstalling is passed as is.
                CoreCtx.Updates.InstallFromWeb(_versionInfo, StartInstalling, () => { this.InvokeIfRequired(FinishedInstalling); });
            }
        }
        private void StartInstalling()
        {
            // Disabling the link blocks another InstallFromWeb call until FinishedInstalling
            // re-enables it.
            lblWebLink.Enabled = false;
            lblWebLink.Text = txtInstalling.ResText;

        }

        private void FinishedInstalling()
        {
            lblWebLink.Enabled = true;
            lblWebLink.Text = txtFromWeb.ResText;

        }
    }
}
