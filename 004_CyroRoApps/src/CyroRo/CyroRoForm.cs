/*
 * Hosts the main ribbon window of the application: an MDI container whose child windows show as
 * tabs, with ribbon pages for database, project and task commands, a status bar and a backstage
 * view. The constructor builds the controls and creates a MainFormConnector. IStartup.StartUp must
 * run after that to initialize the connector, set the window icon and start refreshing ribbon
 * button state on idle and on page change. Most ribbon clicks either call a connector command or
 * pass the active MDI child's adapter to StandardOperations, so the selected tab decides what a
 * button acts on. Closing either minimizes the window or asks the connector whether the
 * application may quit, and backstage tabs are told when they become active or inactive.
 */
using System;
using System.Windows.Forms;
using Belsavo.Help;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Ribbon;
using CyroRo.Apps;
using CyroRo.Apps.BackStage;
using CyroRo.Apps.OldAssembly;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools.Extensions;
using Soldetix.Auriga.Bs.Win32.Enum;
using Soldetix.Auriga.Bs.Win32.Library;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework;
using Soldetix.Builder.Framework.DvExpress;
using WinTools = Soldetix.Auriga.App.WinForms.WinTools;

namespace CyroRo
{
    /// <summary>
    /// Exposes its ribbon, status bar items and pages to the connector through IMainFormConnector.
    /// It answers IUIProvider queries by forwarding them to the active MDI child, and it runs its
    /// late setup through IStartup.
    /// </summary>
    public sealed class CyroRoForm : NxRibbonForm, IMainFormConnector, IUIProvider, IStartup
    {
        /// <summary>
        /// Assigned in the constructor only after InitializeComponent has run, so it is still null
        /// while the designer setup moves or resizes the form. It is disposed in Dispose.
        /// </summary>
        private readonly CyroRo.Apps.MainFormConnector connector;
        /// <summary>
        /// Set in OnFormClosed. After that, OnBackstageActivation returns early, so no backstage
        /// page gets activation notifications once the form has closed.
        /// </summary>
        private bool formClosed;
        /// <summary>
        /// Hidden form used as this form's Owner from handle creation until handle destruction.
        /// </summary>
        private Form fakeOwner;
        /// <summary>
        /// One-shot flag. StartUp sets it, and the next SetVisibleCore call is swallowed and clears
        /// it.
        /// </summary>
        private bool ignoreFirstSetVisibleCoreCall;
        /// <summary>
        /// Backstage tab that last received SendRaiseNotification(true). It is null while the
        /// backstage is closed, so the next activation has nothing to deactivate.
        /// </summary>
        private BackstageViewTabItem lastViewToReceiveActivate;
        private System.ComponentModel.IContainer components;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel;
        private Soldetix.Builder.Framework.DvExpress.NxRibbonStatusBar ribbonStatusBar;
        private Soldetix.Builder.Framework.DvExpress.NxRibbonControl ribbonControl;
        private DevExpress.Utils.ImageCollection ribbonImageCollection16;
        private DevExpress.XtraBars.BarSubItem xStatusBarRestart;
        private DevExpress.XtraBars.BarButtonItem barButtonRestartQtt;
        private Soldetix.Builder.Framework.DvExpress.BarPictureItem xStatusBarUpdates;
        private Soldetix.Builder.Framework.DvExpress.BarPictureItem xStatusBarInfos;
        private DevExpress.XtraBars.BarStaticItem xStatusBarDatabase;
        private DevExpress.XtraBars.BarStaticItem xStatusBarFiller;
        private DevExpress.XtraBars.BarButtonItem barButtonItemTaskController;
        private DevExpress.XtraBars.BarButtonItem barButtonItemProjects;
        private DevExpress.XtraBars.BarButtonItem barButtonItemTasks;
        private DevExpress.XtraBars.BarButtonItem barButtonItemHelpContents;
        private DevExpress.XtraBars.BarButtonItem barButtonItemExportWizard;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageProjects;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup6;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup7;
        private DevExpress.XtraBars.BarButtonItem barBtnProjectNew;
        private DevExpress.XtraBars.BarButtonItem barBtnProjectModify;
        private DevExpress.XtraBars.BarButtonItem barBtnProjectRename;
        private DevExpress.XtraBars.BarButtonItem barBtnTaskReparent;
        private DevExpress.XtraBars.BarButtonItem barBtnTaskDelete;
        private DevExpress.XtraBars.BarButtonItem barBtnTaskContainer;
        private DevExpress.XtraBars.BarButtonItem barBtnTaskPinned;
        private DevExpress.XtraBars.BarButtonItem barBtnTaskHidden;
        private DevExpress.XtraBars.BarButtonItem barBtnTaskStart;
        private DevExpress.XtraBars.BarButtonItem barBtnTaskStartCont;
        private DevExpress.XtraBars.BarButtonItem barBtnTaskStop;
        private DevExpress.XtraBars.BarButtonItem barBtnTaskStopReview;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup8;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageProjectStructure;
        private DevExpress.XtraBars.BarButtonItem barBtnTaskSort;
        private DevExpress.XtraBars.BarButtonItem barBtnTaskStructCopy;
        private DevExpress.XtraBars.BarButtonItem barBtnTaskStructPaste;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageTasks;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup12;
        private DevExpress.XtraBars.BarButtonItem barBtnWiNewOnDate;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup13;
        private DevExpress.XtraBars.BarButtonItem barBtnWiNewToday;
        private DevExpress.XtraBars.BarButtonItem barBtnWiNewCont;
        private DevExpress.XtraBars.BarButtonItem barBtnWiDuplicate;
        private DevExpress.XtraBars.BarButtonItem barBtnWiDuplicateToday;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup14;
        private DevExpress.XtraBars.BarButtonItem barBtnWiModify;
        private DevExpress.XtraBars.BarButtonItem barBtnWiDelete;
        private DevExpress.XtraBars.BarButtonItem barBtnWiStartSameTask;
        private DevExpress.XtraBars.BarButtonItem barBtnWiStartSameTaskCont;
        private DevExpress.XtraBars.BarButtonItem barBtnWiRestart;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup16;
        private DevExpress.XtraBars.BarButtonItem barBtnWiClipboard;
        private DevExpress.XtraBars.BarButtonItem barBtnDatabaseProps;
        private DevExpress.XtraBars.BarButtonItem barBtnDatabaseBackup;
        private Soldetix.Builder.Framework.DvExpress.BackstageViewControlEx backStage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button2;
        private DevExpress.XtraBars.BarButtonItem barBtnDatabaseNew;
        private DevExpress.XtraBars.BarButtonItem barBtnDatabaseOpen;
        private DevExpress.XtraBars.BarSubItem barSubRecent;
        private DevExpress.XtraBars.BarButtonItem barBtnDatabaseClose;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageTimeTracker;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup19;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl1;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewApp;
        private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem backstageViewButtonQuit;
        private CyroRo.Apps.BackStage.About about1;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl2;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewDiagnostics;
        private CyroRo.Apps.BackStage.Diagnostics diagnostics1;
        private DevExpress.Utils.ImageCollection backStageImages;
        private DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator backstageViewItemSeparator1;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl3;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewChangelog;
        private CyroRo.Apps.BackStage.Changelog changelog1;
        private DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator backstageViewItemSeparator2;
        private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem backstageViewBtnConfigFolder;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl6;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewNotifications;
        private CyroRo.Apps.BackStage.Notifications notifications1;
        private DevExpress.XtraBars.BarButtonItem barButtonSettings;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl4;
        private CyroRo.Apps.BackStage.Updates updates1;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewUpdates;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
        private DevExpress.XtraBars.Docking2010.DocumentManager docManager;
        private DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView tabbedView;
        private DevExpress.XtraBars.BarButtonItem barBtnTaskFavourite;
        private DevExpress.XtraBars.BarButtonItem barButtonFeedback;
        /// <summary>
        /// True except during IMainFormConnector.CloseForm. While it is true, a user close can be
        /// turned into a minimize by OnFormClosing.
        /// </summary>
        private bool minimizeOnCloseButton = true;

        #region Initialization

        // ReSharper disable once CyclomaticComplexity
        public CyroRoForm()
        {
            // Must come first, because every control field used below is created inside
            // InitializeComponent.
            InitializeComponent();

            // The designer leaves SelectedTab null. This makes the application tab the one that
            // ribbonControl_ApplicationButton reports as activated the first time the backstage
            // opens.
            backStage.SelectedTab = backstageViewApp;
            // The connector gets this form and reaches the ribbon items through the
            // IMainFormConnector members below.
            connector = new CyroRo.Apps.MainFormConnector(this);
            // Forces the structure copy/paste group visible, whatever the resource settings
            // applied in InitializeComponent set.
            ribbonPageProjectStructure.Visible = true;
        }

        /// <inheritdoc />
        Form IMainFormConnector.Form => this;


        /// <inheritdoc />
        void IStartup.StartUp()
        {
            // Class-level initialization runs before form-level initialization. The visibility
            // flag is raised only after both, so visibility changes made inside these calls are
            // not swallowed.
            connector.InitializeClass();
            connector.InitializeForm();
            ignoreFirstSetVisibleCoreCall = true;
            // Reading Handle creates the window handle if needed, which runs OnHandleCreated and
            // so installs fakeOwner first. The big icon goes to whatever window GetTopLevelOwner
            // returns for this handle.
            WinTools.Win32Wrapper.SetIcon(LibUser32.GetTopLevelOwner(Handle),
                ICON_TYPE.ICONTYPE_BIG, Icon.Handle);

            // From here on, ribbon buttons are refreshed on idle and on page change.
            // DisableMenuTracing in Dispose undoes this.
            EnableMenuTracing();

            // The caption is built once from today's date at startup. Nothing in this form
            // rebuilds it later.
            barBtnWiNewOnDate.Caption = CyroRo.Apps.MenuManager.FormatCaptionForRibbonNewWorkItem(DbDateWn.Today);

            // Subscribed here and unsubscribed in OnHandleDestroyed. The direct call that follows
            // sets the correct icon before the first change event arrives.
            CyroRo.Apps.ClientCtx.VTaskbar.JobOrTaskChanged += VTaskbar_JobOrTaskChanged;
            VTaskbar_JobOrTaskChanged();
        }

        /// <summary>
        /// Switches the window icon between the running and stopped resources according to
        /// VTaskbar.JobRunning, and keeps ShowIcon on so the change is visible.
        /// </summary>
        private void VTaskbar_JobOrTaskChanged()
        {
            Icon = CyroRo.Apps.ClientCtx.VTaskbar.JobRunning ? CyroRo.Apps.Properties.Resources.wnd_running : CyroRo.Apps.Properties.Resources.wnd_stopped;
            ShowIcon = true;
        }

        /// <summary>
        /// Subscribes to the IOnIdle service obtained from ServiceHub and to ribbon page changes.
        /// Both handlers end in UpdateRibbonMenus.
        /// </summary>
        private void EnableMenuTracing()
        {
            ServiceHub.Ptr.Get<IOnIdle>().IdleWorker += OnAppIdle;
            ribbonControl.SelectedPageChanged += ribbonControl_SelectedPageChanged;
        }

        /// <summary>
        /// Exact mirror of EnableMenuTracing. It must detach the same two handlers, or the idle
        /// service would keep calling into a disposed form.
        /// </summary>
        private void DisableMenuTracing()
        {
            ServiceHub.Ptr.Get<IOnIdle>().IdleWorker -= OnAppIdle;
            ribbonControl.SelectedPageChanged -= ribbonControl_SelectedPageChanged;
        }

        #endregion


        #region Ribbon menu

        /// <summary>
        /// Idle refresh lets button states follow selection changes inside child windows without
        /// those windows raising any event to this form.
        /// </summary>
        private void OnAppIdle()
        {
            UpdateRibbonMenus();
        }

        // ReSharper disable once CyclomaticComplexity
        private void ribbonControl_SelectedPageChanged(object sender, EventArgs e)
        {
            // Refreshes at once on a page switch, so the newly shown buttons do not wait for the
            // next idle pass.
            UpdateRibbonMenus();
        }

