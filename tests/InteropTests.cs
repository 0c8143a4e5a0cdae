/*
 * Tests of the WinForms services: the form manager, dialog nesting, notification icons with their
 * balloons, and thumbnail buttons. MakeServices builds a fresh manager for each test, with a
 * scheduler running on the test's own clock, so time moves only through Elapse. The notification
 * area is read and driven through two native calls. NotifyAreaIcon reports what icon id 2 shows,
 * and NotifyAreaInput sends that icon mouse messages. PumpUntil runs the message loop so the
 * icon's window can handle them. Shown, NotifyAreaInput and PumpUntil are internal so the
 * backstage tests can reuse them.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.App.WinForms.Notifications;
using Soldetix.Auriga.App.WinForms.Taskbar;
using Soldetix.Auriga.Bs.Win32.Enum;
using Soldetix.Auriga.Bs.Win32.Struct;
using Xunit;

namespace ObvaVia.Tests
{
  /// <summary>
  /// The WinForms layer's services as the program registers them, on the display (xvfb-run) and
  /// the stand-in for the Windows DLLs.
  /// </summary>
  public class InteropTests
  {
    /// <summary>
    /// Two distinct keys, so the hub can be shown to give one icon per key.
    /// </summary>
    private enum TrayIcons { Main, Other }

    /// <summary>
    /// The scheduler's clock, moved on by the test.
    /// </summary>
    private class Clock : IStamper
    {
      /// <summary>
      /// Milliseconds, read and changed only through Interlocked so the scheduler's thread always
      /// sees a whole 64-bit value.
      /// </summary>
      public long Ms;
      public long QueryMs() => Interlocked.Read(ref Ms);
    }

    private readonly Clock _clock = new Clock();
    /// <summary>
    /// Set by MakeServices so that Elapse can wake the same scheduler.
    /// </summary>
    private IScheduler _scheduler;

    private class Handler : INotificationIconCallbackHandler
    {
      /// <summary>
      /// Counts the callbacks the icon makes and returns Tooltip whenever asked for one.
      /// </summary>
      public string Tooltip;
      public int Menus, DoubleClicks;
      void INotificationIconCallbackHandler.ShowContextMenu(POINT cursorPos) => Menus++;
      void INotificationIconCallbackHandler.DoubleClick() => DoubleClicks++;
      string INotificationIconCallbackHandler.CalcTooltip() => Tooltip;
    }

    [DllImport("libwin32stub.so")]
    private static extern bool NotifyAreaIcon(int id, out IntPtr icon, StringBuilder tip, StringBuilder info);

    [DllImport("libwin32stub.so")]
    internal static extern bool NotifyAreaInput(int id, WMMESSAGE mouseEvent);

    private IServiceManager MakeServices(IMonitor monitor = null)
    {
      monitor = monitor ?? UnitFactory.GetMonitor();
      var register = UnitFactory.GetServiceRegister(monitor);
      // The scheduler is registered before Initialize adds the WinForms services, and kept in
      // _scheduler for Elapse.
      _scheduler = UnitFactory.GetScheduler(_clock, UnitFactory.GetTimeProvider(), monitor);
      register.Register<IScheduler>(_scheduler);
      Soldetix.Auriga.App.WinForms.UnitInitializer.Initialize(register);
      return UnitFactory.GetServiceManager(register, monitor);
    }

    internal static void PumpUntil(Func<bool> condition, int millisecs = 5000)
    {
      var watch = Stopwatch.StartNew();
      // Returns when the condition holds or the time runs out, without failing; callers assert
      // afterwards. With a condition that is always false it simply pumps for the given time.
      while (!condition() && watch.ElapsedMilliseconds < millisecs)
        Application.DoEvents();
    }

    /// <summary>
    /// Moves the clock on and has the scheduler look at it (a new job wakes it).
    /// </summary>
    private void Elapse(int seconds)
    {
      // The 1000L makes the product a long; for example, 30 seconds adds 30000 ms.
      Interlocked.Add(ref _clock.Ms, seconds * 1000L);
      // An empty job due at once, scheduled only to make the scheduler read the moved clock.
      _scheduler.Schedule(TimeSpan.Zero, () => { });
    }

    /// <summary>
    /// What the notification area shows for the first icon of a hub (id 2): null if none.
    /// </summary>
    internal static (IntPtr icon, string tip, string info)? Shown()
    {
      // Buffers of 128 and 256 characters. The tooltip test expects text cut to 127 characters,
      // one fewer than the tip buffer's capacity.
      var tip = new StringBuilder(128);
      var info = new StringBuilder(256);
      // A false return means no icon is shown and yields null.
      return NotifyAreaIcon(2, out var icon, tip, info) ? (icon, tip.ToString(), info.ToString()) : default((IntPtr, string, string)?);
    }

    [Fact]
    public void FormManagerKeepsOneFormAndSeesModalDialogs()
    {
      using (var services = MakeServices())
      using (var main = new Form())
      {
        var formManager = services.Get<IFormManager>();
        // Form rejects null, and rejects a second form while one is set. Once the set form is
        // disposed, the property returns to null and a new form may be set.
        Assert.ThrowsAny<Exception>(() => formManager.Form = null);
        formManager.Form = main;
        Assert.ThrowsAny<Exception>(() => formManager.Form = new Form());
        main.Show();
        Assert.False(formManager.IsDialogLocked());
        Assert.Same(main, formManager.GetDialogBoxParent());

        var locked = false;
        IWin32Window parent = null;
        using (var dialog = new Form())
        {
          // These are checked inside Shown, while the modal loop runs: the manager reports a
          // dialog lock and returns the dialog as the parent for further dialog boxes.
          dialog.Shown += (sender, args) => {
            locked = formManager.IsDialogLocked();
            parent = formManager.GetDialogBoxParent();
            dialog.Close();
          };
          dialog.ShowDialog(main);
          Assert.True(locked);
          Assert.Same(dialog, parent);
        }
        Assert.False(formManager.IsDialogLocked());

        main.Dispose();
        Assert.Null(formManager.Form);
        using (var next = new Form())
          formManager.Form = next;
      }
    }

    [Fact]
    public void DialogNestingRaisesTheLevelForTheCallAndRestoresItOnErrors()
    {
      using (var services = MakeServices())
      {
        var nesting = services.Get<IDialogNesting>();
        var changes = new StringBuilder();
        nesting.LevelChanged += (entering, level) => changes.Append(entering ? "+" : "-").Append(level);

        // Each Execute raises the level for the length of its call, so two nested calls see 2
        // inside. LevelChanged reports +1 and +2 on entry, then -1 and -0 on exit.
        Assert.Equal(2, nesting.Execute(() => nesting.Execute(() => nesting.Level)));
        Assert.Equal("+1+2-1-0", changes.ToString());
        // The exception passes through unchanged, and the level still returns to 0.
        Assert.ThrowsAny<InvalidOperationException>(() => nesting.Execute<int>(() => throw new InvalidOperationException()));
        Assert.Equal(0, nesting.Level);
      }
    }

    [Fact]
    public void NotificationIconShowsChangesAndHidesItsIconAndTooltip()
    {
      using (var services = MakeServices())
      {
        var hub = services.Get<INotificationHub>();
        var icon = hub.GetAccess(TrayIcons.Main);
        // GetAccess returns the same object for the same key and different objects for different
        // keys.
        Assert.Same(icon, hub.GetAccess(TrayIcons.Main));
        Assert.NotSame(icon, hub.GetAccess(TrayIcons.Other));
        // Before the handler and the icons are set up, both calls throw.
        Assert.ThrowsAny<Exception>(() => icon.ShowIcon());
        Assert.ThrowsAny<Exception>(() => icon.SetupIcons(SystemIcons.Information, null));

        // A tooltip longer than the 128-character buffer, to show that it is cut to 127
        // characters.
        var handler = new Handler { Tooltip = "Running: " + new string('x', 200) };
        icon.SetCallbackHandler(handler);
        using (var stopped = new Icon(SystemIcons.Information, 16, 16))
        using (var started = new Icon(SystemIcons.Warning, 16, 16))
        {
          icon.SetupIcons(stopped, started);
          // Icons can be set up only once, and an index beyond the two icons set up throws. Setup
          // on its own shows nothing.
          Assert.ThrowsAny<Exception>(() => icon.SetupIcons(stopped));
          Assert.ThrowsAny<Exception>(() => icon.ShowIcon(2));
          Assert.Null(Shown());

          // Index 1 is the second icon passed to SetupIcons, and index 0 is the first.
          icon.ShowIcon(1);
          Assert.Equal(started.Handle, Shown()?.icon);
          icon.ChangeIcon(0);
          Assert.Equal(stopped.Handle, Shown()?.icon);

          // A mouse move makes the icon ask the handler for its tooltip, which arrives through the
          // message loop.
          NotifyAreaInput(2, WMMESSAGE.MOUSEMOVE);
          PumpUntil(() => Shown()?.tip != "");
          Assert.Equal(handler.Tooltip.Substring(0, 127), Shown()?.tip);
          NotifyAreaInput(2, WMMESSAGE.CONTEXTMENU);
          NotifyAreaInput(2, WMMESSAGE.LBUTTONDBLCLK);
          // The double click is sent after the context menu, so once it is counted the menu count
          // can be checked.
          PumpUntil(() => handler.DoubleClicks == 1);
          Assert.Equal(1, handler.Menus);

          // HideIcon removes the icon, and ShowIcon without an index brings back the stopped icon.
          icon.HideIcon();
          Assert.Null(Shown());
          icon.ShowIcon();
          Assert.Equal(stopped.Handle, Shown()?.icon);
        }
      }
      // Disposing the services removes the icon from the notification area.
      Assert.Null(Shown());
    }

    [Fact]
    public void BalloonsQueueAndEachHidesByItselfWhileTheIconIsShown()
    {
      using (var services = MakeServices())
      using (var stopped = new Icon(SystemIcons.Information, 16, 16))
      {
        var icon = services.Get<INotificationHub>().GetAccess(TrayIcons.Main);
        icon.SetupIcons(stopped);
        // Balloons queue while the icon is hidden, and appear only once it is shown.
        icon.QueueBalloon("Reminder", "first", NOTIFYICON_INFO.INFO);
        icon.QueueBalloon("Reminder", "second", NOTIFYICON_INFO.WARNING);
        Assert.Null(Shown());

        // Time before the icon is shown does not count toward a balloon. After 30 seconds and
        // showing, the first balloon is up. A further 19 seconds keep it, and one more hides it so
        // the second follows. The second hides 20 seconds later, leaving no info text.
        Elapse(30);
        // A condition that is never true pumps the loop for 300 ms, so anything the scheduler
        // posted gets handled.
        PumpUntil(() => false, 300);
        icon.ShowIcon();
        Assert.Equal("first", Shown()?.info);
        Elapse(19);
        PumpUntil(() => false, 300);
        Assert.Equal("first", Shown()?.info);
        Elapse(1);
        PumpUntil(() => Shown()?.info != "first");
        Assert.Equal("second", Shown()?.info);
        Elapse(20);
        PumpUntil(() => Shown()?.info != "second");
        Assert.Equal("", Shown()?.info);

        // With the queue empty and the icon shown, a new balloon appears at once.
        icon.QueueBalloon("Reminder", "third", NOTIFYICON_INFO.ERROR);
        Assert.Equal("third", Shown()?.info);
      }
    }

    [Fact]
    public void ThumbnailButtonSendsItsStateAndReportsOnlyRealChanges()
    {
      // GetNative is private, so reflection is used to read the native structure the button would
      // send.
      var getNative = typeof(ThumbnailButton).GetMethod("GetNative", BindingFlags.Instance | BindingFlags.NonPublic);
      using (var image = new Icon(SystemIcons.Information, 16, 16))
      {
        var plain = new ThumbnailButton(image);
        var native = (THUMBBUTTON) getNative.Invoke(plain, null);
        // A button without a tooltip sets only the icon and flags masks, and is enabled by
        // default.
        Assert.Equal(THUMBBUTTON_MASK.Icon | THUMBBUTTON_MASK.Flags, native.Mask);
        Assert.Equal(THUMBBUTTON_FLAG.Enabled, native.Flags);
        Assert.Equal(image.Handle, native.Icon);

        var button = new ThumbnailButton(image, "Start");
        var updates = 0;
        button.Updated += (sender, args) => updates++;
        // Setting Enabled to true, its current value, raises no Updated. Each of the other three
        // changes raises one, giving 3.
        button.Enabled = true;
        button.Enabled = false;
        button.FlagNoBackground = true;
        button.FlagNonInteractive = true;
        Assert.Equal(3, updates);
        native = (THUMBBUTTON) getNative.Invoke(button, null);
        // The tooltip adds the tooltip mask, and the flags combine Disabled with the two flags
        // set.
        Assert.Equal(THUMBBUTTON_MASK.Icon | THUMBBUTTON_MASK.Flags | THUMBBUTTON_MASK.Tooltip, native.Mask);
        Assert.Equal(THUMBBUTTON_FLAG.Disabled | THUMBBUTTON_FLAG.NoBackground | THUMBBUTTON_FLAG.NonInteractive, native.Flags);
        Assert.Equal("Start", native.Tip);
      }
    }
  }
}
