/*
 * Manages one notification-area icon: it validates requests, records the wanted state and hands it
 * to UpdateInternal, and answers shell events that NotificationHub forwards. Each public operation
 * clones the current Status, changes the requested fields and passes the clone on; Clone drops the
 * effective fields, so every target starts as not visible with no icon handle. Balloons are queued
 * with rising serial numbers and shown one at a time. The next one is dequeued when the shell
 * reports the current one hidden, or when a posted timer message carries a serial at least as
 * high. Tooltips are computed lazily on mouse movement from the callback handler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Tools.Extensions;
using Soldetix.Auriga.Bs.Win32.Enum;
using Soldetix.Auriga.Bs.Win32.Library;
using Soldetix.Auriga.Bs.Win32.Struct;

namespace Soldetix.Auriga.App.WinForms.Notifications {
  [ExcludeFromCodeCoverage]
  internal sealed partial class NotificationIcon : DisposableOfManaged, INotificationIcon {
    /// <summary>
    /// One requested balloon; Serial rises from 1 per icon and lets stale timer messages be told
    /// apart.
    /// </summary>
    private class BalloonInfo {
      internal int Serial;
      internal string Title;
      internal string Message;
      internal NOTIFYICON_INFO Type;
    } // BalloonInfo

    /// <summary>
    /// IconVisible, IconIndex, BalloonInfo and Tooltip are what was requested; EffVisible and
    /// EffIconPtr record what is in effect and are not copied by Clone.
    /// </summary>
    private class Status {
      internal bool IconVisible;
      internal int IconIndex;
      internal BalloonInfo BalloonInfo;
      internal string Tooltip;
      internal bool EffVisible;
      internal IntPtr EffIconPtr;

      internal Status Clone() => new Status {
        IconVisible = IconVisible,
        IconIndex = IconIndex,
        BalloonInfo = BalloonInfo,
        Tooltip = Tooltip
      };
    } // Status

    private const int BalloonAutoHideInSecs = 20;
    private readonly INotificationIconHost _host;
    private readonly int _iconId;
    /// <summary>
    /// Set once by SetupIcons; every icon operation needs it.
    /// </summary>
    private Icon[] _icons;
    private Status _status = new Status();
    private int _requestedBalloonsSerial;
    private readonly Queue<BalloonInfo> _requestedBalloonsQueue = new Queue<BalloonInfo>();

    private readonly BalloonInfo _emptyBalloon = new BalloonInfo {
      Message = string.Empty,
      Title = string.Empty,
      Type = NOTIFYICON_INFO.none
    };

    private INotificationIconCallbackHandler _callbackHandler;
    /// <summary>
    /// Set when the timer moved the queue on, so the shell's next hide notification is ignored once
    /// instead of advancing the queue a second time.
    /// </summary>
    private bool _skipNextHideOnRequest;


    internal NotificationIcon(INotificationIconHost host, int iconId) {
      _host = host;
      _iconId = iconId;
    } // NotificationIcon - constructor

    #region Implementation of INotificationIcon

    void INotificationIcon.SetCallbackHandler(INotificationIconCallbackHandler handler)
      => _callbackHandler = handler;

    /// <summary>
    /// Rejects null, empty or null-containing arrays, and any second call, even one with the same
    /// icons.
    /// </summary>
    void INotificationIcon.SetupIcons(params Icon[] icons) {
      ThrowIfDisposed();

      if(icons == null)
        throw CheckPoint.ParameterIsNull(nameof(icons));

      if(icons.Length == 0)
        throw CheckPoint.ParameterArrIsEmpty(nameof(icons));

      if(icons.Any(icon => icon == null))
        throw Exceptions.NotificationIconSetupNullIcon();

      if(_icons != null)
        throw Exceptions.NotificationIconIconsReset();

      _icons = icons;
    } // Soldetix.Auriga.App.WinForms.Notifications.INotificationIcon.SetupIcons

    void INotificationIcon.ShowIcon() {
      // Validates the current index and keeps it, changing only the visibility.
      PrepareForOperation(_status.IconIndex);

      UpdateInternal(_status.Clone().Setup(status => status.IconVisible = true));
    } // Soldetix.Auriga.App.WinForms.Notifications.INotificationIcon.ShowIcon

    void INotificationIcon.ShowIcon(int iconIndex) {
      PrepareForOperation(iconIndex);

      UpdateInternal(_status.Clone().Setup(status => {
        status.IconVisible = true;
        status.IconIndex = iconIndex;
      }));
    } // Soldetix.Auriga.App.WinForms.Notifications.INotificationIcon.ShowIcon

    /// <summary>
    /// Changes the picture without touching visibility; the index is checked against _icons first.
    /// </summary>
    void INotificationIcon.ChangeIcon(int iconIndex) {
      PrepareForOperation(iconIndex);

      UpdateInternal(_status.Clone().Setup(status => status.IconIndex = iconIndex));
    } // Soldetix.Auriga.App.WinForms.Notifications.INotificationIcon.ChangeIcon

    void INotificationIcon.HideIcon() {
      PrepareForOperation();

      // Hiding also resets the index, so a later ShowIcon() without an index shows icon 0.
      UpdateInternal(_status.Clone().Setup(status => {
        status.IconVisible = false;
        status.IconIndex = 0;
      }));
    } // Soldetix.Auriga.App.WinForms.Notifications.INotificationIcon.HideIcon

    void INotificationIcon.QueueBalloon(string title, string message, NOTIFYICON_INFO balloonIconType) {
      PrepareForOperation();

      // The pre-increment makes the first serial 1, never 0.
      var balloon = new BalloonInfo {
        Serial = ++ _requestedBalloonsSerial,
        Title = title,
        Message = message,
        Type = balloonIconType
      };

      _requestedBalloonsQueue.Enqueue(balloon);

      if( _status.BalloonInfo == null )
        // None is being displayed now
        QueueNextBalloon();
    } // Soldetix.Auriga.App.WinForms.Notifications.INotificationIcon.QueueBalloon
    #endregion

    /// <summary>
    /// The queue is emptied first so that no pending balloon follows; then the icon and any balloon
    /// are removed before the icons are disposed.
    /// </summary>
    protected override void DisposeManaged() {
      _requestedBalloonsQueue.Clear();

      UpdateInternal(_status.Clone().Setup(status => {
        status.IconVisible = false;
        status.IconIndex = 0;
        status.BalloonInfo = null;
      }));

      Disposer.Dispose(ref _icons);
    } // DisposeManaged

    internal void TaskbarCreated() {
      // The current status becomes a blank one and the old requested state is passed as the
      // target, so every requested setting differs and is applied again.
      var oldStatus = _status.Clone();
      _status = new Status();
      UpdateInternal(oldStatus);
    } // TaskbarCreated

    /// <summary>
    /// Checks, in this order, that the icon is not disposed, that icons are set and that the index
    /// is below the icon count; the default of 0 only needs one icon.
    /// </summary>
    private void PrepareForOperation(int iconIndex = 0) {
      ThrowIfDisposed();

      if(_icons == null)
        throw Exceptions.NotificationIconIconsNotSet();

      if( iconIndex >= _icons.Length )
        throw Exceptions.NotificationIconInvalidIconIndex(iconIndex);
    } // PrepareForOperation

    /// <summary>
    /// Starts from the host's base struct and adds only the parts that are given, setting the
    /// matching uFlags bit for each.
    /// </summary>
    private NOTIFYICONDATA PrepareNotifyIconData(bool withVersion = false, bool withMessageHandler = false,
        IntPtr iconHandle = default, BalloonInfo balloonInfo = null, string tooltip = null) {
      var result = _host.GetNotifyIconData(_iconId, withVersion, withMessageHandler);

      if(iconHandle != IntPtr.Zero) {
        result.hIcon = iconHandle;
        result.uFlags |= NOTIFYICON_FLAG.icon;
      } // if

      if(balloonInfo != null) {
        result.szInfoTitle = balloonInfo.Title;
        result.szInfo = balloonInfo.Message;
        result.dwInfoFlags = balloonInfo.Type;
        // This overwrites any version the host wrote into the same field, so a balloon and a
        // version are never sent together.
        result.uTimeoutOrVersion = 15000; // millisecs
        result.uFlags |= NOTIFYICON_FLAG.info;
      } // if

      if( tooltip != null ) {
        result.szTip = tooltip;
        result.uFlags |= _host.GetTooltipFlags();
      } // if

      return result;
    } // PrepareNotifyIconData

    internal bool HandleMessage(WMMESSAGE wmMessage, IntPtr wParam) {
      // Mouse events are checked first; the same value is then read as a balloon notification
      // code.
      switch(wmMessage) {
        case WMMESSAGE.CONTEXTMENU:
          ShowContextMenu();
          return true;

        case WMMESSAGE.MOUSEMOVE:
          HandleMouseMove();
          return true;

        case WMMESSAGE.LBUTTONDBLCLK:
          HandleDoubleClick();
          return true;
      } // switch

      switch((NOTIFYICON_NMSG) wmMessage) {
        // A balloon click is consumed without any action.
        case NOTIFYICON_NMSG.BALLOON_USER_CLICK:
          return true;

        // Every way a balloon can close advances the queue through the same path.
        case NOTIFYICON_NMSG.BALLOON_HIDE_REQ:
        case NOTIFYICON_NMSG.BALLOON_CLOSE_BUTTON:
        case NOTIFYICON_NMSG.BALLOON_APP_HIDE:
          HideBalloonOnRequest();
          return true;
      } // switch

      // Unrecognized events return false so the hub leaves them to default processing.
      return false;
    } // HandleMessage

    private void QueueNextBalloon() => UpdateInternal(_status.Clone().Setup(status => {
      // An empty queue yields null, which removes the current balloon.
      status.BalloonInfo = _requestedBalloonsQueue.Count > 0? _requestedBalloonsQueue.Dequeue(): null;
    }));

    internal void HideBalloonOnTimer(int serial) {
      // Example: with balloon 3 shown, a timer message for serial 2 is stale and ignored, while
      // serial 3 or higher moves on to the next balloon.
      if( _status.BalloonInfo != null && serial >= _status.BalloonInfo.Serial) {
        QueueNextBalloon();
        _skipNextHideOnRequest = true; // We just displayed balloon with the last request, after all
      } // if
    } // HideBalloonOnTimer

    private void HideBalloonOnRequest() {
      if( _skipNextHideOnRequest )
        _skipNextHideOnRequest = false;
      else {
        // The shell has already closed it, so the current status is marked as having no balloon
        // before the next one is chosen.
        _status.BalloonInfo = null;
        QueueNextBalloon();
      } // else
    } // HideBalloonOnRequest

    private void ShowContextMenu() {
      if(_callbackHandler == null)
        return;

      // If the hub window cannot be brought to the foreground, no menu is shown.
      if( !_host.SetNotificationForeground() )
        return;

      _callbackHandler.ShowContextMenu(LibUser32.GetCursorPos());
    } // ShowContextMenu

    private string CalcTooltip() {
      var tooltip = _callbackHandler?.CalcTooltip();

      // Longer tooltips are cut to NotificationInfo.MaxTooltipLength characters; a missing handler
      // yields null.
      if( tooltip != null && tooltip.Length > NotificationInfo.MaxTooltipLength )
        tooltip = tooltip.Substring(0, NotificationInfo.MaxTooltipLength);

      return tooltip;
    } // CalcTooltip

    private void HandleDoubleClick() => _callbackHandler?.DoubleClick();

    private void HandleMouseMove() {
      // The tooltip is refreshed only while the icon is actually shown and only when its text
      // changed, which avoids a shell update on every mouse move.
      if( !_status.EffVisible )
        return; // nothing to do

      var tooltip = CalcTooltip();

      if( tooltip == _status.Tooltip )
        return; // nothing to do

      UpdateInternal(_status.Clone().Setup(status => status.Tooltip = tooltip));
    } // HandleMouseMove
  } // NotificationIcon
}