        // ReSharper disable once CyclomaticComplexity
        private void UpdateRibbonMenus()
        {
            // A new MenuContext is made for each refresh. Each Update call pairs a MenuCommandId
            // with the button whose state it should set.
            var menuContext = new MenuContext();

            // Only the selected page's buttons are refreshed. Buttons on other pages keep their
            // last state until their page is selected again. The time tracker page is never
            // refreshed here.
            if (ReferenceEquals(ribbonControl.SelectedPage, ribbonPageProjects))
            {
                menuContext.Update(MenuCommandId.NewTask, barBtnProjectNew);
                menuContext.Update(MenuCommandId.ModifyTaskRibbon, barBtnProjectModify);
                menuContext.Update(MenuCommandId.RenameTask, barBtnProjectRename);
                menuContext.Update(MenuCommandId.ReparentTask, barBtnTaskReparent);
                menuContext.Update(MenuCommandId.DeleteTask, barBtnTaskDelete);
                menuContext.Update(MenuCommandId.SortTask, barBtnTaskSort);
                menuContext.Update(MenuCommandId.ContainerTask, barBtnTaskContainer);
                menuContext.Update(MenuCommandId.HiddenTask, barBtnTaskHidden);
                menuContext.Update(MenuCommandId.PinnedTask, barBtnTaskPinned);
                menuContext.Update(MenuCommandId.FavouriteTask, barBtnTaskFavourite);
                menuContext.Update(MenuCommandId.StartTask, barBtnTaskStart);
                menuContext.Update(MenuCommandId.StartTaskCont, barBtnTaskStartCont);
                menuContext.Update(MenuCommandId.StopTask, barBtnTaskStop);
                menuContext.Update(MenuCommandId.StopReviewTask, barBtnTaskStopReview);
                menuContext.Update(MenuCommandId.CopyStructure, barBtnTaskStructCopy);
                menuContext.Update(MenuCommandId.PasteStructure, barBtnTaskStructPaste);
            }

            // Same rule for the task page. Since the two checks compare against different pages,
            // at most one block runs per call.
            if (ReferenceEquals(ribbonControl.SelectedPage, ribbonPageTasks))
            {
                menuContext.Update(MenuCommandId.NewWorkItem, barBtnWiNewToday);
                menuContext.Update(MenuCommandId.NewWorkItemCont, barBtnWiNewCont);
                menuContext.Update(MenuCommandId.NewWorkItemDate, barBtnWiNewOnDate);
                menuContext.Update(MenuCommandId.ModifyWorkItemRibbon, barBtnWiModify);
                menuContext.Update(MenuCommandId.DeleteWorkItemRibbon, barBtnWiDelete);
                menuContext.Update(MenuCommandId.CopyWorkItemsToClipboard, barBtnWiClipboard);
                menuContext.Update(MenuCommandId.DuplicateWorkItem, barBtnWiDuplicate);
                menuContext.Update(MenuCommandId.DuplicateWorkItemToday, barBtnWiDuplicateToday);
                menuContext.Update(MenuCommandId.StartSameTask, barBtnWiStartSameTask);
                menuContext.Update(MenuCommandId.StartSameTaskCont, barBtnWiStartSameTaskCont);
                menuContext.Update(MenuCommandId.RestartWorkItem, barBtnWiRestart);
            }
        }

        #endregion

        #region State management

        /// <summary>
        /// Handlers are detached first so no idle refresh runs against a disposed connector. Then
        /// the connector is disposed, then the designer components (look and feel, image
        /// collections, document manager, tabbed view).
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisableMenuTracing();

                connector.Dispose();

                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <inheritdoc />
        protected override void OnHandleCreated(EventArgs e)
        {
            // The owner is set before base.OnHandleCreated, so HandleCreated subscribers already
            // see it. With an owner, Windows gives the form a taskbar button only while
            // WS_EX_APPWINDOW is set, which is the style ShowInTaskbarEx toggles.
            CreateFakeOwner();

            base.OnHandleCreated(e);
        }

        private void CreateFakeOwner()
        {
            // The owner is never shown. It exists only to own this form.
            fakeOwner = new Form
            {
                Visible = false
            };
            Owner = fakeOwner;
        }

        /// <inheritdoc />
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The null check lets a repeated handle destruction skip the close. Clearing the field
            // lets OnHandleCreated make a fresh owner if the handle is created again.
            if (fakeOwner != null)
            {
                fakeOwner.Close();
                fakeOwner = null;
            }

            // Pairs with the subscription in StartUp, so VTaskbar stops calling back into a form
            // without a handle.
            CyroRo.Apps.ClientCtx.VTaskbar.JobOrTaskChanged -= VTaskbar_JobOrTaskChanged;

            base.OnHandleDestroyed(e);
        }

        /// <inheritdoc />
        protected override void OnLocationChanged(EventArgs e)
        {
            // local is null if (resize|move) occurs in the constructor
            connector?.SaveWindowLocation();

            base.OnLocationChanged(e);
        }

        /// <inheritdoc />
        protected override void OnSizeChanged(EventArgs e)
        {
            // local is null if (resize|move) occurs in the constructor
            connector?.SaveWindowLocation();

            base.OnSizeChanged(e);
        }

        /// <inheritdoc />
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Recorded before base raises FormClosed, so backstage events triggered by the close
            // are already ignored.
            formClosed = true;

