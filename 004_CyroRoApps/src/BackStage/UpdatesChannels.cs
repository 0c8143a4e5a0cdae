/*
 * Shows one row per update channel for installing other builds, fed by the shared version manager
 * in CoreCtx. The constructor builds the rows and starts a version check. New-version events reach
 * the rows only while SendRaiseNotification(true) keeps a subscription, which
 * SendRaiseNotification(false) or Dispose removes. The refresh link repeats the check and re-reads
 * each row's shortcut.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Belsavo.Apps.Defs;
using JetBrains.Annotations;
using Soldetix.Auriga.Bs.Tools.Extensions;
using Soldetix.Builder.Framework;
using Soldetix.Builder.Framework.Controls;

namespace CyroRo.Apps.BackStage
{
	public class UpdatesChannels : UserControl
	{
		/// <summary>
		/// Guards against subscribing twice, so one event runs UpdateInstallLinks once.
		/// </summary>
		private bool _attachedToEvent = false;

		/// <summary>
		/// Keyed by channel; Add throws if the same channel is added twice.
		/// </summary>
		private readonly Dictionary<ApkChannelId, UpdateChannel> _updateChannels = new Dictionary<ApkChannelId, UpdateChannel>();
		private IContainer components;
		private SoldetixSepLine soldetixLine;
		protected Label backStageTitle;
		private UpdatesContents updateCh;
		private Label labelInfo;
		private LinkLabel lblRefresh;

		public UpdatesChannels()
		{
			InitializeComponent();

			CoreCtx.VerManager.UpdateShortcuts();
			CoreCtx.VerManager.UpdateAsync(null);

			if (ApkCompilation.IsDebug)
			{
				AddChannel(ApkChannelId.Intern); // development channel
			}
			AddChannel(ApkChannelId.Alpha); // unstable channel
			AddChannel(ApkChannelId.Beta); // test channel
			AddChannel(ApkChannelId.Rtm); // production  channel
		}

		private void AddChannel([NotNull] ApkChannelId channelId)
		{
			// Rtm never gets a row; the constructor's Rtm call returns here without adding
			// anything.
			if (ApkChannelId.Rtm == channelId)
				return;

			UpdateChannel ch = new UpdateChannel
			{
				Font = updateCh.Font,
				ShortCut = CoreCtx.VerManager.GetShortcut(channelId),
				BuildId = channelId,
				Dock = DockStyle.Top
			};

			_updateChannels.Add(channelId, ch);
			
			updateCh.Controls.Add(ch);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				components?.Dispose();

				// Unsubscribes so the version manager no longer references a disposed control.
				DetachFromVersionManager();
			}
			base.Dispose(disposing);
		}

		internal void SendRaiseNotification(bool activate)
		{
			if (activate && !_attachedToEvent)
			{
				CoreCtx.VerManager.NewVersionFound += OnNewVersionFound;
				_attachedToEvent = true;
			}

			if (!activate)
				DetachFromVersionManager();
		}

		private void DetachFromVersionManager()
		{
			if (_attachedToEvent)
			{
				CoreCtx.VerManager.NewVersionFound -= OnNewVersionFound;
				_attachedToEvent = false;
			}
		}

		private void OnNewVersionFound() =>
			this.InvokeIfRequired(UpdateInstallLinks);

		private void UpdateInstallLinks()
		{
			Dictionary<ApkChannelId, NewVersionInfo> verMap = CoreCtx.VerManager.GetMostRecentAll();

			foreach (var entry in _updateChannels)
			{
				// Each row gets its own channel's entry from a single snapshot of all channels.
				entry.Value.UpdateNewVersion(verMap.TryGetOrDefault(entry.Key));
			}
		}

		private void lblRefresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			CoreCtx.VerManager.UpdateShortcuts();
			// Results from UpdateAsync arrive later through NewVersionFound and reach the rows
			// only while subscribed.
			CoreCtx.VerManager.UpdateAsync(null);

			foreach (var entry in _updateChannels)
			{
				entry.Value.ShortCut = CoreCtx.VerManager.GetShortcut(entry.Key);
			}
		}

		private void InitializeComponent()
		{
			this.backStageTitle = new System.Windows.Forms.Label();
			this.labelInfo = new System.Windows.Forms.Label();
			this.soldetixLine = new Soldetix.Builder.Framework.Controls.SoldetixSepLine();
			this.lblRefresh = new System.Windows.Forms.LinkLabel();
			this.updateCh = new CyroRo.Apps.BackStage.UpdatesContents();
			this.SuspendLayout();
			// 
			// backStageTitle
			// 
			this.backStageTitle.BackColor = System.Drawing.Color.Transparent;
			this.backStageTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.backStageTitle.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.backStageTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.backStageTitle.Location = new System.Drawing.Point(0, 20);
			this.backStageTitle.Name = "backStageTitle";
			this.backStageTitle.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.backStageTitle.Size = new System.Drawing.Size(614, 30);
			this.backStageTitle.TabIndex = 3;
			this.backStageTitle.Text = "Other Channels";
			// 
			// labelInfo
			// 
			this.labelInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelInfo.Location = new System.Drawing.Point(0, 55);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Padding = new System.Windows.Forms.Padding(14, 0, 0, 0);
			this.labelInfo.Size = new System.Drawing.Size(614, 14);
			this.labelInfo.TabIndex = 6;
			this.labelInfo.Text = "You can install from here Belsavo Tracker versions published in other channels";
			// 
			// soldetixLine
			// 
			this.soldetixLine.BackColor = System.Drawing.Color.Transparent;
			this.soldetixLine.Dock = System.Windows.Forms.DockStyle.Top;
			this.soldetixLine.Location = new System.Drawing.Point(0, 50);
			this.soldetixLine.Name = "soldetixLine";
			this.soldetixLine.Size = new System.Drawing.Size(614, 5);
			this.soldetixLine.TabIndex = 4;
			// 
			// lblRefresh
			// 
			this.lblRefresh.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblRefresh.LinkArea = new System.Windows.Forms.LinkArea(1, 12);
			this.lblRefresh.Location = new System.Drawing.Point(0, 69);
			this.lblRefresh.Name = "lblRefresh";
			this.lblRefresh.Padding = new System.Windows.Forms.Padding(14, 0, 0, 4);
			this.lblRefresh.Size = new System.Drawing.Size(614, 18);
			this.lblRefresh.TabIndex = 7;
			this.lblRefresh.TabStop = true;
			this.lblRefresh.Text = "(refresh info)";
			this.lblRefresh.UseCompatibleTextRendering = true;
			this.lblRefresh.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblRefresh_LinkClicked);
			// 
			// updateCh
			// 
			this.updateCh.AutoSize = true;
			this.updateCh.BackColor = System.Drawing.Color.Transparent;
			this.updateCh.Dock = System.Windows.Forms.DockStyle.Fill;
			this.updateCh.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.updateCh.Location = new System.Drawing.Point(0, 87);
			this.updateCh.Name = "updateCh";
			this.updateCh.Size = new System.Drawing.Size(614, 173);
			this.updateCh.TabIndex = 5;
			// 
			// UpdatesChannels
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.updateCh);
			this.Controls.Add(this.lblRefresh);
			this.Controls.Add(this.labelInfo);
			this.Controls.Add(this.soldetixLine);
			this.Controls.Add(this.backStageTitle);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Name = "UpdatesChannels";
			this.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
			this.Size = new System.Drawing.Size(614, 260);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
