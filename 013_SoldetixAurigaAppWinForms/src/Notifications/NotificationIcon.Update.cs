using System;
using Soldetix.Auriga.Bs.Win32.Enum;
using Soldetix.Auriga.Bs.Win32.Library;
using Soldetix.Auriga.Bs.Win32.Struct;

namespace Soldetix.Auriga.App.WinForms.Notifications {
  internal sealed partial class NotificationIcon {
    /// <summary>
    /// Brings the notification area from the current status to the new one: the icon is added
    /// (with the version set) when it becomes visible and deleted when it is hidden; while it
    /// stays visible, only what changed (icon, tooltip, balloon) is modified. A balloon shown is
    /// hidden again after BalloonAutoHideInSecs; while the icon is hidden, it waits.
    /// </summary>
    private void UpdateInternal(Status newStatus) {
      var iconPtr = newStatus.IconVisible? _icons[newStatus.IconIndex].Handle: IntPtr.Zero;
      var balloonShown = newStatus.BalloonInfo != null && newStatus.BalloonInfo != _status.BalloonInfo;

      if( !newStatus.IconVisible ) {
        if( _status.EffVisible )
          NotifyIcon(NOTIFYICON_MESSAGE.DELETE, PrepareNotifyIconData());
      } // if hidden
      else if( !_status.EffVisible ) {
        NotifyIcon(NOTIFYICON_MESSAGE.ADD, PrepareNotifyIconData(withMessageHandler: true, iconHandle: iconPtr,
          balloonInfo: newStatus.BalloonInfo, tooltip: newStatus.Tooltip));
        NotifyIcon(NOTIFYICON_MESSAGE.SETVERSION, PrepareNotifyIconData(withVersion: true));
        balloonShown = newStatus.BalloonInfo != null;
      } // if shown
      else {
        var data = PrepareNotifyIconData(
          iconHandle: iconPtr != _status.EffIconPtr? iconPtr: IntPtr.Zero,
          // An empty balloon takes the shown one away.
          balloonInfo: newStatus.BalloonInfo != _status.BalloonInfo? newStatus.BalloonInfo ?? _emptyBalloon: null,
          tooltip: newStatus.Tooltip != _status.Tooltip? newStatus.Tooltip: null);

        if( data.uFlags != 0 )
          NotifyIcon(NOTIFYICON_MESSAGE.MODIFY, data);
      } // else still visible

      if( newStatus.IconVisible && balloonShown ) {
        var serial = newStatus.BalloonInfo.Serial;
        _host.GetScheduler().Schedule(TimeSpan.FromSeconds(BalloonAutoHideInSecs), () => _host.PostHideIcon(_iconId, serial));
      } // if

      newStatus.EffVisible = newStatus.IconVisible;
      newStatus.EffIconPtr = iconPtr;
      _status = newStatus;
    } // UpdateInternal

    private static void NotifyIcon(NOTIFYICON_MESSAGE message, NOTIFYICONDATA data)
      => LibShell32.Shell_NotifyIcon(message, ref data);
  } // NotificationIcon
}
