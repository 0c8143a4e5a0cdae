/*
 * Keeps the main window and the notification-area icon in line with the taskbar presence policy
 * and with the saved window placement. Initialize stores the form connector, the icon and the
 * policy, restores size, position and state from configuration, hooks the form's Resize and the
 * icon's events, and applies the policy once. After that, both minimizing the form and reopening
 * it from the icon go through Reconfigure. Reconfigure sets taskbar and Alt-Tab visibility, the
 * window state and the icon's visibility. lastFormState carries the state to restore between these
 * calls.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using Belsavo.Help;
using CyroRo.Apps.Adapters;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using CyroRo.Server;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Win32.Enum;
using Soldetix.Builder.Framework.Forms;

#endregion

namespace CyroRo.Apps.OldAssembly {
public class SysTrayManager : DisposableOfManaged {
    private IMainFormConnector controlledForm;
    private MapleNotify notificationArea;
    private PolicyTaskbarPresence tbPresence;

    /// <summary>
    /// State the window returns to when it is opened; controlledForm_Resize updates it on every
    /// non-minimized resize, and ReconfigureMainWindow replaces Minimized with Normal when it uses
    /// this value.
    /// </summary>
    private FormWindowState lastFormState = FormWindowState.Normal;
    /// <summary>
    /// True only while ShowInTaskbarEx runs; Reconfigure checks it, so any call that arrives from
    /// inside that method, for example through controlledForm_Resize, does nothing.
    /// </summary>
    private bool fInReconfigure;

    public SysTrayManager() {
    }

    public void Initialize(
        IMainFormConnector controlledForm
        , MapleNotify notificationArea
        , PolicyTaskbarPresence tbPresence
        , bool restoreMainWindow
    ) {
        if (controlledForm == null) {
            throw CheckPoint.ParameterIsNull("controlledForm");
        }

        if (notificationArea == null) {
            throw CheckPoint.ParameterIsNull("notificationArea");
        }

        // AlwaysStartMinimized also writes Minimized into the saved state, so the restore path
        // below ends minimized too: with restoreMainWindow and a valid placement, restoredState is
        // read as Minimized and applied at the end.
        if (ConfigProxy.Window.Gui.AlwaysStartMinimized) {
            lastFormState = FormWindowState.Minimized;
            ConfigProxy.Window.Main.State = FormWindowState.Minimized;
        }

        this.controlledForm = controlledForm;
        this.notificationArea = notificationArea;
        this.tbPresence = tbPresence;

        if (restoreMainWindow && ConfigProxy.Window.Main.IsValid) {
            // устанавливаем размер и позицию ветки задач
            controlledForm.Form.Location = ConfigProxy.Window.Main.Location;
            controlledForm.Form.Size = ConfigProxy.Window.Main.Size;
            // A Manual start position makes the form keep the location just assigned instead of
            // letting Windows Forms pick one when the form is first shown.
            controlledForm.Form.StartPosition = FormStartPosition.Manual;
            lastFormState = ConfigProxy.Window.Main.State;
        }

        controlledForm.Form.Resize += controlledForm_Resize;
        notificationArea.OpenWindow += notificationArea_OpenWindow;
        notificationArea.OpenTaskController += notificationArea_OpenTaskController;
        notificationArea.QuitApplication += notificationArea_QuitApplication;

        // Read before the form shows: Mono raises LocationChanged as a form first shows, which
        // saves the placement (State Normal) over the one to restore.
        FormWindowState restoredState = ConfigProxy.Window.Main.State;

        // configure controlled form and sys-tray
        Reconfigure(true);

        // restore state of main window before showing
        if (restoreMainWindow && ConfigProxy.Window.Main.IsValid) {
            // A saved non-Normal state, such as Maximized, is applied as is; for Normal, the saved
            // location and size are assigned again after Reconfigure has run.
            if (restoredState != FormWindowState.Normal) {
                controlledForm.Form.WindowState = restoredState;
            } else {
                controlledForm.Form.Location = ConfigProxy.Window.Main.Location;
                controlledForm.Form.Size = ConfigProxy.Window.Main.Size;
            }
        } else {
            if (ConfigProxy.Window.Gui.AlwaysStartMinimized) {
                controlledForm.Form.WindowState = FormWindowState.Minimized;
            }
        }
    }

    private void Reconfigure(bool windowOpen) {
        if (!fInReconfigure) {
            ReconfigureMainWindow(windowOpen);
            ReconfigureSysTray();
        }
    }

    /// <summary>
    /// With windowOpen true the window is being shown: lastFormState Maximized gives Maximized, and
    /// Minimized gives Normal. With windowOpen false the window has just been minimized: the
    /// current state is kept, and under SysTrayOnly the window is also dropped from Alt-Tab,
    /// leaving the tray icon as the way back.
    /// </summary>
    private void ReconfigureMainWindow(bool windowOpen) {
        bool showInTaskbar;
        bool showInAltTab;
        FormWindowState desiredFormState;

        if (windowOpen) {
            // SysTrayOnly hides the taskbar button whether the window is open or
            // minimized.
            showInTaskbar = !( tbPresence == PolicyTaskbarPresence.SysTrayOnly );
            showInAltTab = true;
            desiredFormState = ( lastFormState != FormWindowState.Minimized ) ? lastFormState : FormWindowState.Normal;
        } else {
            showInTaskbar = !( tbPresence == PolicyTaskbarPresence.SysTrayOnly );
            showInAltTab = !( tbPresence == PolicyTaskbarPresence.SysTrayOnly );
            desiredFormState = controlledForm.Form.WindowState;
        }

        try {
            fInReconfigure = true;
            controlledForm.ShowInTaskbarEx(showInTaskbar, showInAltTab);
        } finally {
            fInReconfigure = false;
        }

        // WindowState is assigned only when it differs from the desired state.
        if (controlledForm.Form.WindowState != desiredFormState) controlledForm.Form.WindowState = desiredFormState;
    }

    private void ReconfigureSysTray() {
        // Tray icon shows for SysTrayOnly and TaskBarAndSysTray; other policies hide it.
        notificationArea.ShowIcon( tbPresence == PolicyTaskbarPresence.SysTrayOnly || tbPresence == PolicyTaskbarPresence.TaskBarAndSysTray );
    }

    /// <summary>
    /// A resize to any non-minimized state only records that state; only a minimize leads to
    /// reconfiguration for the closed-window case.
    /// </summary>
    private void controlledForm_Resize( object sender, EventArgs e ) {
        if( controlledForm.Form.WindowState != FormWindowState.Minimized ) {
            lastFormState = controlledForm.Form.WindowState;
            return;
        }

        Reconfigure( false );
    }

    private void notificationArea_OpenWindow( object sender, EventArgs e ) {
        // A visible, non-minimized window is just brought to the front; otherwise
        // Reconfigure(true) restores it to lastFormState, or to Normal if that is Minimized.
        if( controlledForm.Form.Visible && ( controlledForm.Form.WindowState != FormWindowState.Minimized ) ) {
            controlledForm.Form.Activate();
            return;
        }

        Reconfigure( true );
    }

    private void notificationArea_OpenTaskController( object sender, EventArgs e ) {
        controlledForm.ShowTaskController();
    }

    private void notificationArea_QuitApplication( object sender, EventArgs e ) {
        if (controlledForm == null) {
            throw CheckPoint.VariableIsNull("controlledForm");
        }

        controlledForm.CloseForm();
    }
}
}
