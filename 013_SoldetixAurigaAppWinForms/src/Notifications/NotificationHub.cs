/*
 * Owns a hidden native window that receives the shell's notification-area messages and routes them
 * to NotificationIcon objects. GetAccess creates one icon per enum key and registers it under both
 * the key and a numeric id. That id goes into each NOTIFYICONDATA built by GetNotifyIconData, and
 * the shell echoes it back in its callback messages. HandleWndProc decodes those through the
 * version-specific NotificationStrategy, re-registers every icon when the taskbar is recreated,
 * and handles the hide-balloon messages that PostHideIcon posts to the same window.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Tools.Extensions;
using Soldetix.Auriga.Bs.Win32;
using Soldetix.Auriga.Bs.Win32.Enum;
using Soldetix.Auriga.Bs.Win32.Library;
using Soldetix.Auriga.Bs.Win32.Struct;

namespace Soldetix.Auriga.App.WinForms.Notifications {
  [ExcludeFromCodeCoverage]
  internal sealed class NotificationHub : DisposableOfManaged, INotificationHub, INotificationIconHost {
    /// <summary>
    /// Native window whose messages go first to the hub's handler; only those the handler does not
    /// claim reach default processing.
    /// </summary>
    private class NotificationWindow : NativeWindow, IDisposable {
      internal delegate bool MsgHandler(ref Message msg);

      private readonly MsgHandler _msgHandler;

      internal NotificationWindow(MsgHandler msgHandler) {
        _msgHandler = msgHandler ?? throw CheckPoint.ParameterIsNull(nameof(msgHandler));
      } // NotificationWindow


      protected override void OnThreadException(Exception exc) {
        // Base implementation ignores the exception, so re-throw:
        throw exc;
      } // OnThreadException

      protected override void WndProc(ref Message msg) {
        if( !_msgHandler(ref msg) )
          base.WndProc(ref msg);
      } // WndProc

      /// <summary>
      /// Mono cannot destroy the window of a plain NativeWindow (its DestroyWindow takes each window
      /// for a control's), so there the window is only let go and ends with the process.
      /// </summary>
      void IDisposable.Dispose() {
        if( Type.GetType("Mono.Runtime") == null )
          DestroyHandle();
        else
          ReleaseHandle();
      } // Dispose
    } // NotificationWindow

    private readonly IScheduler _scheduler;
    /// <summary>
    /// Callback message the shell sends for icon events; GetNotifyIconData sets it as
    /// uCallbackMessage.
    /// </summary>
    private const int DefCallbackMessage = 0x8000;
    /// <summary>
    /// Private message the hub posts to itself through PostHideIcon; WParam carries the icon id and
    /// LParam the balloon serial.
    /// </summary>
    private const int DefCallbackMessageTimer = 0x8001;
    private readonly int _taskBarCreatedMessage;
    private readonly NotificationStrategy _strategy;
    private NotificationWindow _notificationWindow;
    private readonly Dictionary<Enum, NotificationIcon> _handlersByEnum = new Dictionary<Enum, NotificationIcon>();
    /// <summary>
    /// Second index over the same icons, keyed by the id the shell reports back; GetAccess keeps it
    /// in step with _handlersByEnum.
    /// </summary>
    private readonly Dictionary<int, NotificationIcon> _handlersByIconId = new Dictionary<int, NotificationIcon>();
    /// <summary>
    /// Incremented before use, so the first icon gets id 2, and ids are never reused within one
    /// hub.
    /// </summary>
    private int _lastHandlerNum = 1;

    internal NotificationHub(IScheduler scheduler) {
      _scheduler = scheduler;
      // https://blogs.msdn.microsoft.com/mgoertz/2004/09/15/prepare-your-code-for-explorer-restarts/
      _taskBarCreatedMessage = LibUser32.RegisterWindowMessage("TaskbarCreated");
      // Chosen once per hub; it fixes the struct size, data version, tooltip flags and callback
      // decoding for all icons.
      _strategy = NotificationStrategy.GetStrategy();
      _notificationWindow = new NotificationWindow(HandleWndProc);
      // An empty caption, since Mono's X11 driver refuses a null one.
      _notificationWindow.CreateHandle(new CreateParams { Caption = string.Empty });
    } // NotificationHub - constructor

    #region Implementation of INotificationHub
    INotificationIcon INotificationHub.GetAccess(Enum icon) {
      if(icon == null)
        throw CheckPoint.ParameterIsNull(nameof(icon));

      NotificationIcon handler;

      // Repeated requests for the same enum value return the same icon object.
      if( _handlersByEnum.TryGetValue(icon, out handler) )
        return handler;

      _lastHandlerNum++;

      handler = new NotificationIcon(this, _lastHandlerNum);
      _handlersByEnum.Add(icon, handler);
      _handlersByIconId.Add(_lastHandlerNum, handler);
      return handler;
    } // Soldetix.Auriga.App.WinForms.Notifications.INotificationHub.GetAccess

    bool INotificationHub.ToastFormat => _strategy.ToastFormat;
    #endregion

    protected override void DisposeManaged() {
      // Each icon is disposed first, while the window still exists; then both indexes are cleared
      // and the window goes last.
      _handlersByEnum.Values.ForEachElement(handler => handler.Dispose());
      _handlersByEnum.Clear();
      _handlersByIconId.Clear();
      Disposer.Dispose(ref _notificationWindow);
      base.DisposeManaged();
    } // DisposeManaged

    private bool HandleWndProc(ref Message msg) {
      // After disposal nothing is claimed, so late messages get default handling.
      if(IsDisposed)
        return false;

      if(msg.Msg == _taskBarCreatedMessage) {
        // A new taskbar starts without any of the icons, so each one applies its requested state
        // again.
        _handlersByEnum.Values.ForEachElement(handler => handler.TaskbarCreated());
        return true;
      } // if taskbar re-created

      if( msg.Msg == DefCallbackMessage ) {
        // The shell packs the event and the icon id differently per data version, so the strategy
        // unpacks them.
        _strategy.ExtractWmMessage(msg, out var wmMessage, out var iconId);

        // An unknown id, or an event the icon does not handle, returns false and sends the message
        // to default processing.
        return _handlersByIconId.TryGetValue(iconId, out var icon) && icon.HandleMessage(wmMessage, msg.WParam);
      } // if own callback event

      if( msg.Msg == DefCallbackMessageTimer ) {
        // These are exactly the values PostHideIcon packed into the message.
        var iconId = (int) msg.WParam;
        var serial = (int) msg.LParam;

        if( !_handlersByIconId.TryGetValue(iconId, out var icon) )
          return false;

        icon.HideBalloonOnTimer(serial);
        return true;
      } // if own timer event

      return false;
    } // HandleWndProc

    #region Implementation of INotificationIconHost
    /// <summary>
    /// Builds the common part of the struct (size, owning window, icon id); callers add the icon,
    /// balloon and tooltip fields.
    /// </summary>
    NOTIFYICONDATA INotificationIconHost.GetNotifyIconData(int iconId, bool withVersion, bool withMessageHandler) {
      var result = new NOTIFYICONDATA {
        cbSize = _strategy.NotificationSize,
        hwnd = _notificationWindow.Handle,
        uID = iconId
      };

      if(withMessageHandler) {
        result.uCallbackMessage = DefCallbackMessage;
        result.uFlags = NOTIFYICON_FLAG.message;
      } // if

      // uTimeoutOrVersion also holds the balloon timeout, so a balloon set later overwrites this
      // version.
      if( withVersion )
        result.uTimeoutOrVersion = (int) _strategy.DataVersion;

      return result;
    } // Soldetix.Auriga.App.WinForms.Notifications.INotificationIconHost.GetNotifyIconData

    void INotificationIconHost.PostHideIcon(int iconId, int serial) {
      // Posting defers the hide until the message loop delivers it to this window; nothing is
      // posted when no window is held.
      if( _notificationWindow != null )
        LibUser32.PostMessage(_notificationWindow.Handle, (WMMESSAGE) DefCallbackMessageTimer, (IntPtr) iconId,
          (IntPtr) serial);
    } // Soldetix.Auriga.App.WinForms.Notifications.INotificationIconHost.PostHideIcon

    /// <summary>
    /// The context menu is shown only when this window could be brought to the foreground.
    /// </summary>
    bool INotificationIconHost.SetNotificationForeground() =>
      _notificationWindow != null && LibUser32.SetForegroundWindowEx(_notificationWindow.Handle);

    NOTIFYICON_FLAG INotificationIconHost.GetTooltipFlags() => _strategy.TooltipFlags;

    IScheduler INotificationIconHost.GetScheduler() => _scheduler;
    #endregion
  } // NotificationHub
}