            base.OnFormClosed(e);
        }

        /// <inheritdoc />
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // All three must hold. For example, a click on X while MainMinimizeOnClose is on
            // minimizes the window and cancels the close. CloseForm clears minimizeOnCloseButton,
            // and non-user close reasons also skip this branch.
            if (e.CloseReason == CloseReason.UserClosing && minimizeOnCloseButton &&
                CyroRo.Apps.Config.ConfigProxy.Window.Gui.MainMinimizeOnClose)
            {
                // only kick the X-button
                WindowState = FormWindowState.Minimized;
                e.Cancel = true;
            }
            else
            {
                // WindowsShutDown and TaskManagerClosing map to SystemShutdown. Every other reason
                // that reaches here, including UserClosing with minimizing off, maps to
                // ApplicationQuit.
                DbCloseReasonEx dbCloseReason =
                    e.CloseReason == CloseReason.WindowsShutDown ||
                    e.CloseReason == CloseReason.TaskManagerClosing
                        ? DbCloseReasonEx.SystemShutdown
                        : DbCloseReasonEx.ApplicationQuit;

                // The connector can veto. A false result keeps the form open by setting Cancel.
                e.Cancel = !connector.PrepareToCloseApplication(dbCloseReason);
            }
            // Base runs after Cancel is decided, so FormClosing subscribers see the final
            // decision.
            base.OnFormClosing(e);
        }           

        /// <inheritdoc />
        protected override void SetVisibleCore(bool value)
        {
            // after the first call to .Show() 'value' is always false, don't know why
            if (ignoreFirstSetVisibleCoreCall)
            {
                // Cleared before returning, so only a single call is dropped and later Show/Hide
                // calls work normally.
                ignoreFirstSetVisibleCoreCall = false;
                return;
            }

            base.SetVisibleCore(value);
        } 

        /// <summary>
        /// Adds or removes the taskbar button by toggling WS_EX_APPWINDOW, then shows or hides the
        /// window as asked. The Win32 state is read up front, not the WinForms Visible property.
        /// </summary>
        public void ShowInTaskbarEx(bool showInTaskBar, bool visible)
        {
            // Minimized state matters because a visible but iconic window still needs the show
            // call below.
            bool isVisible = LibUser32.IsWindowVisible(Handle);
            bool isIconic = LibUser32.IsIconic(Handle);
            bool hasAppWindowToggle = (LibUser32.GetWindowExStyle(Handle) & WINDOW_STYLEX.WS_EX_APPWINDOW) != 0;

            // switch taskbar
            if (hasAppWindowToggle != showInTaskBar)
            {
                // The window is hidden before the extended style changes. isVisible is then forced
                // false so that, when visible is true, the next branch shows it again. For
                // example, showInTaskBar true, visible true, no APPWINDOW yet: hide, add style,
                // show.
                LibUser32.ShowWindow(Handle, SHOWWINDOW_STYLE.SW_HIDE);
                WinTools.Win32Wrapper.ChangeWindowExStyle(Handle,
                    showInTaskBar ? WINDOW_STYLEX.WS_EX_APPWINDOW : WINDOW_STYLEX.None,
                    showInTaskBar ? WINDOW_STYLEX.None : WINDOW_STYLEX.WS_EX_APPWINDOW);
                isVisible = false;
            }

            // position/size
            if (visible && (!isVisible || isIconic))
            {
                LibUser32.ShowWindow(Handle, SHOWWINDOW_STYLE.SW_SHOW);
            }
            else if (!visible && isVisible)
            {
                // Hides the window only if Win32 reports it visible, so hiding an already hidden
                // window makes no call.
                LibUser32.ShowWindow(Handle, SHOWWINDOW_STYLE.SW_HIDE);
            }
        }

        #endregion

        #region IMainFormConnector

        /// <inheritdoc />
        void IMainFormConnector.CloseForm()
        {
            // Clearing the flag makes this Close go through the real shutdown path in
            // OnFormClosing instead of minimizing. It is set back afterwards, so when the
            // connector refuses the close, a later X click minimizes again.
            minimizeOnCloseButton = false;
            Close();
            minimizeOnCloseButton = true;
        }

        /// <inheritdoc />
        void IMainFormConnector.CloseFormFromTaskbar()
        {
            // While the form manager reports a dialog lock, a close request from the taskbar is
            // ignored and the form stays open.
            if (ServiceHub.Ptr.Get<IFormManager>().IsDialogLocked())
            {
                return;
            }

            ((IMainFormConnector)this).CloseForm();
        }

        /// <inheritdoc />
        /// <param name="updateAction">Proc to execute</param>
        void IMainFormConnector.SafelyUpdateGui(Action updateAction)
        {
            // Gives callers on other threads one entry point for GUI changes. InvokeIfRequired
            // takes the action as given.
            this.InvokeIfRequired(updateAction);
        }

        #endregion

        #region Event handling. Ribbon

        #region Help menu

        private void barButtonItemHelpContents_ItemClick(object sender, ItemClickEventArgs e)
        {
            connector.CmdHelpContents();
        }

        #endregion

        #region Belsavo menu

        private void barButtonItemExportWizard_ItemClick(object sender, ItemClickEventArgs e)
        {
            connector.CmdExport();
        }

        private void barButtonItemTaskController_ItemClick(object sender, ItemClickEventArgs e)
        {
            connector.CmdShowTaskController();
        }

        /// <summary>
        /// InitializeComponent wires this handler to barButtonItemProjects, not to
        /// barButtonItemTasks, and it shows the summary.
        /// </summary>
        private void barButtonItemTasks_ItemClick(object sender, ItemClickEventArgs e)
        {
            connector.CmdShowSummary();
        }

        /// <summary>
        /// InitializeComponent wires this handler to barButtonItemTasks.
        /// </summary>
        private void barButtonItemWorkItems_ItemClick(object sender, ItemClickEventArgs e)
        {
            connector.CmdShowWorkitems();
        }

        private void barButtonSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            connector.CmdShowSettingsUniversal();
        }

        #endregion

        #region Status bar

        /// <summary>
        /// The tab is selected before the backstage opens, so the opening ApplicationButton event
        /// activates Notifications rather than the previous tab.
        /// </summary>
        private void xStatusBarInfos_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {
            backStage.SelectedTab = backstageViewNotifications;
            ribbonControl.ShowApplicationButtonContentControl();
        }

        private void xStatusBarLicense_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {
            ribbonControl.ShowApplicationButtonContentControl();
        }

        private void xStatusBarUpdates_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {
            // Same pattern as the notifications item, with the updates tab.
            backStage.SelectedTab = backstageViewUpdates;
            ribbonControl.ShowApplicationButtonContentControl();
        }

        /// <summary>
        /// Same connector command as the Database properties ribbon button.
        /// </summary>
        private void xStatusBarDatabase_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {
            connector.CmdDatabaseProperties();
        }        

        /// <summary>
        /// This button lives in the xStatusBarRestart submenu, which InitializeComponent creates
        /// disabled.
        /// </summary>
        private void barButtonRestartQtt_ItemClick(object sender, ItemClickEventArgs e)
        {
            connector.CmdRestart();
        }
        #endregion

        #endregion

        /// <summary>
        /// Public route to the same connector command as the task controller ribbon button.
        /// </summary>
        public void ShowTaskController()
        {
            connector.CmdShowTaskController();
        }

        internal void SetStatusBarText(MapleForm childForm, string statusBarText)
        {
            // Text from a child that is not the active MDI child is dropped, not stored, so a
            // background window cannot overwrite the active window's status text.
            if (ReferenceEquals(ActiveMdiChild, childForm))
            {
                xStatusBarFiller.Caption = statusBarText;
            }
        }

        internal void ClearStatusBarText()
        {
            // Clears the spring-sized filler item regardless of which child set the text.
            xStatusBarFiller.Caption = string.Empty;
        }

        #region IMainFormConnector

        /// <inheritdoc />
        BarPictureItem IMainFormConnector.StatusBarUpdates => xStatusBarUpdates;

        /// <inheritdoc />
        BarStaticItem IMainFormConnector.StatusBarDatabase => xStatusBarDatabase;

        /// <inheritdoc />
        BarPictureItem IMainFormConnector.StatusBarInfos => xStatusBarInfos;

        /// <inheritdoc />
        BarSubItem IMainFormConnector.StatusBarRestart => xStatusBarRestart;

        /// <inheritdoc />
        BarSubItem IMainFormConnector.RecentDatabases => barSubRecent;

        /// <inheritdoc />
        BarButtonItem IMainFormConnector.ExportWizard => barButtonItemExportWizard;

        /// <inheritdoc />
        BarButtonItem IMainFormConnector.TbbJobPad => barButtonItemTaskController;

        /// <inheritdoc />
        BarButtonItem IMainFormConnector.TbbTasks => barButtonItemProjects;

        /// <inheritdoc />
        RibbonPage IMainFormConnector.PageQtt => ribbonPageTimeTracker;

        /// <inheritdoc />
        RibbonPage IMainFormConnector.PageProjects => ribbonPageProjects;

        /// <inheritdoc />
        RibbonPage IMainFormConnector.PageTasks => ribbonPageTasks;

        /// <inheritdoc />
        RibbonPage IMainFormConnector.SelectedPage
        {
            // TbbTasks and TbbWorkItems above map to barButtonItemProjects and barButtonItemTasks
            // respectively, so the connector names differ from the field names.
            get { return ribbonControl.SelectedPage; }
            // Changing the page raises SelectedPageChanged, which refreshes that page's buttons
            // while menu tracing is on.
            set { ribbonControl.SelectedPage = value; }
        }

        /// <inheritdoc />
        BarButtonItem IMainFormConnector.TbbWorkItems => barButtonItemTasks;

        #endregion

        #region Database

        /// <summary>
        /// Public accessors for database buttons, separate from the IMainFormConnector members.
        /// </summary>
        public BarButtonItem DatabasePropertiesMenu => barBtnDatabaseProps;

        public BarButtonItem DatabaseNew => barBtnDatabaseNew;

        public BarButtonItem DatabaseBackupMenuItem => barBtnDatabaseBackup;

        public BarButtonItem CloseDatabaseToolStripMenuItem => barBtnDatabaseClose;

        #endregion

        #region MenuAction

        /// <summary>
        /// Yields null when there is no active MDI child or the active one is not a task window.
        /// The handlers below rely on that null to do nothing.
        /// </summary>
        private IFrmTasks GetTasksWindow()
        {
            return ActiveMdiChild as IFrmTasks;
        }

        /// <summary>
        /// Same as GetTasksWindow, for the work-item window.
        /// </summary>
        private IFrmActivityRec GetWiWindow()
        {
            return ActiveMdiChild as IFrmActivityRec;
        }
        
        #region project

        void barBtnTaskNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Like the other project handlers, this one acts on the active task window's tree
            // adapter, passed through IfExists.
            GetTasksWindow().IfExists(tasks =>
            {
                CyroRo.Apps.StandardOperations.Project.Add(tasks.AdapterTaskTreeView);
            });
        }

        /// <summary>
        /// One button serves both child types. A task window edits the selected project. A
        /// work-item window edits the task of the selected work item. If the active child
        /// implements both interfaces, the task branch wins because of the early return.
        /// </summary>
        private void barBtnTaskModify_ItemClick(object sender, ItemClickEventArgs e)
        {
            IFrmTasks frmTasks = GetTasksWindow();
            if (frmTasks != null)
            {
                CyroRo.Apps.StandardOperations.Project.Edit(frmTasks.AdapterTaskTreeView);
                return;
            }

            IFrmActivityRec frmActivityRec = GetWiWindow();
            if (frmActivityRec != null)
            {
                CyroRo.Apps.StandardOperations.WorkItem.ModifyTask(frmActivityRec.AdapterWorkItems);
            }
        }

        void barBtnTaskRename_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Rename goes straight to the tree view instead of through StandardOperations.
            GetTasksWindow().IfExists(tasks => { tasks.TaskTreeView.RenameTask(); });
        }

        private void barBtnTaskReparent_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetTasksWindow().IfExists(tasks =>
            {
                CyroRo.Apps.StandardOperations.Project.Reparent(tasks.AdapterTaskTreeView);
            });
        }

        private void barBtnTaskDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetTasksWindow().IfExists(tasks =>
            {
                CyroRo.Apps.StandardOperations.Project.Delete(tasks.AdapterTaskTreeView);
            });
        }

        private void barBtnTaskContainer_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetTasksWindow().IfExists(tasks =>
            {
                CyroRo.Apps.StandardOperations.Project.SetContainerFlag(tasks.AdapterTaskTreeView);
            });
        }

        private void barBtnTaskPinned_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetTasksWindow().IfExists(tasks =>
            {
                CyroRo.Apps.StandardOperations.Project.ChangePinnedFlag(tasks.AdapterTaskTreeView);
            });
        }

        private void barBtnTaskFavourite_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetTasksWindow().IfExists(tasks =>
            {
                CyroRo.Apps.StandardOperations.Project.ChangeFavouriteFlag(tasks.AdapterTaskTreeView);
            });
        }

        private void barBtnTaskHidden_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetTasksWindow().IfExists(tasks =>
            {
                CyroRo.Apps.StandardOperations.Project.SetHiddenFlag(tasks.AdapterTaskTreeView);
            });
        }

        private void barBtnTaskStart_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetTasksWindow().IfExists(tasks =>
            {
                // The false/true second argument is the only difference from the StartCont handler
                // below.
                CyroRo.Apps.StandardOperations.Project.StartFromTaskTree(tasks.AdapterTaskTreeView, false);
            });
        }

        private void barBtnTaskStartCont_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetTasksWindow().IfExists(tasks =>
            {
                CyroRo.Apps.StandardOperations.Project.StartFromTaskTree(tasks.AdapterTaskTreeView, true);
            });
        }

        private void barBtnTaskStop_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Stopping does not depend on the active child. The Review variant below passes true.
            CyroRo.Apps.StandardOperations.Running.Stop(false);
        }

        private void barBtnTaskStopReview_ItemClick(object sender, ItemClickEventArgs e)
        {
            CyroRo.Apps.StandardOperations.Running.Stop(true);
        }

        private void barBtnTaskSort_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetTasksWindow().IfExists(tasks =>
            {
                CyroRo.Apps.StandardOperations.Project.Sort(tasks.AdapterTaskTreeView);
            });
        }

        private void barBtnTaskStructCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetTasksWindow().IfExists(tasks =>
            {
                // Copy goes through the tree view directly, while paste below goes through
                // StandardOperations.
                tasks.TaskTreeView.CopyStructure();
            });
        }

        private void barBtnTaskStructPaste_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetTasksWindow().IfExists(tasks =>
            {
                CyroRo.Apps.StandardOperations.Project.PasteStructure(tasks.AdapterTaskTreeView);
            });
        }

        #endregion

        #region activity

        /// <summary>
        /// Wired to barBtnWiNewToday. A work-item window adds an item for today. Otherwise a task
        /// window adds one for the selected task. With neither as active child, nothing happens.
        /// </summary>
        private void barBtnWiNewGeneric_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (GetWiWindow() != null)
            {
                // The return keeps a child that implements both interfaces from adding two items.
                CyroRo.Apps.StandardOperations.WorkItem.AddByDate(DbDateWn.Today);
                return;
            }

            IFrmTasks frmTasks = GetTasksWindow();
            if (frmTasks != null)
            {
                CyroRo.Apps.StandardOperations.WorkItem.AddByTask(frmTasks.AdapterTaskTreeView);
            }
        }

        private void barBtnWiNewCont_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetWiWindow().IfExists(wi =>
            {
                CyroRo.Apps.StandardOperations.WorkItem.AddContinuously(wi.AdapterWorkItems);
            });
        }

        private void barBtnWiNewByDate_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetWiWindow().IfExists(wi =>
            {
                // Unlike the generic handler, the date comes from the window's own context, not
                // from DbDateWn.Today.
                CyroRo.Apps.StandardOperations.WorkItem.AddByDate(wi.GetContextDateForWorkItemCreation());
            });
        }

        private void barBtnWiDuplicate_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetWiWindow().IfExists(wi =>
            {
                CyroRo.Apps.StandardOperations.WorkItem.Duplicate(wi.AdapterWorkItems);
            });
        }

        private void barBtnWiDuplicateToday_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetWiWindow().IfExists(wi =>
            {
                CyroRo.Apps.StandardOperations.WorkItem.DuplicateToday(wi.AdapterWorkItems);
            });
        }

        private void barBtnWiModify_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetWiWindow().IfExists(wi =>
            {
                CyroRo.Apps.StandardOperations.WorkItem.Edit(wi.AdapterWorkItems);
            });
        }

        private void barBtnWiDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetWiWindow().IfExists(wi =>
            {
                CyroRo.Apps.StandardOperations.WorkItem.Delete(wi.AdapterWorkItems);
            });
        }

        private void barBtnWiStartSameTask_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetWiWindow().IfExists(wi =>
            {
                // Same false/true pattern as the task-tree start buttons, with the task taken from
                // the selected work item.
                CyroRo.Apps.StandardOperations.Project.StartFromWorkItem(wi.AdapterWorkItems, false);
            });
        }

        private void barBtnWiStartSameTaskCont_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetWiWindow().IfExists(wi =>
            {
                CyroRo.Apps.StandardOperations.Project.StartFromWorkItem(wi.AdapterWorkItems, true);
            });
        }

        private void barBtnWiRestart_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetWiWindow().IfExists(wi =>
            {
                CyroRo.Apps.StandardOperations.WorkItem.Restart(wi.AdapterWorkItems);
            });
        }

        private void barBtnWiClipboard_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetWiWindow().IfExists(wi =>
            {
                CyroRo.Apps.StandardOperations.WorkItem.CopyWorkItemsToClipboard(wi.AdapterWorkItems);
            });
        }

        #endregion

        #region database

        private void barBtnDatabaseProps_ItemClick(object sender, ItemClickEventArgs e)
        {
            connector.CmdDatabaseProperties();
        }

        private void barBtnDatabaseBackup_ItemClick(object sender, ItemClickEventArgs e)
        {
            connector.CmdDatabaseBackup();
        }

        private void barBtnDatabaseNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            connector.CmdNewDatabase();
        }

        private void barBtnDatabaseOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
            connector.CmdOpenDatabase(null);
        }

        private void barBtnDatabaseClose_ItemClick(object sender, ItemClickEventArgs e)
        {
            connector.CmdCloseDatabase();
        }

        private void barButtonFeedback_ItemClick(object sender, ItemClickEventArgs e)
        {
            connector.SendFeedback();
        }
        #endregion

        #region databasse recent

        private void barSubRecent_Popup(object sender, EventArgs e)
        {
            // The recent-database list is handed to the connector each time the submenu opens, not
            // built once.
            connector.OnFileRecentPopup();
        }

        #endregion

        #region backstage

        /// <summary>
        /// Quit goes through CloseForm, so the minimize-on-close setting does not apply to it.
        /// </summary>
        private void backstageViewButtonQuit_ItemClick(object sender, BackstageViewItemEventArgs e)
        {
            ((IMainFormConnector)this).CloseForm();
        }

        private void backstageViewBtnOpenSettings_ItemClick(object sender, BackstageViewItemEventArgs e)
        {
            // Wired to backstageViewBtnConfigFolder in InitializeComponent, and it opens the
            // config folder.
            connector.CmdShowConfigFolder();
        }

        private void backStage_SelectedTabChanged(object sender, BackstageViewItemEventArgs e)
        {
            // Button items and separators raise this event too. Only real tabs lead to an
            // activation.
            BackstageViewTabItem tabItem = e.Item as BackstageViewTabItem;
            if (tabItem == null)
            {
                return;
            }

            OnBackstageActivation(tabItem);
        }

        private void ribbonControl_ApplicationButton(object sender, ApplicationButtonEventArgs args)
        {
            // Opening activates the currently selected tab. Closing passes null, which deactivates
            // the last tab and records null.
            OnBackstageActivation(args.Opening ? backStage.SelectedTab : null);
        }

        /// <summary>
        /// Deactivates the previous tab, activates the new one, then remembers it. For example,
        /// with Notifications open, choosing Updates sends false to Notifications and true to
        /// Updates. Closing then sends false to Updates and stores null. Reselecting the same tab
        /// sends it false then true.
        /// </summary>
        private void OnBackstageActivation(BackstageViewTabItem tabItem)
        {
            if (formClosed)
            {
                return;
            }

            ExecuteOnBackStageBase(lastViewToReceiveActivate, bBase => bBase.SendRaiseNotification(false));
            ExecuteOnBackStageBase(tabItem, bBase => bBase.SendRaiseNotification(true));
            lastViewToReceiveActivate = tabItem;
        }

        /// <summary>
        /// Does nothing for a null tab, which covers the backstage-closed case and the first
        /// activation.
        /// </summary>
        private static void ExecuteOnBackStageBase(BackstageViewTabItem tabItem, Action<BackStageBase> baseAction)
        {
            BackStageBase backStageBase = TabItemToBackStageBase(tabItem);
            if (backStageBase != null)
            {
                baseAction(backStageBase);
            }
        }

        /// <summary>
        /// Value-returning twin. A null tab gives default(T1) without calling baseFunc.
        /// </summary>
        private static T1 ExecuteOnBackStageBase<T1>(BackstageViewTabItem tabItem, Func<BackStageBase, T1> baseFunc)
        {
            BackStageBase backStageBase = TabItemToBackStageBase(tabItem);
            return backStageBase != null ? baseFunc(backStageBase) : default(T1);
        }

        /// <summary>
        /// Each tab's ContentControl must hold exactly one control, and it must derive from
        /// BackStageBase. Anything else throws through CheckPoint.InvalidAppState. Null maps to
        /// null so callers can skip.
        /// </summary>
        private static BackStageBase TabItemToBackStageBase(BackstageViewTabItem tabItem)
        {
            if (tabItem == null)
            {
                return null;
            }

            if (tabItem.ContentControl.Controls.Count != 1)
            {
                throw CheckPoint.InvalidAppState("number of content controls != 1");
            }

            BackStageBase backStageBase = tabItem.ContentControl.Controls[0] as BackStageBase;
            if (backStageBase == null)
            {
                throw CheckPoint.InvalidAppState("content control is not BackStageBase");
            }

            return backStageBase;
        }

        #endregion

        #region Interface IUIProvider

        /// <inheritdoc />
        CyroRo.Apps.ITaskSelectionProvider CyroRo.Apps.IUIProvider.GetTaskSelectionProvider()
        {
            // Forwarded to the active child. Null when there is none or it does not implement
            // IUIProvider.
            return (ActiveMdiChild as CyroRo.Apps.IUIProvider)?.GetTaskSelectionProvider();
        }

        /// <inheritdoc />
        CyroRo.Apps.IWorkItemSelectionProvider CyroRo.Apps.IUIProvider.GetWorkItemSelectionProvider()
        {
            return (ActiveMdiChild as CyroRo.Apps.IUIProvider)?.GetWorkItemSelectionProvider();
        }

        /// <inheritdoc />
        TFeature CyroRo.Apps.IUIProvider.GetUIFeature<TFeature>()
        {
            // Same forwarding, returning default(TFeature) when no child provider exists.
            CyroRo.Apps.IUIProvider childProvider = ActiveMdiChild as CyroRo.Apps.IUIProvider;
            return childProvider != null ? childProvider.GetUIFeature<TFeature>() : default(TFeature);
        }

        #endregion

        #endregion

        private void ribbonControl_ShowCustomizationMenu(object sender, RibbonCustomizationMenuEventArgs e)
        {
            // Suppresses the ribbon's right-click customization menu.
            e.ShowCustomizationMenu = false;
        }

        private void tabbedView_ShowingDockGuides(object sender, ShowingDockGuidesEventArgs e)
        {
            // No dock guides appear while a tab is dragged.
            e.Configuration.DisableAllGuides();
        }

        private void tabbedView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Cancels the tab context menu.
            e.Cancel = true;
        }

        private void tabbedView_BeginFloating(object sender, DocumentCancelEventArgs e)
        {
            // Floating is always refused. The attempt then selects the ribbon page that matches
            // the document's form type.
            e.Cancel = true;

            // Non-MapleForm documents and forms without a FormType leave the ribbon page
            // unchanged.
            if ((e.Document.Form as MapleForm)?.FormType == null)
            {
                return;
            }

            // Form types other than the four listed also leave the page unchanged.
            switch ((e.Document.Form as MapleForm)?.FormType)
            {
                case MapleFormType.ProjectsCls:
                case MapleFormType.ProjectsExp:
                    ribbonControl.SelectedPage = ribbonPageProjects;
                    break;
                case MapleFormType.TasksCls:
                case MapleFormType.TasksExp:
                    ribbonControl.SelectedPage = ribbonPageTasks;
                    break;
            }
        }

        #region Help

        /// <inheritdoc />
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            // Marked handled before the base call. Base still raises HelpRequested for
            // subscribers.
            hevent.Handled = true;
            ServiceHub.Ptr.Get<IHelpInvoker>().RequestHelp(HelpContextId());
            base.OnHelpRequested(hevent);
        }

        private BelsavoHelpId HelpContextId()
        {
            // While the backstage is showing, the help id comes from the selected tab's
            // BackStageBase. A null SelectedTab yields default(BelsavoHelpId).
            if (backStage.Visible)
            {
                return ExecuteOnBackStageBase(backStage.SelectedTab, bBase => bBase.HelpContextId());
            }

            IFormHelpIdProvider formHelpIdProvider = ActiveMdiChild as IFormHelpIdProvider;
            // Falls back to EXT_FallbackWelcomeDatabase when no child is active or the active one
            // provides no help id.
            return formHelpIdProvider == null ? BelsavoHelpId.EXT_FallbackWelcomeDatabase : formHelpIdProvider.HelpContextId();
        }

        #endregion        

        /// <summary>
        /// Builds all controls and wires every event handler. Handler names do not always match
        /// their buttons (barBtnWiNewToday calls barBtnWiNewGeneric_ItemClick), so check the
        /// ItemClick lines before renaming. Each ImageIndex points to an InsertImage position in
        /// the same method; for example, barBtnTaskStart uses 26, where StartTask is inserted. Each
        /// backstage client control gets a single child control, which TabItemToBackStageBase
        /// expects to find as the tab's only content control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CyroRoForm));
            this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.ribbonStatusBar = new Soldetix.Builder.Framework.DvExpress.NxRibbonStatusBar();
            this.xStatusBarDatabase = new DevExpress.XtraBars.BarStaticItem();
            this.xStatusBarInfos = new Soldetix.Builder.Framework.DvExpress.BarPictureItem();
            this.xStatusBarUpdates = new Soldetix.Builder.Framework.DvExpress.BarPictureItem();
            this.xStatusBarRestart = new DevExpress.XtraBars.BarSubItem();
            this.barButtonRestartQtt = new DevExpress.XtraBars.BarButtonItem();
            this.xStatusBarFiller = new DevExpress.XtraBars.BarStaticItem();
            this.ribbonControl = new Soldetix.Builder.Framework.DvExpress.NxRibbonControl();
            this.backStage = new Soldetix.Builder.Framework.DvExpress.BackstageViewControlEx();
            this.backstageViewClientControl1 = new DevExpress.XtraBars.Ribbon.BackstageViewClientControl();
            this.about1 = new CyroRo.Apps.BackStage.About();
            this.backstageViewClientControl6 = new DevExpress.XtraBars.Ribbon.BackstageViewClientControl();
            this.notifications1 = new CyroRo.Apps.BackStage.Notifications();
            this.backstageViewClientControl3 = new DevExpress.XtraBars.Ribbon.BackstageViewClientControl();
            this.changelog1 = new CyroRo.Apps.BackStage.Changelog();
            this.backstageViewClientControl4 = new DevExpress.XtraBars.Ribbon.BackstageViewClientControl();
            this.updates1 = new CyroRo.Apps.BackStage.Updates();
            this.backstageViewClientControl2 = new DevExpress.XtraBars.Ribbon.BackstageViewClientControl();
            this.diagnostics1 = new CyroRo.Apps.BackStage.Diagnostics();
            this.backStageImages = new DevExpress.Utils.ImageCollection(this.components);
            this.backstageViewApp = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
            this.backstageViewItemSeparator2 = new DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator();
            this.backstageViewNotifications = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
            this.backstageViewChangelog = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
            this.backstageViewUpdates = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
            this.backstageViewDiagnostics = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
            this.backstageViewItemSeparator1 = new DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator();
            this.backstageViewBtnConfigFolder = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
            this.backstageViewButtonQuit = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
            this.ribbonImageCollection16 = new DevExpress.Utils.ImageCollection(this.components);
            this.barButtonItemTaskController = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemProjects = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemTasks = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemHelpContents = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExportWizard = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnProjectNew = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnProjectModify = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnProjectRename = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnTaskReparent = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnTaskDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnTaskContainer = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnTaskPinned = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnTaskHidden = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnTaskStart = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnTaskStartCont = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnTaskStop = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnTaskStopReview = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnTaskSort = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnTaskStructCopy = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnTaskStructPaste = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnWiNewOnDate = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnWiNewToday = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnWiNewCont = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnWiDuplicate = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnWiDuplicateToday = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnWiModify = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnWiDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnWiStartSameTask = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnWiStartSameTaskCont = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnWiRestart = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnWiClipboard = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnDatabaseProps = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnDatabaseBackup = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnDatabaseNew = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnDatabaseOpen = new DevExpress.XtraBars.BarButtonItem();
            this.barSubRecent = new DevExpress.XtraBars.BarSubItem();
            this.barBtnDatabaseClose = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSettings = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnTaskFavourite = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonFeedback = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageTimeTracker = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup19 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageProjects = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup6 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup7 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup8 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageProjectStructure = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageTasks = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup12 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup13 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup14 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup16 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.label1 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.docManager = new DevExpress.XtraBars.Docking2010.DocumentManager(this.components);
            this.tabbedView = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            this.backStage.SuspendLayout();
            this.backstageViewClientControl1.SuspendLayout();
            this.backstageViewClientControl6.SuspendLayout();
            this.backstageViewClientControl3.SuspendLayout();
            this.backstageViewClientControl4.SuspendLayout();
            this.backstageViewClientControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.backStageImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonImageCollection16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.docManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedView)).BeginInit();
            this.SuspendLayout();
            // 
            // defaultLookAndFeel
            // 
            this.defaultLookAndFeel.LookAndFeel.SkinName = "Office 2010 Silver";
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.xStatusBarDatabase, true);
            this.ribbonStatusBar.ItemLinks.Add(this.xStatusBarInfos, true);
            this.ribbonStatusBar.ItemLinks.Add(this.xStatusBarUpdates, true);
            this.ribbonStatusBar.ItemLinks.Add(this.xStatusBarRestart, true);
            this.ribbonStatusBar.ItemLinks.Add(this.xStatusBarFiller);
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbonControl;
            // 
            // xStatusBarDatabase
            // 
            this.xStatusBarDatabase.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.xStatusBarDatabase, "xStatusBarDatabase");
            this.xStatusBarDatabase.Id = 16;
            this.xStatusBarDatabase.ImageIndex = 3;
            this.xStatusBarDatabase.Name = "xStatusBarDatabase";
            this.xStatusBarDatabase.TextAlignment = System.Drawing.StringAlignment.Near;
            this.xStatusBarDatabase.ItemDoubleClick += new DevExpress.XtraBars.ItemClickEventHandler(this.xStatusBarDatabase_ItemDoubleClick);
            // 
            // xStatusBarInfos
            // 
            this.xStatusBarInfos.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.xStatusBarInfos, "xStatusBarInfos");
            this.xStatusBarInfos.Id = 15;
            this.xStatusBarInfos.Name = "xStatusBarInfos";
            this.xStatusBarInfos.TextAlignment = System.Drawing.StringAlignment.Near;
            this.xStatusBarInfos.ItemDoubleClick += new DevExpress.XtraBars.ItemClickEventHandler(this.xStatusBarInfos_ItemDoubleClick);
            // 
            // xStatusBarUpdates
            // 
            this.xStatusBarUpdates.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.xStatusBarUpdates.Id = 13;
            this.xStatusBarUpdates.Name = "xStatusBarUpdates";
            this.xStatusBarUpdates.TextAlignment = System.Drawing.StringAlignment.Near;
            this.xStatusBarUpdates.ItemDoubleClick += new DevExpress.XtraBars.ItemClickEventHandler(this.xStatusBarUpdates_ItemDoubleClick);
            // 
            // xStatusBarRestart
            // 
            this.xStatusBarRestart.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.xStatusBarRestart.Enabled = false;

            this.xStatusBarRestart.Glyph = global::CyroRo.Apps.Properties.Resources.Restart12;

            this.xStatusBarRestart.Id = 3;
            this.xStatusBarRestart.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
        new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRestartQtt)});
            this.xStatusBarRestart.Name = "xStatusBarRestart";
            // 
            // barButtonRestartQtt
            // 
            resources.ApplyResources(this.barButtonRestartQtt, "barButtonRestartQtt");
            this.barButtonRestartQtt.Id = 6;
            this.barButtonRestartQtt.ImageIndex = 1;
            this.barButtonRestartQtt.Name = "barButtonRestartQtt";
            this.barButtonRestartQtt.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonRestartQtt_ItemClick);
            // 
            // xStatusBarFiller
            // 
            this.xStatusBarFiller.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            this.xStatusBarFiller.Id = 17;
            this.xStatusBarFiller.Name = "xStatusBarFiller";
            this.xStatusBarFiller.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // ribbonControl
            // 
            this.ribbonControl.ApplicationButtonDropDownControl = this.backStage;
            this.ribbonControl.ApplicationButtonKeyTip = "F";
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Images = this.ribbonImageCollection16;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
        this.ribbonControl.ExpandCollapseItem,
        this.xStatusBarRestart,
        this.barButtonRestartQtt,
        this.xStatusBarUpdates,
        this.xStatusBarInfos,
        this.xStatusBarDatabase,
        this.xStatusBarFiller,
        this.barButtonItemTaskController,
        this.barButtonItemProjects,
        this.barButtonItemTasks,
        this.barButtonItemHelpContents,
        this.barButtonItemExportWizard,
        this.barBtnProjectNew,
        this.barBtnProjectModify,
        this.barBtnProjectRename,
        this.barBtnTaskReparent,
        this.barBtnTaskDelete,
        this.barBtnTaskContainer,
        this.barBtnTaskPinned,
        this.barBtnTaskHidden,
        this.barBtnTaskStart,
        this.barBtnTaskStartCont,
        this.barBtnTaskStop,
        this.barBtnTaskStopReview,
        this.barBtnTaskSort,
        this.barBtnTaskStructCopy,
        this.barBtnTaskStructPaste,
        this.barBtnWiNewOnDate,
        this.barBtnWiNewToday,
        this.barBtnWiNewCont,
        this.barBtnWiDuplicate,
        this.barBtnWiDuplicateToday,
        this.barBtnWiModify,
        this.barBtnWiDelete,
        this.barBtnWiStartSameTask,
        this.barBtnWiStartSameTaskCont,
        this.barBtnWiRestart,
        this.barBtnWiClipboard,
        this.barBtnDatabaseProps,
        this.barBtnDatabaseBackup,
        this.barBtnDatabaseNew,
        this.barBtnDatabaseOpen,
        this.barSubRecent,
        this.barBtnDatabaseClose,
        this.barButtonSettings,
        this.barBtnTaskFavourite,
        this.barButtonFeedback});
            this.ribbonControl.ItemsVertAlign = DevExpress.Utils.VertAlignment.Top;
            resources.ApplyResources(this.ribbonControl, "ribbonControl");
            this.ribbonControl.MaxItemId = 109;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
        this.ribbonPageTimeTracker,
        this.ribbonPageProjects,
        this.ribbonPageTasks});
            this.ribbonControl.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2010;
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.StatusBar = this.ribbonStatusBar;
            this.ribbonControl.Toolbar.ItemLinks.Add(this.barButtonSettings, "S");
            this.ribbonControl.Toolbar.ItemLinks.Add(this.barButtonItemProjects, true, "WP");
            this.ribbonControl.Toolbar.ItemLinks.Add(this.barButtonItemTasks, "WT");
            this.ribbonControl.Toolbar.ItemLinks.Add(this.barButtonItemTaskController, "WC");
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl.ApplicationButton += new System.EventHandler<Soldetix.Builder.Framework.DvExpress.ApplicationButtonEventArgs>(this.ribbonControl_ApplicationButton);
            this.ribbonControl.ShowCustomizationMenu += new DevExpress.XtraBars.Ribbon.RibbonCustomizationMenuEventHandler(this.ribbonControl_ShowCustomizationMenu);
            // 
            // backStage
            // 
            this.backStage.ColorScheme = DevExpress.XtraBars.Ribbon.RibbonControlColorScheme.Default;
            this.backStage.Controls.Add(this.backstageViewClientControl1);
            this.backStage.Controls.Add(this.backstageViewClientControl6);
            this.backStage.Controls.Add(this.backstageViewClientControl3);
            this.backStage.Controls.Add(this.backstageViewClientControl4);
            this.backStage.Controls.Add(this.backstageViewClientControl2);
            resources.ApplyResources(this.backStage, "backStage");
            this.backStage.GlyphToCaptionIndent = 12;
            this.backStage.Images = this.backStageImages;
            this.backStage.Items.Add(this.backstageViewApp);
            this.backStage.Items.Add(this.backstageViewItemSeparator2);
            this.backStage.Items.Add(this.backstageViewNotifications);
            this.backStage.Items.Add(this.backstageViewChangelog);
            this.backStage.Items.Add(this.backstageViewUpdates);
            this.backStage.Items.Add(this.backstageViewDiagnostics);
            this.backStage.Items.Add(this.backstageViewItemSeparator1);
            this.backStage.Items.Add(this.backstageViewBtnConfigFolder);
            this.backStage.Items.Add(this.backstageViewButtonQuit);
            this.backStage.Name = "backStage";
            this.backStage.Ribbon = this.ribbonControl;
            this.backStage.SelectedTab = null;
            this.backStage.SelectedTabChanged += new DevExpress.XtraBars.Ribbon.BackstageViewItemEventHandler(this.backStage_SelectedTabChanged);
            // 
            // backstageViewClientControl1
            // 
            this.backstageViewClientControl1.Controls.Add(this.about1);
            resources.ApplyResources(this.backstageViewClientControl1, "backstageViewClientControl1");
            this.backstageViewClientControl1.Name = "backstageViewClientControl1";
            // 
            // about1
            // 
            this.about1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.about1, "about1");
            this.about1.Name = "about1";
            // 
            // backstageViewClientControl6
            // 
            this.backstageViewClientControl6.Controls.Add(this.notifications1);
            resources.ApplyResources(this.backstageViewClientControl6, "backstageViewClientControl6");
            this.backstageViewClientControl6.Name = "backstageViewClientControl6";
            // 
            // notifications1
            // 
            this.notifications1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.notifications1, "notifications1");
            this.notifications1.Name = "notifications1";
            // 
            // backstageViewClientControl3
            // 
            this.backstageViewClientControl3.Controls.Add(this.changelog1);
            resources.ApplyResources(this.backstageViewClientControl3, "backstageViewClientControl3");
            this.backstageViewClientControl3.Name = "backstageViewClientControl3";
            // 
            // changelog1
            // 
            this.changelog1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.changelog1, "changelog1");
            this.changelog1.Name = "changelog1";
            // 
            // backstageViewClientControl4
            // 
            this.backstageViewClientControl4.Controls.Add(this.updates1);
            resources.ApplyResources(this.backstageViewClientControl4, "backstageViewClientControl4");
            this.backstageViewClientControl4.Name = "backstageViewClientControl4";
            // 
            // updates1
            // 
            this.updates1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.updates1, "updates1");
            this.updates1.Name = "updates1";
            // 
            // backstageViewClientControl2
            // 
            this.backstageViewClientControl2.Controls.Add(this.diagnostics1);
            resources.ApplyResources(this.backstageViewClientControl2, "backstageViewClientControl2");
            this.backstageViewClientControl2.Name = "backstageViewClientControl2";
            // 
            // diagnostics1
            // 
            this.diagnostics1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.diagnostics1, "diagnostics1");
            this.diagnostics1.Name = "diagnostics1";
            // 
            // backStageImages
            // 
            this.backStageImages.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("backStageImages.ImageStream")));
            this.backStageImages.InsertImage(global::CyroRo.Apps.Properties.Resources.belsavo16, "belsavo16", typeof(global::CyroRo.Apps.Properties.Resources), 0);
            this.backStageImages.Images.SetKeyName(0, "belsavo16");
            this.backStageImages.InsertImage(global::CyroRo.Apps.Properties.Resources.Diagnostics, "Diagnostics", typeof(global::CyroRo.Apps.Properties.Resources), 1);
            this.backStageImages.Images.SetKeyName(1, "Diagnostics");
            this.backStageImages.InsertGalleryImage("close_16x16.png", "grayscaleimages/actions/close_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("grayscaleimages/actions/close_16x16.png"), 2);
            this.backStageImages.Images.SetKeyName(2, "close_16x16.png");
            this.backStageImages.InsertImage(global::CyroRo.Apps.Properties.Resources.ChangelogImage, "ChangelogImage", typeof(global::CyroRo.Apps.Properties.Resources), 3);
            this.backStageImages.Images.SetKeyName(3, "ChangelogImage");
            this.backStageImages.InsertImage(global::CyroRo.Apps.Properties.Resources.AppSettings, "AppSettings", typeof(global::CyroRo.Apps.Properties.Resources), 4);
            this.backStageImages.Images.SetKeyName(4, "AppSettings");
            this.backStageImages.InsertImage(global::CyroRo.Apps.Properties.Resources.SettingsFolder, "SettingsFolder", typeof(global::CyroRo.Apps.Properties.Resources), 5);
            this.backStageImages.Images.SetKeyName(5, "SettingsFolder");
            this.backStageImages.InsertImage(global::CyroRo.Apps.Properties.Resources.LicenseManager, "LicenseManager", typeof(global::CyroRo.Apps.Properties.Resources), 6);
            this.backStageImages.Images.SetKeyName(6, "LicenseManager");
            this.backStageImages.InsertImage(global::CyroRo.Apps.Properties.Resources.MessagesYes, "MessagesYes", typeof(global::CyroRo.Apps.Properties.Resources), 7);
            this.backStageImages.Images.SetKeyName(7, "MessagesYes");
            this.backStageImages.InsertImage(global::CyroRo.Apps.Properties.Resources.Updates, "Updates", typeof(global::CyroRo.Apps.Properties.Resources), 8);
            this.backStageImages.Images.SetKeyName(8, "Updates");
            // 
            // backstageViewApp
            // 
            resources.ApplyResources(this.backstageViewApp, "backstageViewApp");
            this.backstageViewApp.ContentControl = this.backstageViewClientControl1;
            this.backstageViewApp.ImageIndex = 0;
            this.backstageViewApp.KeyTip = "H";
            this.backstageViewApp.Name = "backstageViewApp";
            this.backstageViewApp.Selected = false;
            // 
            // backstageViewItemSeparator2
            // 
            this.backstageViewItemSeparator2.Name = "backstageViewItemSeparator2";
            // 
            // backstageViewNotifications
            // 
            resources.ApplyResources(this.backstageViewNotifications, "backstageViewNotifications");
            this.backstageViewNotifications.ContentControl = this.backstageViewClientControl6;
            this.backstageViewNotifications.ImageIndex = 7;
            this.backstageViewNotifications.KeyTip = "N";
            this.backstageViewNotifications.Name = "backstageViewNotifications";
            this.backstageViewNotifications.Selected = false;
            // 
            // backstageViewChangelog
            // 
            resources.ApplyResources(this.backstageViewChangelog, "backstageViewChangelog");
            this.backstageViewChangelog.ContentControl = this.backstageViewClientControl3;
            this.backstageViewChangelog.ImageIndex = 3;
            this.backstageViewChangelog.KeyTip = "C";
            this.backstageViewChangelog.Name = "backstageViewChangelog";
            this.backstageViewChangelog.Selected = false;
            // 
            // backstageViewUpdates
            // 
            resources.ApplyResources(this.backstageViewUpdates, "backstageViewUpdates");
            this.backstageViewUpdates.ContentControl = this.backstageViewClientControl4;
            this.backstageViewUpdates.ImageIndex = 8;
            this.backstageViewUpdates.KeyTip = "U";
            this.backstageViewUpdates.Name = "backstageViewUpdates";
            this.backstageViewUpdates.Selected = false;
            // 
            // backstageViewDiagnostics
            // 
            resources.ApplyResources(this.backstageViewDiagnostics, "backstageViewDiagnostics");
            this.backstageViewDiagnostics.ContentControl = this.backstageViewClientControl2;
            this.backstageViewDiagnostics.ImageIndex = 1;
            this.backstageViewDiagnostics.KeyTip = "D";
            this.backstageViewDiagnostics.Name = "backstageViewDiagnostics";
            this.backstageViewDiagnostics.Selected = false;
            // 
            // backstageViewItemSeparator1
            // 
            this.backstageViewItemSeparator1.Name = "backstageViewItemSeparator1";
            // 
            // backstageViewBtnConfigFolder
            // 
            resources.ApplyResources(this.backstageViewBtnConfigFolder, "backstageViewBtnConfigFolder");
            this.backstageViewBtnConfigFolder.ImageIndex = 5;
            this.backstageViewBtnConfigFolder.KeyTip = "S";
            this.backstageViewBtnConfigFolder.Name = "backstageViewBtnConfigFolder";
            this.backstageViewBtnConfigFolder.ItemClick += new DevExpress.XtraBars.Ribbon.BackstageViewItemEventHandler(this.backstageViewBtnOpenSettings_ItemClick);
            // 
            // backstageViewButtonQuit
            // 
            resources.ApplyResources(this.backstageViewButtonQuit, "backstageViewButtonQuit");
            this.backstageViewButtonQuit.ImageIndex = 2;
            this.backstageViewButtonQuit.KeyTip = "X";
            this.backstageViewButtonQuit.Name = "backstageViewButtonQuit";
            this.backstageViewButtonQuit.ItemClick += new DevExpress.XtraBars.Ribbon.BackstageViewItemEventHandler(this.backstageViewButtonQuit_ItemClick);
            // 
            // ribbonImageCollection16
            // 
            this.ribbonImageCollection16.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ribbonImageCollection16.ImageStream")));
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.LicenseManager, "license", typeof(global::CyroRo.Apps.Properties.Resources), 0, "LicenseManager");
            this.ribbonImageCollection16.Images.SetKeyName(0, "license");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.Restart, "Restart", typeof(global::CyroRo.Apps.Properties.Resources), 1);
            this.ribbonImageCollection16.Images.SetKeyName(1, "Restart");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.Restart12, "Restart12", typeof(global::CyroRo.Apps.Properties.Resources), 2);
            this.ribbonImageCollection16.Images.SetKeyName(2, "Restart12");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.status_database, "status_database", typeof(global::CyroRo.Apps.Properties.Resources), 3);
            this.ribbonImageCollection16.Images.SetKeyName(3, "status_database");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.TaskController, "TaskController", typeof(global::CyroRo.Apps.Properties.Resources), 4);
            this.ribbonImageCollection16.Images.SetKeyName(4, "TaskController");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.Help, "Help", typeof(global::CyroRo.Apps.Properties.Resources), 5);
            this.ribbonImageCollection16.Images.SetKeyName(5, "Help");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.Projects, "Projects", typeof(global::CyroRo.Apps.Properties.Resources), 6);
            this.ribbonImageCollection16.Images.SetKeyName(6, "Projects");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.Tasks, "Tasks", typeof(global::CyroRo.Apps.Properties.Resources), 7);
            this.ribbonImageCollection16.Images.SetKeyName(7, "Tasks");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.DatabaseOpen, "DatabaseOpen", typeof(global::CyroRo.Apps.Properties.Resources), 8);
            this.ribbonImageCollection16.Images.SetKeyName(8, "DatabaseOpen");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.DatabaseAdd, "DatabaseAdd", typeof(global::CyroRo.Apps.Properties.Resources), 9);
            this.ribbonImageCollection16.Images.SetKeyName(9, "DatabaseAdd");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.ProjectContainer, "ProjectContainer", typeof(global::CyroRo.Apps.Properties.Resources), 10);
            this.ribbonImageCollection16.Images.SetKeyName(10, "ProjectContainer");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.ProjectHidden, "ProjectHidden", typeof(global::CyroRo.Apps.Properties.Resources), 11);
            this.ribbonImageCollection16.Images.SetKeyName(11, "ProjectHidden");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.ProjectPinned, "ProjectPinned", typeof(global::CyroRo.Apps.Properties.Resources), 12);
            this.ribbonImageCollection16.Images.SetKeyName(12, "ProjectPinned");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.ProjectAdd, "ProjectAdd", typeof(global::CyroRo.Apps.Properties.Resources), 13);
            this.ribbonImageCollection16.Images.SetKeyName(13, "ProjectAdd");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.ProjectDelete, "ProjectDelete", typeof(global::CyroRo.Apps.Properties.Resources), 14);
            this.ribbonImageCollection16.Images.SetKeyName(14, "ProjectDelete");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.DatabaseClose, "DatabaseClose", typeof(global::CyroRo.Apps.Properties.Resources), 15);
            this.ribbonImageCollection16.Images.SetKeyName(15, "DatabaseClose");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.DatabaseExport, "DatabaseExport", typeof(global::CyroRo.Apps.Properties.Resources), 16);
            this.ribbonImageCollection16.Images.SetKeyName(16, "DatabaseExport");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.DatasourceProperties, "DatasourceProperties", typeof(global::CyroRo.Apps.Properties.Resources), 17);
            this.ribbonImageCollection16.Images.SetKeyName(17, "DatasourceProperties");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.ProjectRename, "ProjectRename", typeof(global::CyroRo.Apps.Properties.Resources), 18);
            this.ribbonImageCollection16.Images.SetKeyName(18, "ProjectRename");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.AppSettings, "AppSettings", typeof(global::CyroRo.Apps.Properties.Resources), 19);
            this.ribbonImageCollection16.Images.SetKeyName(19, "AppSettings");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.ExportFile, "ExportFile", typeof(global::CyroRo.Apps.Properties.Resources), 20);
            this.ribbonImageCollection16.Images.SetKeyName(20, "ExportFile");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.ProjectEdit, "ProjectEdit", typeof(global::CyroRo.Apps.Properties.Resources), 21);
            this.ribbonImageCollection16.Images.SetKeyName(21, "ProjectEdit");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.ProjectReparent, "ProjectReparent", typeof(global::CyroRo.Apps.Properties.Resources), 22);
            this.ribbonImageCollection16.Images.SetKeyName(22, "ProjectReparent");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.LicenseManager12, "LicenseManager12", typeof(global::CyroRo.Apps.Properties.Resources), 23);
            this.ribbonImageCollection16.Images.SetKeyName(23, "LicenseManager12");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.StructureCopy, "StructureCopy", typeof(global::CyroRo.Apps.Properties.Resources), 24);
            this.ribbonImageCollection16.Images.SetKeyName(24, "StructureCopy");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.StructurePaste, "StructurePaste", typeof(global::CyroRo.Apps.Properties.Resources), 25);
            this.ribbonImageCollection16.Images.SetKeyName(25, "StructurePaste");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.StartTask, "StartTask", typeof(global::CyroRo.Apps.Properties.Resources), 26);
            this.ribbonImageCollection16.Images.SetKeyName(26, "StartTask");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.SortAscending, "SortAscending", typeof(global::CyroRo.Apps.Properties.Resources), 27);
            this.ribbonImageCollection16.Images.SetKeyName(27, "SortAscending");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.StartTaskCont, "StartTaskCont", typeof(global::CyroRo.Apps.Properties.Resources), 28);
            this.ribbonImageCollection16.Images.SetKeyName(28, "StartTaskCont");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.QuitApplication, "QuitApplication", typeof(global::CyroRo.Apps.Properties.Resources), 29);
            this.ribbonImageCollection16.Images.SetKeyName(29, "QuitApplication");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.StopTask, "StopTask", typeof(global::CyroRo.Apps.Properties.Resources), 30);
            this.ribbonImageCollection16.Images.SetKeyName(30, "StopTask");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.StopTaskReview, "StopTaskReview", typeof(global::CyroRo.Apps.Properties.Resources), 31);
            this.ribbonImageCollection16.Images.SetKeyName(31, "StopTaskReview");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.TaskRestart, "TaskRestart", typeof(global::CyroRo.Apps.Properties.Resources), 32);
            this.ribbonImageCollection16.Images.SetKeyName(32, "TaskRestart");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.TaskDuplicate, "TaskDuplicate", typeof(global::CyroRo.Apps.Properties.Resources), 33);
            this.ribbonImageCollection16.Images.SetKeyName(33, "TaskDuplicate");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.CopyToClipboard, "CopyToClipboard", typeof(global::CyroRo.Apps.Properties.Resources), 34);
            this.ribbonImageCollection16.Images.SetKeyName(34, "CopyToClipboard");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.TaskAdd, "TaskAdd", typeof(global::CyroRo.Apps.Properties.Resources), 35);
            this.ribbonImageCollection16.Images.SetKeyName(35, "TaskAdd");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.TaskDelete, "TaskDelete", typeof(global::CyroRo.Apps.Properties.Resources), 36);
            this.ribbonImageCollection16.Images.SetKeyName(36, "TaskDelete");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.TaskEdit, "TaskEdit", typeof(global::CyroRo.Apps.Properties.Resources), 37);
            this.ribbonImageCollection16.Images.SetKeyName(37, "TaskEdit");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.LicenseLocked12, "LicenseLocked12", typeof(global::CyroRo.Apps.Properties.Resources), 38);
            this.ribbonImageCollection16.Images.SetKeyName(38, "LicenseLocked12");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.ProjectFavourite, "ProjectFavourite", typeof(global::CyroRo.Apps.Properties.Resources), 39);
            this.ribbonImageCollection16.Images.SetKeyName(39, "ProjectFavourite");
            this.ribbonImageCollection16.InsertImage(global::CyroRo.Apps.Properties.Resources.Feedback, "Feedback", typeof(global::CyroRo.Apps.Properties.Resources), 40);
            this.ribbonImageCollection16.Images.SetKeyName(40, "Feedback");
            // 
            // barButtonItemTaskController
            // 
            resources.ApplyResources(this.barButtonItemTaskController, "barButtonItemTaskController");
            this.barButtonItemTaskController.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.barButtonItemTaskController.Id = 20;
            this.barButtonItemTaskController.ImageIndex = 4;
            this.barButtonItemTaskController.Name = "barButtonItemTaskController";
            this.barButtonItemTaskController.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemTaskController_ItemClick);
            // 
            // barButtonItemProjects
            // 
            resources.ApplyResources(this.barButtonItemProjects, "barButtonItemProjects");
            this.barButtonItemProjects.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.barButtonItemProjects.Id = 21;
            this.barButtonItemProjects.ImageIndex = 6;
            this.barButtonItemProjects.Name = "barButtonItemProjects";
            this.barButtonItemProjects.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemTasks_ItemClick);
            // 
            // barButtonItemTasks
            // 
            resources.ApplyResources(this.barButtonItemTasks, "barButtonItemTasks");
            this.barButtonItemTasks.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.barButtonItemTasks.Id = 22;
            this.barButtonItemTasks.ImageIndex = 7;
            this.barButtonItemTasks.Name = "barButtonItemTasks";
            this.barButtonItemTasks.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemWorkItems_ItemClick);
            // 
            // barButtonItemHelpContents
            // 
            resources.ApplyResources(this.barButtonItemHelpContents, "barButtonItemHelpContents");
            this.barButtonItemHelpContents.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.barButtonItemHelpContents.Id = 24;
            this.barButtonItemHelpContents.ImageIndex = 5;
            this.barButtonItemHelpContents.Name = "barButtonItemHelpContents";
            this.barButtonItemHelpContents.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemHelpContents_ItemClick);
            // 
            // barButtonItemExportWizard
            // 
            resources.ApplyResources(this.barButtonItemExportWizard, "barButtonItemExportWizard");
            this.barButtonItemExportWizard.Id = 39;
            this.barButtonItemExportWizard.ImageIndex = 20;
            this.barButtonItemExportWizard.Name = "barButtonItemExportWizard";
            this.barButtonItemExportWizard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExportWizard_ItemClick);
            // 
            // barBtnProjectNew
            // 
            resources.ApplyResources(this.barBtnProjectNew, "barBtnProjectNew");
            this.barBtnProjectNew.Id = 52;
            this.barBtnProjectNew.ImageIndex = 13;
            this.barBtnProjectNew.Name = "barBtnProjectNew";
            this.barBtnProjectNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTaskNew_ItemClick);
            // 
            // barBtnProjectModify
            // 
            resources.ApplyResources(this.barBtnProjectModify, "barBtnProjectModify");
            this.barBtnProjectModify.Id = 53;
            this.barBtnProjectModify.ImageIndex = 21;
            this.barBtnProjectModify.Name = "barBtnProjectModify";
            this.barBtnProjectModify.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTaskModify_ItemClick);
            // 
            // barBtnProjectRename
            // 
            resources.ApplyResources(this.barBtnProjectRename, "barBtnProjectRename");
            this.barBtnProjectRename.Id = 54;
            this.barBtnProjectRename.ImageIndex = 18;
            this.barBtnProjectRename.Name = "barBtnProjectRename";
            this.barBtnProjectRename.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTaskRename_ItemClick);
            // 
            // barBtnTaskReparent
            // 
            resources.ApplyResources(this.barBtnTaskReparent, "barBtnTaskReparent");
            this.barBtnTaskReparent.Id = 55;
            this.barBtnTaskReparent.ImageIndex = 22;
            this.barBtnTaskReparent.Name = "barBtnTaskReparent";
            this.barBtnTaskReparent.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTaskReparent_ItemClick);
            // 
            // barBtnTaskDelete
            // 
            resources.ApplyResources(this.barBtnTaskDelete, "barBtnTaskDelete");
            this.barBtnTaskDelete.Id = 56;
            this.barBtnTaskDelete.ImageIndex = 14;
            this.barBtnTaskDelete.Name = "barBtnTaskDelete";
            this.barBtnTaskDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTaskDelete_ItemClick);
            // 
            // barBtnTaskContainer
            // 
            this.barBtnTaskContainer.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barBtnTaskContainer, "barBtnTaskContainer");
            this.barBtnTaskContainer.Id = 57;
            this.barBtnTaskContainer.ImageIndex = 10;
            this.barBtnTaskContainer.Name = "barBtnTaskContainer";
            this.barBtnTaskContainer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTaskContainer_ItemClick);
            // 
            // barBtnTaskPinned
            // 
            this.barBtnTaskPinned.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barBtnTaskPinned, "barBtnTaskPinned");
            this.barBtnTaskPinned.Id = 58;
            this.barBtnTaskPinned.ImageIndex = 12;
            this.barBtnTaskPinned.Name = "barBtnTaskPinned";
            this.barBtnTaskPinned.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTaskPinned_ItemClick);
            // 
            // barBtnTaskHidden
            // 
            this.barBtnTaskHidden.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barBtnTaskHidden, "barBtnTaskHidden");
            this.barBtnTaskHidden.Id = 59;
            this.barBtnTaskHidden.ImageIndex = 11;
            this.barBtnTaskHidden.Name = "barBtnTaskHidden";
            this.barBtnTaskHidden.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTaskHidden_ItemClick);
            // 
            // barBtnTaskStart
            // 
            resources.ApplyResources(this.barBtnTaskStart, "barBtnTaskStart");
            this.barBtnTaskStart.Id = 60;
            this.barBtnTaskStart.ImageIndex = 26;
            this.barBtnTaskStart.Name = "barBtnTaskStart";
            this.barBtnTaskStart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTaskStart_ItemClick);
            // 
            // barBtnTaskStartCont
            // 
            resources.ApplyResources(this.barBtnTaskStartCont, "barBtnTaskStartCont");
            this.barBtnTaskStartCont.Id = 61;
            this.barBtnTaskStartCont.ImageIndex = 28;
            this.barBtnTaskStartCont.Name = "barBtnTaskStartCont";
            this.barBtnTaskStartCont.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTaskStartCont_ItemClick);
            // 
            // barBtnTaskStop
            // 
            resources.ApplyResources(this.barBtnTaskStop, "barBtnTaskStop");
            this.barBtnTaskStop.Id = 62;
            this.barBtnTaskStop.ImageIndex = 30;
            this.barBtnTaskStop.Name = "barBtnTaskStop";
            this.barBtnTaskStop.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTaskStop_ItemClick);
            // 
            // barBtnTaskStopReview
            // 
            resources.ApplyResources(this.barBtnTaskStopReview, "barBtnTaskStopReview");
            this.barBtnTaskStopReview.Id = 63;
            this.barBtnTaskStopReview.ImageIndex = 31;
            this.barBtnTaskStopReview.Name = "barBtnTaskStopReview";
            this.barBtnTaskStopReview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTaskStopReview_ItemClick);
            // 
            // barBtnTaskSort
            // 
            resources.ApplyResources(this.barBtnTaskSort, "barBtnTaskSort");
            this.barBtnTaskSort.Id = 64;
            this.barBtnTaskSort.ImageIndex = 27;
            this.barBtnTaskSort.Name = "barBtnTaskSort";
            this.barBtnTaskSort.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTaskSort_ItemClick);
            // 
            // barBtnTaskStructCopy
            // 
            resources.ApplyResources(this.barBtnTaskStructCopy, "barBtnTaskStructCopy");
            this.barBtnTaskStructCopy.Id = 65;
            this.barBtnTaskStructCopy.ImageIndex = 24;
            this.barBtnTaskStructCopy.Name = "barBtnTaskStructCopy";
            this.barBtnTaskStructCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTaskStructCopy_ItemClick);
            // 
            // barBtnTaskStructPaste
            // 
            resources.ApplyResources(this.barBtnTaskStructPaste, "barBtnTaskStructPaste");
            this.barBtnTaskStructPaste.Id = 66;
            this.barBtnTaskStructPaste.ImageIndex = 25;
            this.barBtnTaskStructPaste.Name = "barBtnTaskStructPaste";
            this.barBtnTaskStructPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTaskStructPaste_ItemClick);
            // 
            // barBtnWiNewOnDate
            // 
            resources.ApplyResources(this.barBtnWiNewOnDate, "barBtnWiNewOnDate");
            this.barBtnWiNewOnDate.Id = 69;
            this.barBtnWiNewOnDate.ImageIndex = 35;
            this.barBtnWiNewOnDate.Name = "barBtnWiNewOnDate";
            this.barBtnWiNewOnDate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnWiNewByDate_ItemClick);
            // 
            // barBtnWiNewToday
            // 
            resources.ApplyResources(this.barBtnWiNewToday, "barBtnWiNewToday");
            this.barBtnWiNewToday.Id = 71;
            this.barBtnWiNewToday.ImageIndex = 35;
            this.barBtnWiNewToday.Name = "barBtnWiNewToday";
            this.barBtnWiNewToday.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnWiNewGeneric_ItemClick);
            // 
            // barBtnWiNewCont
            // 
            resources.ApplyResources(this.barBtnWiNewCont, "barBtnWiNewCont");
            this.barBtnWiNewCont.Id = 72;
            this.barBtnWiNewCont.ImageIndex = 35;
            this.barBtnWiNewCont.Name = "barBtnWiNewCont";
            this.barBtnWiNewCont.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnWiNewCont_ItemClick);
            // 
            // barBtnWiDuplicate
            // 
            resources.ApplyResources(this.barBtnWiDuplicate, "barBtnWiDuplicate");
            this.barBtnWiDuplicate.Id = 74;
            this.barBtnWiDuplicate.ImageIndex = 33;
            this.barBtnWiDuplicate.Name = "barBtnWiDuplicate";
            this.barBtnWiDuplicate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnWiDuplicate_ItemClick);
            // 
            // barBtnWiDuplicateToday
            // 
            resources.ApplyResources(this.barBtnWiDuplicateToday, "barBtnWiDuplicateToday");
            this.barBtnWiDuplicateToday.Id = 75;
            this.barBtnWiDuplicateToday.ImageIndex = 33;
            this.barBtnWiDuplicateToday.Name = "barBtnWiDuplicateToday";
            this.barBtnWiDuplicateToday.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnWiDuplicateToday_ItemClick);
            // 
            // barBtnWiModify
            // 
            resources.ApplyResources(this.barBtnWiModify, "barBtnWiModify");
            this.barBtnWiModify.Id = 76;
            this.barBtnWiModify.ImageIndex = 37;
            this.barBtnWiModify.Name = "barBtnWiModify";
            this.barBtnWiModify.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnWiModify_ItemClick);
            // 
            // barBtnWiDelete
            // 
            resources.ApplyResources(this.barBtnWiDelete, "barBtnWiDelete");
            this.barBtnWiDelete.Id = 78;
            this.barBtnWiDelete.ImageIndex = 36;
            this.barBtnWiDelete.Name = "barBtnWiDelete";
            this.barBtnWiDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnWiDelete_ItemClick);
            // 
            // barBtnWiStartSameTask
            // 
            resources.ApplyResources(this.barBtnWiStartSameTask, "barBtnWiStartSameTask");
            this.barBtnWiStartSameTask.Id = 80;
            this.barBtnWiStartSameTask.ImageIndex = 26;
            this.barBtnWiStartSameTask.Name = "barBtnWiStartSameTask";
            this.barBtnWiStartSameTask.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnWiStartSameTask_ItemClick);
            // 
            // barBtnWiStartSameTaskCont
            // 
            resources.ApplyResources(this.barBtnWiStartSameTaskCont, "barBtnWiStartSameTaskCont");
            this.barBtnWiStartSameTaskCont.Id = 81;
            this.barBtnWiStartSameTaskCont.ImageIndex = 28;
            this.barBtnWiStartSameTaskCont.Name = "barBtnWiStartSameTaskCont";
            this.barBtnWiStartSameTaskCont.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnWiStartSameTaskCont_ItemClick);
            // 
            // barBtnWiRestart
            // 
            resources.ApplyResources(this.barBtnWiRestart, "barBtnWiRestart");
            this.barBtnWiRestart.Id = 82;
            this.barBtnWiRestart.ImageIndex = 32;
            this.barBtnWiRestart.Name = "barBtnWiRestart";
            this.barBtnWiRestart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnWiRestart_ItemClick);
            // 
            // barBtnWiClipboard
            // 
            resources.ApplyResources(this.barBtnWiClipboard, "barBtnWiClipboard");
            this.barBtnWiClipboard.Id = 83;
            this.barBtnWiClipboard.ImageIndex = 34;
            this.barBtnWiClipboard.Name = "barBtnWiClipboard";
            this.barBtnWiClipboard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnWiClipboard_ItemClick);
            // 
            // barBtnDatabaseProps
            // 
            resources.ApplyResources(this.barBtnDatabaseProps, "barBtnDatabaseProps");
            this.barBtnDatabaseProps.Id = 87;
            this.barBtnDatabaseProps.ImageIndex = 17;
            this.barBtnDatabaseProps.Name = "barBtnDatabaseProps";
            this.barBtnDatabaseProps.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnDatabaseProps_ItemClick);
            // 
            // barBtnDatabaseBackup
            // 
            resources.ApplyResources(this.barBtnDatabaseBackup, "barBtnDatabaseBackup");
            this.barBtnDatabaseBackup.Id = 88;
            this.barBtnDatabaseBackup.ImageIndex = 16;
            this.barBtnDatabaseBackup.Name = "barBtnDatabaseBackup";
            this.barBtnDatabaseBackup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnDatabaseBackup_ItemClick);
            // 
            // barBtnDatabaseNew
            // 
            resources.ApplyResources(this.barBtnDatabaseNew, "barBtnDatabaseNew");
            this.barBtnDatabaseNew.Id = 93;
            this.barBtnDatabaseNew.ImageIndex = 9;
            this.barBtnDatabaseNew.Name = "barBtnDatabaseNew";
            this.barBtnDatabaseNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnDatabaseNew_ItemClick);
            // 
            // barBtnDatabaseOpen
            // 
            resources.ApplyResources(this.barBtnDatabaseOpen, "barBtnDatabaseOpen");
            this.barBtnDatabaseOpen.Id = 94;
            this.barBtnDatabaseOpen.ImageIndex = 8;
            this.barBtnDatabaseOpen.Name = "barBtnDatabaseOpen";
            this.barBtnDatabaseOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnDatabaseOpen_ItemClick);
            // 
            // barSubRecent
            // 
            resources.ApplyResources(this.barSubRecent, "barSubRecent");
            this.barSubRecent.Id = 95;
            this.barSubRecent.Name = "barSubRecent";
            this.barSubRecent.Popup += new System.EventHandler(this.barSubRecent_Popup);
            // 
            // barBtnDatabaseClose
            // 
            resources.ApplyResources(this.barBtnDatabaseClose, "barBtnDatabaseClose");
            this.barBtnDatabaseClose.Id = 96;
            this.barBtnDatabaseClose.ImageIndex = 15;
            this.barBtnDatabaseClose.Name = "barBtnDatabaseClose";
            this.barBtnDatabaseClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnDatabaseClose_ItemClick);
            // 
            // barButtonSettings
            // 
            resources.ApplyResources(this.barButtonSettings, "barButtonSettings");
            this.barButtonSettings.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.barButtonSettings.Id = 102;
            this.barButtonSettings.ImageIndex = 19;
            this.barButtonSettings.Name = "barButtonSettings";
            this.barButtonSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonSettings_ItemClick);
            // 
            // barBtnTaskFavourite
            // 
            this.barBtnTaskFavourite.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barBtnTaskFavourite, "barBtnTaskFavourite");
            this.barBtnTaskFavourite.Id = 107;
            this.barBtnTaskFavourite.ImageIndex = 39;
            this.barBtnTaskFavourite.Name = "barBtnTaskFavourite";
            this.barBtnTaskFavourite.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTaskFavourite_ItemClick);
            // 
            // barButtonFeedback
            // 
            resources.ApplyResources(this.barButtonFeedback, "barButtonFeedback");
            this.barButtonFeedback.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.barButtonFeedback.Id = 108;
            this.barButtonFeedback.ImageIndex = 40;
            this.barButtonFeedback.Name = "barButtonFeedback";
            this.barButtonFeedback.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonFeedback_ItemClick);
            // 
            // ribbonPageTimeTracker
            // 
            this.ribbonPageTimeTracker.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup19,
            this.ribbonPageGroup2,
            this.ribbonPageGroup4});
            this.ribbonPageTimeTracker.KeyTip = "H";
            this.ribbonPageTimeTracker.Name = "ribbonPageTimeTracker";
            resources.ApplyResources(this.ribbonPageTimeTracker, "ribbonPageTimeTracker");
            // 
            // ribbonPageGroup19
            // 
            this.ribbonPageGroup19.ItemLinks.Add(this.barBtnDatabaseNew, "DN");
            this.ribbonPageGroup19.ItemLinks.Add(this.barBtnDatabaseOpen, "DO");
            this.ribbonPageGroup19.ItemLinks.Add(this.barSubRecent, "DR");
            this.ribbonPageGroup19.ItemLinks.Add(this.barBtnDatabaseProps, true, "DP");
            this.ribbonPageGroup19.ItemLinks.Add(this.barBtnDatabaseBackup, "DB");
            this.ribbonPageGroup19.ItemLinks.Add(this.barBtnDatabaseClose, "DC");
            this.ribbonPageGroup19.Name = "ribbonPageGroup19";
            this.ribbonPageGroup19.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup19, "ribbonPageGroup19");
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItemProjects, "P");
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItemTasks, "T");
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItemTaskController, "C");
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup2, "ribbonPageGroup2");
            // 
            // ribbonPageGroup4
            // 
            this.ribbonPageGroup4.ItemLinks.Add(this.barButtonSettings, "S");
            this.ribbonPageGroup4.ItemLinks.Add(this.barButtonItemExportWizard, "E");
            this.ribbonPageGroup4.ItemLinks.Add(this.barButtonItemHelpContents, "H");
            this.ribbonPageGroup4.ItemLinks.Add(this.barButtonFeedback, "F");
            this.ribbonPageGroup4.Name = "ribbonPageGroup4";
            this.ribbonPageGroup4.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup4, "ribbonPageGroup4");
            // 
            // ribbonPageProjects
            // 
            this.ribbonPageProjects.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup6,
            this.ribbonPageGroup7,
            this.ribbonPageGroup8,
            this.ribbonPageProjectStructure});
            this.ribbonPageProjects.KeyTip = "P";
            this.ribbonPageProjects.Name = "ribbonPageProjects";
            resources.ApplyResources(this.ribbonPageProjects, "ribbonPageProjects");
            // 
            // ribbonPageGroup6
            // 
            this.ribbonPageGroup6.ItemLinks.Add(this.barBtnProjectNew, "PN");
            this.ribbonPageGroup6.ItemLinks.Add(this.barBtnProjectModify, "PM");
            this.ribbonPageGroup6.ItemLinks.Add(this.barBtnProjectRename, "PR");
            this.ribbonPageGroup6.ItemLinks.Add(this.barBtnTaskReparent, "PP");
            this.ribbonPageGroup6.ItemLinks.Add(this.barBtnTaskDelete, "PD");
            this.ribbonPageGroup6.ItemLinks.Add(this.barBtnTaskSort, "PS");
            this.ribbonPageGroup6.Name = "ribbonPageGroup6";
            this.ribbonPageGroup6.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup6, "ribbonPageGroup6");
            // 
            // ribbonPageGroup7
            // 
            this.ribbonPageGroup7.ItemLinks.Add(this.barBtnTaskContainer, "FC");
            this.ribbonPageGroup7.ItemLinks.Add(this.barBtnTaskHidden, "FH");
            this.ribbonPageGroup7.ItemLinks.Add(this.barBtnTaskPinned, true);
            this.ribbonPageGroup7.ItemLinks.Add(this.barBtnTaskFavourite);
            this.ribbonPageGroup7.Name = "ribbonPageGroup7";
            this.ribbonPageGroup7.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup7, "ribbonPageGroup7");
            // 
            // ribbonPageGroup8
            // 
            this.ribbonPageGroup8.ItemLinks.Add(this.barBtnTaskStart, "RT");
            this.ribbonPageGroup8.ItemLinks.Add(this.barBtnTaskStartCont, "RC");
            this.ribbonPageGroup8.ItemLinks.Add(this.barBtnTaskStop, true, "RS");
            this.ribbonPageGroup8.ItemLinks.Add(this.barBtnTaskStopReview, "RR");
            this.ribbonPageGroup8.Name = "ribbonPageGroup8";
            this.ribbonPageGroup8.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup8, "ribbonPageGroup8");
            // 
            // ribbonPageProjectStructure
            // 
            this.ribbonPageProjectStructure.ItemLinks.Add(this.barBtnTaskStructCopy, "SC");
            this.ribbonPageProjectStructure.ItemLinks.Add(this.barBtnTaskStructPaste, "SP");
            this.ribbonPageProjectStructure.Name = "ribbonPageProjectStructure";
            this.ribbonPageProjectStructure.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageProjectStructure, "ribbonPageProjectStructure");
            // 
            // ribbonPageTasks
            // 
            this.ribbonPageTasks.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup12,
            this.ribbonPageGroup13,
            this.ribbonPageGroup14,
            this.ribbonPageGroup16});
            this.ribbonPageTasks.KeyTip = "T";
            this.ribbonPageTasks.Name = "ribbonPageTasks";
            resources.ApplyResources(this.ribbonPageTasks, "ribbonPageTasks");
            // 
            // ribbonPageGroup12
            // 
            this.ribbonPageGroup12.ItemLinks.Add(this.barBtnWiNewToday, "TN");
            this.ribbonPageGroup12.ItemLinks.Add(this.barBtnWiNewCont, "TC");
            this.ribbonPageGroup12.ItemLinks.Add(this.barBtnWiNewOnDate, "TO");
            this.ribbonPageGroup12.Name = "ribbonPageGroup12";
            this.ribbonPageGroup12.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup12, "ribbonPageGroup12");
            // 
            // ribbonPageGroup13
            // 
            this.ribbonPageGroup13.ItemLinks.Add(this.barBtnWiModify, "TM");
            this.ribbonPageGroup13.ItemLinks.Add(this.barBtnWiDelete, "TD");
            this.ribbonPageGroup13.ItemLinks.Add(this.barBtnWiClipboard, "TB");
            this.ribbonPageGroup13.Name = "ribbonPageGroup13";
            this.ribbonPageGroup13.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup13, "ribbonPageGroup13");
            // 
            // ribbonPageGroup14
            // 
            this.ribbonPageGroup14.ItemLinks.Add(this.barBtnWiDuplicate, "DP");
            this.ribbonPageGroup14.ItemLinks.Add(this.barBtnWiDuplicateToday, "DT");
            this.ribbonPageGroup14.Name = "ribbonPageGroup14";
            this.ribbonPageGroup14.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup14, "ribbonPageGroup14");
            // 
            // ribbonPageGroup16
            // 
            this.ribbonPageGroup16.ItemLinks.Add(this.barBtnWiStartSameTask, "RP");
            this.ribbonPageGroup16.ItemLinks.Add(this.barBtnWiStartSameTaskCont, "RC");
            this.ribbonPageGroup16.ItemLinks.Add(this.barBtnWiRestart, "RR");
            this.ribbonPageGroup16.Name = "ribbonPageGroup16";
            this.ribbonPageGroup16.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup16, "ribbonPageGroup16");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // docManager
            // 
            this.docManager.MdiParent = this;
            this.docManager.MenuManager = this.ribbonControl;
            this.docManager.View = this.tabbedView;
            this.docManager.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] {
            this.tabbedView});
            // 
            // tabbedView
            // 
            this.tabbedView.DocumentGroupProperties.CloseTabOnMiddleClick = DevExpress.XtraTabbedMdi.CloseTabOnMiddleClick.OnMouseUp;
            this.tabbedView.DocumentGroupProperties.ShowDocumentSelectorButton = false;
            this.tabbedView.DocumentProperties.AllowFloat = false;
            this.tabbedView.DocumentProperties.AllowFloatOnDoubleClick = false;
            this.tabbedView.DocumentProperties.ShowInDocumentSelector = false;
            this.tabbedView.DocumentProperties.ShowPinButton = false;
            this.tabbedView.UseDocumentSelector = DevExpress.Utils.DefaultBoolean.False;
            this.tabbedView.UseLoadingIndicator = DevExpress.Utils.DefaultBoolean.False;
            this.tabbedView.ShowingDockGuides += new DevExpress.XtraBars.Docking2010.Views.ShowingDockGuidesEventHandler(this.tabbedView_ShowingDockGuides);
            this.tabbedView.PopupMenuShowing += new DevExpress.XtraBars.Docking2010.Views.PopupMenuShowingEventHandler(this.tabbedView_PopupMenuShowing);
            this.tabbedView.BeginFloating += new DevExpress.XtraBars.Docking2010.Views.DocumentCancelEventHandler(this.tabbedView_BeginFloating);
            // 
            // CyroRoForm
            // 
            this.AllowFormGlass = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.backStage);
            this.Controls.Add(this.ribbonControl);
            this.IsMdiContainer = true;
            this.Name = "CyroRoForm";
            this.Ribbon = this.ribbonControl;
            this.StatusBar = this.ribbonStatusBar;
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            this.backStage.ResumeLayout(false);
            this.backstageViewClientControl1.ResumeLayout(false);
            this.backstageViewClientControl6.ResumeLayout(false);
            this.backstageViewClientControl3.ResumeLayout(false);
            this.backstageViewClientControl4.ResumeLayout(false);
            this.backstageViewClientControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.backStageImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonImageCollection16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.docManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
