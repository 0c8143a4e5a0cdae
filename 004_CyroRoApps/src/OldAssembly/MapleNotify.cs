/*
 * Runs the tray notification icon and its right-click menu. The constructor builds the menu and
 * subscribes to settings events. It also registers this object as the icon's callback handler,
 * which receives tooltip, double-click and context-menu requests. State that depends on the link
 * lives in an AdapterSysTray that exists only while ClientCtx.SLink is open: it is created on the
 * first ShowIcon or balloon call, rebuilt when the link opens, and freed when the link closes.
 * Menu changes are deferred through the shared AdapterSysTray.UpdateStatus flag and applied the
 * next time the menu is about to show. Commands reach the host through the OpenWindow,
 * OpenTaskController and QuitApplication events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using CyroRo.Apps.Adapters;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using CyroRo.Apps.Properties;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.App.WinForms.Notifications;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Win32.Enum;
using Soldetix.Auriga.Bs.Win32.Library;
using Soldetix.Auriga.Bs.Win32.Struct;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework.Components;

namespace CyroRo.Apps.OldAssembly
{
	public sealed class MapleNotify : LocalizableComponent, INotificationArea,
		INotificationIconCallbackHandler 
	{
		/// <summary>
		/// Only value used to request an icon from the notification hub; its single member is cast
		/// to Enum for GetAccess.
		/// </summary>
		private enum NotificationIconType
		{
			Standard = 0
		}
		/// <summary>
		/// Icon obtained from the hub in the constructor; its callbacks arrive on this object until
		/// Dispose clears the handler.
		/// </summary>
		private readonly INotificationIcon _notificationIcon;
		/// <summary>
		/// Tooltip length limit copied once at construction; CalcTooltip gives the task name
		/// whatever the head and tail leave of it.
		/// </summary>
		private readonly int _maxTooltipLength;
		#region Event :: OpenWindow
		public event EventHandler OpenWindow;
		/// <summary>
		/// Raised by the Open menu item, and by a double-click when the resolved action is
		/// OpenMainWindow.
		/// </summary>
		private void OnOpenWindow() {
			if (OpenWindow != null) 
				OpenWindow(this, EventArgs.Empty);
		}
		#endregion
		#region Event :: OpenTaskController
		public event EventHandler OpenTaskController;
		private void OnOpenTaskController() {
			if (OpenTaskController != null) 
				OpenTaskController(this, EventArgs.Empty);
		}
		#endregion
		#region Event :: QuitApplication
		public event EventHandler QuitApplication;
		private void OnQuitApplication() {
			if (QuitApplication != null) 
				QuitApplication(this, EventArgs.Empty);
		}
		#endregion

		#region Init+Deinit Code
		/// <summary>
		/// InitializeComponent must create the menu items before SetupDefaultCommandMenu reads
		/// miOpenCyroRo.Font. The business layer is not activated here; that waits for the first
		/// ShowIcon or balloon call.
		/// </summary>
		public MapleNotify()
		{
			InitializeComponent();
			InitializeStartContFeature();
			SetupDefaultCommandMenu();
			AttachEvents();

			INotificationHub notificationHub = ServiceHub.Ptr.Get<INotificationHub>();
			
			_maxTooltipLength = NotificationInfo.MaxTooltipLength;
			_notificationIcon = notificationHub.GetAccess((Enum)NotificationIconType.Standard);
			// The stopped icon goes first and the started icon second, matching MapleState Stopped
			// = 0 and Started = 1, which are used as icon indices.
			_notificationIcon.SetupIcons(
				Resources.TryIconStopped,
				Resources.TryIconStarted
				);
			_notificationIcon.SetCallbackHandler(this);
		}
		/// <summary>
		/// Unsubscribes from link and settings events and detaches the icon callback before the
		/// adapter, the bold font and the components are released.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				DeactivateBusinessLayer();
				DetachEvents();
				_notificationIcon.SetCallbackHandler(null);
				FreeBusinessObjects();

				Disposer.Dispose(ref defaultCommandFont);
				Disposer.Dispose(ref components);
			}
			base.Dispose(disposing);
		}
		#region Events
		private void AttachEvents() {
			CoreEvents.Settings.MaintainMenuStartContinuously += Settings_MaintainMenuStartContinuously;
			CoreEvents.Settings.MaintainQuickTasks += Settings_MaintainQuickTasks;
			CoreEvents.Settings.PolicyIconDoubleClick += Settings_PolicyIconDoubleClick;
		}
		private void DetachEvents() {
			CoreEvents.Settings.MaintainMenuStartContinuously -= Settings_MaintainMenuStartContinuously;
			CoreEvents.Settings.MaintainQuickTasks -= Settings_MaintainQuickTasks;
			CoreEvents.Settings.PolicyIconDoubleClick -= Settings_PolicyIconDoubleClick;
		}
		#endregion Events
		#region Misc Features
		/// <summary>
		/// startContMenuPresent starts false because InitializeComponent inserts no continuous
		/// start item.
		/// </summary>
		private void InitializeStartContFeature() {
			startContMenuPresent = false;
			startContMenuSetting = ConfigProxy.General.NotificationArea.MaintainStartContinuously;
		}
		#region PolicyIconDoubleClick feature
		private void Settings_PolicyIconDoubleClick() {
			SetupDefaultCommandMenu();
		}
		/// <summary>
		/// Bolds whichever command a double-click would run and gives the other the plain font of
		/// miExitCyroRo. The bold font is built once from miOpenCyroRo's font and reused
		/// afterwards. With assumeNoDatabase true, Open is bolded whatever action is configured.
		/// </summary>
		private void SetupDefaultCommandMenu(bool assumeNoDatabase = false) {
			if (defaultCommandFont == null)
				defaultCommandFont = new Font(miOpenCyroRo.Font, FontStyle.Bold);
			if (DeterminePolicyIconDoubleClick(assumeNoDatabase) == PolicyIconDoubleClick.OpenMainWindow) {
				miOpenCyroRo.Font = defaultCommandFont;
				miOpenTaskController.Font = miExitCyroRo.Font;
			} else {
				miOpenCyroRo.Font = miExitCyroRo.Font;
				miOpenTaskController.Font = defaultCommandFont;
			}
		}
		/// <summary>
		/// Without an open link, or with assumeNoDatabase, the result is OpenMainWindow and reverse
		/// is ignored. Otherwise reverse swaps the configured action: a configured
		/// OpenTaskController with reverse true yields OpenMainWindow.
		/// </summary>
		private static PolicyIconDoubleClick DeterminePolicyIconDoubleClick(
			bool assumeNoDatabase = false, 
			bool reverse = false
			) {
			if (assumeNoDatabase || !ClientCtx.SLink.IsOpen)
				return PolicyIconDoubleClick.OpenMainWindow;
			var v = ConfigProxy.General.NotificationArea.DoubleClickAction;
			if (reverse)
				v = (v == PolicyIconDoubleClick.OpenMainWindow
					? PolicyIconDoubleClick.OpenTaskController
					: PolicyIconDoubleClick.OpenMainWindow);
			return v;
		}
		private Font defaultCommandFont;
		#endregion PolicyIconDoubleClick feature
		#region StartContMenu feature
		/// <summary>
		/// When the setting is enabled, the continuous submenu is not inserted now; FullRefresh
		/// makes the next menu opening build it. When disabled, the item at StartContMenuItemIndex
		/// is removed only if present, so miStopTask moves back to that index.
		/// </summary>
		private void Settings_MaintainMenuStartContinuously() {
			startContMenuSetting = ConfigProxy.General.NotificationArea.MaintainStartContinuously;
			if (startContMenuSetting) {
				AdapterSysTray.UpdateStatus = AdapterSysTray.MenuUpdateStatus.FullRefresh;
				return;
			}
			if (startContMenuPresent) 
				trayContextMenu.Items.RemoveAt(StartContMenuItemIndex);
			startContMenuPresent = false;
		}
		#endregion
		#region MaintainQuickTasks feature
		private void Settings_MaintainQuickTasks() {
			menuQuickTaskVisible = ConfigProxy.General.NotificationArea.MaintainQuickTasks;
		}
		/// <summary>
		/// menuQuickTaskVisible stays null until first read, so the setting is fetched lazily here.
		/// If no adapter was attached through AttachQTaskManager, nothing is updated.
		/// </summary>
		private void UpdateQuickTasks(bool bLockedWindow) {
			if (menuQuickTaskVisible == null)
				menuQuickTaskVisible = ConfigProxy.General.NotificationArea.MaintainQuickTasks;
			if (adapterQTasks != null)
				adapterQTasks.UpdateQMenu((bool)menuQuickTaskVisible, bLockedWindow);
		}
		/// <summary>
		/// Hands the quick-task separator, the header and the eight slot items to the adapter,
		/// which fills them in UpdateQMenu.
		/// </summary>
		internal void AttachQTaskManager(AdapterQTasks adapterQTasks) {
			this.adapterQTasks = adapterQTasks;
			this.adapterQTasks.Attach(
				miQuickSep,
				miQuickName,
				miQuick1,
				miQuick2,
				miQuick3,
				miQuick4,
				miQuick5,
				miQuick6,
				miQuick7,
				miQuick8
				);
		}
		private AdapterQTasks adapterQTasks;
		#endregion
		#endregion Misc Features
		#endregion
		#region Feature :: balloon
		#region Public Members
		public void ShowBalloonWarning(string title, string body) 
		{
			ShowBalloon(title, body, NOTIFYICON_INFO.WARNING);
		}        
		public void ShowBalloonInformation(string title, string body) 
		{
			ShowBalloon(title, body, NOTIFYICON_INFO.INFO);
		}
		public void ShowBalloonError(string title, string body)
		{
			ShowBalloon(title, body, NOTIFYICON_INFO.ERROR);
		}
		/// <summary>
		/// ActivateBusinessLayer acts only once, so the first balloon also wires up the link
		/// events. The icon is brought in line with the running state before the balloon is queued.
		/// </summary>
		private void ShowBalloon(string title, string body, NOTIFYICON_INFO balloonIconType)
		{
			ActivateBusinessLayer();
			_notificationIcon.ChangeIcon(GetIconIndex());
			_notificationIcon.QueueBalloon(title, body, balloonIconType);
		}
		/// <summary>
		/// The icon index follows the adapter: no adapter, or one that is not running, gives
		/// Stopped (0); otherwise Started (1).
		/// </summary>
		public void ShowIcon(bool fShow)
		{
			ActivateBusinessLayer();
			if (fShow)
				_notificationIcon.ShowIcon(
					adapterSysTray == null || !adapterSysTray.IsRunning
					? (int)MapleState.Stopped
					: (int)MapleState.Started
					);
			else
				_notificationIcon.HideIcon();
		}
		#endregion
		private void TrayIconUpdateOnBusinessChange() {
			_notificationIcon.ChangeIcon(GetIconIndex());
		}
		private int GetIconIndex() {
			return adapterSysTray == null || !adapterSysTray.IsRunning
				? (int)MapleState.Stopped
				: (int)MapleState.Started;
		}
		#endregion
		#region Feature :: CyroRo tooltip generation
		/// <summary>
		/// Three cases. No open link gives the no-database text. An absent or idle adapter gives
		/// the stopped text with the database file name. Otherwise the result is head + task name +
		/// tail, and the name gets what the limit leaves: a limit of 100 with a 30-character head
		/// and a 20-character tail leaves 50.
		/// </summary>
		string INotificationIconCallbackHandler.CalcTooltip()
		{
			if(!ClientCtx.SLink.IsOpen)
				return MapleNotifyResx.TrayTooltipNoDatabase;
			if(adapterSysTray == null || !adapterSysTray.IsRunning)
				return String.Format(
					MapleNotifyResx.TrayTooltipStopped, 
					System.IO.Path.GetFileName(ClientCtx.SLink.DbLocation)
					);
			var fShowSecond = ConfigProxy.General.Fmt.FmtShowLabourValueNotification;
			string sDuration = FormattingCenter.DurationAndValue.Format(
				ClientCtx.VJob.GetDurationValue(), 
				ConfigProxy.General.Fmt.FmtDurationNotification, 
				fShowSecond
				);
			string head = String.Format(
				MapleNotifyResx.TrayTooltipRunningLongHead, 
				System.IO.Path.GetFileName(ClientCtx.SLink.DbLocation)
				);
			string tail = String.Format(
				MapleNotifyResx.TrayTooltipRunningLongTail, 
				sDuration
				);
			int maxName = _maxTooltipLength - head.Length - tail.Length;
			return head + GetTaskNameMaxLength(adapterSysTray.TaskId, maxName) + tail;
		}
		private string GetTaskNameMaxLength(DbIntWn taskId, int maxName)
		{
			return ClientCtx.VTasks.GetTaskFullName(taskId)
				.GetPathOfMaxLength(maxName);
		}
		#endregion
		#region Feature :: Double Click
		/// <summary>
		/// Holding Ctrl while double-clicking swaps the configured action, but without an open link
		/// the main window always opens.
		/// </summary>
		void INotificationIconCallbackHandler.DoubleClick() {
			if (DeterminePolicyIconDoubleClick(false, LibUser32.GetKeyStatePressed(VIRTUALKEY.VK_CONTROL))
				== PolicyIconDoubleClick.OpenMainWindow)
				OnOpenWindow();
			else
				OnOpenTaskController();
		}
		#endregion
		#region Feature :: right-click context-menu
		/// <summary>
		/// Values double as icon indices for ChangeIcon and ShowIcon, in the order passed to
		/// SetupIcons.
		/// </summary>
		private enum MapleState
		{
			Started = 1, Stopped = 0
		}
		private void miOpenCyroRo_Click(object sender, EventArgs e) {
			OnOpenWindow();
		}
		private void miOpenTaskController_Click(object sender, EventArgs e) {
			OnOpenTaskController();
		}
		private void miExitCyroRo_Click(object sender, EventArgs e) {
			OnQuitApplication();
		}
		#region Start/Stop Tasks & Quick Tasks
		private void adapterSysTray_JobChanged() {
			TrayIconUpdateOnBusinessChange();
		}
		private void miStopTask_Click(object sender, EventArgs e) {
			StandardOperations.Running.Stop(false);
		}
		private void miStopEditTask_Click(object sender, EventArgs e) {
			StandardOperations.Running.Stop(true);
		}
		#endregion
		#region Show trayContextMenu 
		/// <summary>
		/// Menu state is brought up to date just before showing, so deferred rebuilds take effect
		/// at this point.
		/// </summary>
		void INotificationIconCallbackHandler.ShowContextMenu(POINT cursorPos) {
			OnContextMenuAboutToShow();
			trayContextMenu.Show(cursorPos.x, cursorPos.y);
		}
		/// <summary>
		/// A locked dialog disables every command. Otherwise pending UpdateStatus work runs:
		/// FullRefresh rebuilds both start submenus and then updates the checks, while ActiveTask
		/// only updates the checks; either resets the status to InTact. While the dialog is locked
		/// the status is left as it is, so the work waits for a later opening.
		/// </summary>
		private void OnContextMenuAboutToShow() {
			IFormManager formManager = ServiceHub.Ptr.Get<IFormManager>();
			bool bLockedWindow = formManager.IsDialogLocked();

			miExitCyroRo.Enabled = !bLockedWindow;
			miOpenCyroRo.Enabled = !bLockedWindow;
			miOpenTaskController.Enabled = !bLockedWindow && ClientCtx.SLink.IsOpen;
			UpdateQuickTasks(bLockedWindow);

			if (bLockedWindow) {
				miStopEditTask.Enabled = miStopTask.Enabled = false;
				trayContextMenu.Items[StartMenuItemIndex].Enabled = false;
				if (startContMenuPresent)
					trayContextMenu.Items[StartContMenuItemIndex].Enabled = false;
			} else {
				miStopEditTask.Enabled =
					miStopTask.Enabled = (adapterSysTray != null && adapterSysTray.IsRunning);
				trayContextMenu.Items[StartMenuItemIndex].Enabled = true;
				if (startContMenuPresent)
					trayContextMenu.Items[StartContMenuItemIndex].Enabled = true;
				if (AdapterSysTray.UpdateStatus == AdapterSysTray.MenuUpdateStatus.FullRefresh) {
					// The plain start item is rebuilt first; replacing it keeps the item count, so
					// the continuous index stays valid.
					RebuildQuickTaskMenu(false); // Start
					RebuildQuickTaskMenu(true);  // Start Cont
					CheckActiveQuickTask();
					AdapterSysTray.UpdateStatus = AdapterSysTray.MenuUpdateStatus.InTact;
				} else if (AdapterSysTray.UpdateStatus == AdapterSysTray.MenuUpdateStatus.ActiveTask) {
					CheckActiveQuickTask();
					AdapterSysTray.UpdateStatus = AdapterSysTray.MenuUpdateStatus.InTact;
				}
			}
		}
		/// <summary>
		/// Builds a fresh submenu from a text-only clone of the template and puts it at its fixed
		/// index. The continuous variant is skipped while its setting is off, and the first time it
		/// is inserted rather than replaced. With no adapter or no shortcuts, the disabled
		/// placeholder is added instead, and the same placeholder instance is reused on every
		/// rebuild.
		/// </summary>
		private void RebuildQuickTaskMenu(bool fCont) {
			if (fCont && !startContMenuSetting)
				return;
			var miTemplate = fCont ? miStartTaskCont : miStartTask;
			var miNoValidTasksTemplate = fCont ? miNoValidTasksCont : miNoValidTasks;
			int menuItemIndex = fCont ? StartContMenuItemIndex : StartMenuItemIndex;
			ToolStripMenuItem m = Clone(miTemplate);
			if (adapterSysTray != null && adapterSysTray.ShortcutsCount > 0) 
				adapterSysTray.PopulateMenu(m, fCont);
			else m.DropDownItems.Add(miNoValidTasksTemplate);
			if (fCont) {
				if (startContMenuPresent)
					trayContextMenu.Items.RemoveAt(menuItemIndex);
				trayContextMenu.Items.Insert(menuItemIndex, m);
				startContMenuPresent = true;
			} else {
				// The plain start item always sits at StartMenuItemIndex from InitializeComponent
				// onward, so it is replaced unconditionally.
				trayContextMenu.Items.RemoveAt(menuItemIndex);
				trayContextMenu.Items.Insert(menuItemIndex, m);
			}
		}
		private void adapterSysTray_TaskChosen(DbIntWn taskId) {
			StandardOperations.Project.StartFromSysTray(taskId, false);
		}
		private void adapterSysTray_TaskChosenCont(DbIntWn taskId) {
			StandardOperations.Project.StartFromSysTray(taskId, true);
		}
		/// <summary>
		/// Sets the stop items from the running state and lets the adapter mark the active task in
		/// each start submenu that is present.
		/// </summary>
		private void CheckActiveQuickTask() {
			if(adapterSysTray!=null) {
				// Taskbar Start|Stop Functions
				miStopEditTask.Enabled =
					miStopTask.Enabled = adapterSysTray.IsRunning;
				adapterSysTray.UpdateMenuCheck((ToolStripMenuItem)trayContextMenu.Items[StartMenuItemIndex]);
				if(startContMenuPresent) 
					adapterSysTray.UpdateMenuCheck((ToolStripMenuItem)trayContextMenu.Items[StartContMenuItemIndex]);
			} else {
				miStopEditTask.Enabled =
					miStopTask.Enabled = false;
			}
		}
		private IContainer components;
		private ContextMenuStrip trayContextMenu;
		private ToolStripMenuItem miOpenCyroRo;
		private ToolStripMenuItem miOpenTaskController;
		private ToolStripMenuItem miExitCyroRo;
		private ToolStripMenuItem miStopTask;
		private ToolStripMenuItem miStopEditTask;
		private ToolStripMenuItem miStartTask;
		private ToolStripMenuItem miStartTaskCont;
		private ToolStripSeparator miSep100;
		private ToolStripSeparator miSep101;
		private ToolStripMenuItem miNoValidTasks;
		private ToolStripMenuItem miNoValidTasksCont;
		private ToolStripSeparator miQuickSep;
		private ToolStripMenuItem miQuickName;
		private ToolStripMenuItem miQuick1;
		private ToolStripMenuItem miQuick2;
		private ToolStripMenuItem miQuick3;
		private ToolStripMenuItem miQuick4;
		private ToolStripMenuItem miQuick5;
		private ToolStripMenuItem miQuick6;
		private ToolStripMenuItem miQuick7;
		private ToolStripMenuItem miQuick8;
		/// <summary>
		/// miStartTask and miStartTaskCont serve only as templates. The menu gets a clone of the
		/// start item, and no continuous item yet.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ResourceManager rs = new System.Resources.ResourceManager(typeof(MapleNotify));
			trayContextMenu = new ContextMenuStrip();
			miNoValidTasks = new PinnedMenuItem{Enabled=false};
			miNoValidTasksCont = new PinnedMenuItem { Enabled = false };
			miOpenCyroRo = new ToolStripMenuItem(rs.GetString("miOpenCyroRo.Text"));
			miOpenCyroRo.Click += new System.EventHandler(this.miOpenCyroRo_Click);
			miOpenTaskController = new ToolStripMenuItem(rs.GetString("miOpenTaskController.Text"));
			miOpenTaskController.Click += new System.EventHandler(this.miOpenTaskController_Click);
			miStartTask = new ToolStripMenuItem(rs.GetString("miStartTask.Text"));
			miStartTaskCont = new ToolStripMenuItem(rs.GetString("miStartTaskCont.Text"));
			miStopTask = new ToolStripMenuItem(rs.GetString("miStopTask.Text"));
			miStopTask.Click += new System.EventHandler(this.miStopTask_Click);
			miStopTask.Enabled = false;
			miStopTask.Image = Resources.taskbar_ico_stop.ToBitmap();
			miStopEditTask = new ToolStripMenuItem(rs.GetString("miStopEditTask.Text"));
			miStopEditTask.Click += new System.EventHandler(this.miStopEditTask_Click);
			miStopEditTask.Enabled = false;
			miStopEditTask.Image = Resources.taskbar_ico_stop_rev.ToBitmap();
			miExitCyroRo = new ToolStripMenuItem(rs.GetString("miExitCyroRo.Text"));
			miExitCyroRo.Click += new System.EventHandler(this.miExitCyroRo_Click);
			miSep100 = new ToolStripSeparator();
			miSep101 = new ToolStripSeparator();
			miQuickSep = new ToolStripSeparator();
			miQuickName = new ToolStripMenuItem
			              	{
			              		Text = "--- Favourite Projects ---",
			              		Enabled = false,
			              		Image = Resources.QuickTask,
			              	};
			miQuickName.Font = new Font(miQuickName.Font, FontStyle.Italic);
			miQuick1 = new QuickMenuItem{Text = "Q1"};
			miQuick2 = new QuickMenuItem { Text = "Q2" };
			miQuick3 = new QuickMenuItem { Text = "Q3" };
			miQuick4 = new QuickMenuItem { Text = "Q4" };
			miQuick5 = new QuickMenuItem { Text = "Q5" };
			miQuick6 = new QuickMenuItem { Text = "Q6" };
			miQuick7 = new QuickMenuItem { Text = "Q7" };
			miQuick8 = new QuickMenuItem { Text = "Q8" };
			trayContextMenu.RightToLeft = ((RightToLeft)(rs.GetObject("trayContextMenu.RightToLeft")));
			trayContextMenu.Items.AddRange
				(
					new ToolStripItem[]
				 		{
							miOpenCyroRo,
							miOpenTaskController,
							miQuickSep, miQuickName,
							miQuick1, miQuick2,
							miQuick3, miQuick4,
							miQuick5, miQuick6,
							miQuick7, miQuick8,
							miSep100,
							Clone(miStartTask),
							miStopTask,
							miStopEditTask,
							miSep101,
							miExitCyroRo
						}
				);
		}
		/// <summary>
		/// Copies only the text: the result has no submenu, handlers or image, so the templates
		/// stay untouched and each rebuild starts empty.
		/// </summary>
		private ToolStripMenuItem Clone(ToolStripMenuItem op) {
			return new ToolStripMenuItem(op.Text);
		}
        /// <summary>
        /// Positions follow the item order in InitializeComponent, where 13 is the start item after
        /// miSep100. Index 14 holds miStopTask until the continuous submenu is inserted there, so
        /// code that touches 14 checks startContMenuPresent first.
        /// </summary>
        private const int StartMenuItemIndex = 13;
        private const int StartContMenuItemIndex = 14;
		/// <summary>
		/// Last value read from the MaintainStartContinuously setting; RebuildQuickTaskMenu skips
		/// the continuous submenu while it is false.
		/// </summary>
		private bool startContMenuSetting;
		private bool startContMenuPresent;
		/// <summary>
		/// Null means the MaintainQuickTasks setting has not been read yet.
		/// </summary>
		private bool? menuQuickTaskVisible;
		#endregion Staet/Stop Tasks & Quick Tasks
		#endregion
		private AdapterSysTray adapterSysTray;
		/// <summary>
		/// Set by ActivateBusinessLayer so that repeated ShowIcon or balloon calls subscribe only
		/// once.
		/// </summary>
		private bool isActivated;
		#region Business Layer Creation / Destruction
		private void FreeBusinessObjects() {
			Disposer.Dispose(ref adapterSysTray);
		}

		/// <summary>
		/// Subscribes to link opening and closing, creates the adapter at once if the link is
		/// already open, and refreshes the bold default command.
		/// </summary>
		private void ActivateBusinessLayer()
		{
			if (isActivated)
				return;
			ClientEvents.ServerLinkOpened += businessLayer_BusinessOpened;
			ClientEvents.ServerLinkClosing += businessLayer_BusinessClosing;
			if (ClientCtx.SLink.IsOpen)
				ActivateBusinessItems();
			SetupDefaultCommandMenu();
			isActivated = true;
		}

		/// <summary>
		/// Unsubscribes from link events and bolds Open as if no database were present;
		/// FreeBusinessObjects frees the adapter separately.
		/// </summary>
		private void DeactivateBusinessLayer()
		{
			if (!isActivated)
				return;
			ClientEvents.ServerLinkOpened -= businessLayer_BusinessOpened;
			ClientEvents.ServerLinkClosing -= businessLayer_BusinessClosing;
			SetupDefaultCommandMenu(assumeNoDatabase:true);
		}

		/// <summary>
		/// Creates the adapter, re-evaluates the default command, requests a full menu rebuild for
		/// the next opening and updates the icon.
		/// </summary>
		private void businessLayer_BusinessOpened() {
			ActivateBusinessItems();
			SetupDefaultCommandMenu();
			AdapterSysTray.UpdateStatus = AdapterSysTray.MenuUpdateStatus.FullRefresh;
			TrayIconUpdateOnBusinessChange();
		}

		/// <summary>
		/// Frees the adapter first, so the icon update below finds no adapter and shows Stopped.
		/// </summary>
		private void businessLayer_BusinessClosing() {
			FreeBusinessObjects();
			SetupDefaultCommandMenu(assumeNoDatabase: true);
			AdapterSysTray.UpdateStatus = AdapterSysTray.MenuUpdateStatus.FullRefresh;
			TrayIconUpdateOnBusinessChange();
		}

		/// <summary>
		/// Two preconditions are checked: the link must be open and no adapter may exist yet, so a
		/// link-opened event without a preceding closing throws. The new adapter's job and
		/// task-choice events drive the icon and the start operations.
		/// </summary>
		private void ActivateBusinessItems() {
			if (!ClientCtx.SLink.IsOpen)
				throw new InvalidOperationException(
					"MapleNotify.ActivateBusinessItems :: Business layer not open."
					);
			if(adapterSysTray!=null)
				throw new InvalidOperationException(
					"MapleNotify.ActivateBusinessItems :: AdapterSysTray already initialized"
					);

			adapterSysTray = new AdapterSysTray();
			adapterSysTray.Initialize();
			adapterSysTray.JobChanged +=
				adapterSysTray_JobChanged;
			adapterSysTray.TaskChosen += 
				adapterSysTray_TaskChosen;
			adapterSysTray.TaskChosenCont += 
				adapterSysTray_TaskChosenCont;
		}
		#endregion
	}
}
