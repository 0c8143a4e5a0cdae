/*
 * Tests of the settings dialog, feedback, updates, the channels page and the backstage jobs.
 * SettingsJobsTests starts a local server over a fresh folder and passes its address to the
 * program in an environment variable. It then registers the services as the program does, sets the
 * statics and initializes CoreCtx with its settings. Dispose tears this down and deletes the user
 * folder, the server folder and any installed programs. Publish puts a setup file with a zip
 * archive appended into the release folder, and WaitFor pumps messages until a condition holds.
 * Private handlers and methods are reached by reflection to act as the UI would.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Belsavo.Apps.Defs;
using Belsavo.Apps.Logic;
using CyroRo.Apps;
using CyroRo.Apps.BackStage;
using CyroRo.Apps.Config;
using CyroRo.Apps.OldAssembly;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Win32.Enum;
using WebServices;
using Xunit;

namespace ObvaVia.Tests
{
  /// <summary>
  /// The settings dialog, feedback, updates and the channels' page, as the program joins them, on
  /// CoreCtx with its settings loaded and the update center started. The web services are the
  /// stand-in server (stubs/WebServices) on a free port, reached through OBVAVIA_SERVER; an update
  /// is the stand-in setup (stubs/Setup) with a small archive behind it.
  /// </summary>
  [Collection("WinForms")]
  public class SettingsJobsTests : IDisposable
  {
    private readonly IServiceManager manager;
    /// <summary>
    /// Root of the server's files; creating its release folder in the constructor also creates the
    /// root.
    /// </summary>
    private readonly string root = DataLayer.NewFile("");
    private readonly Server server;

    public SettingsJobsTests()
    {
      Directory.CreateDirectory(Path.Combine(root, "release"));
      server = new Server(root);
      // Set before the program's services are made, so they reach this server.
      Environment.SetEnvironmentVariable("OBVAVIA_SERVER", server.Address);
      AppInfo.Ptr.Init("ObvaVia", new string[0]);
      var monitor = UnitFactory.GetMonitor();
      var register = UnitFactory.GetServiceRegister(monitor);
      register.Register<IEntryAssemblyInfo>(new AppCoreTests.RunningVersion());
      register.Register<IOnIdle>(UnitFactory.GetOnIdle());
      Soldetix.Auriga.App.WinForms.UnitInitializer.Initialize(register);
      // The program's own service registration is non-public, so it is invoked by reflection on a
      // new program object.
      typeof(ObvaViaApk).GetMethod("InitializeOnServices", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new ObvaViaApk(AppInfo.Ptr), new object[] { register });
      manager = UnitFactory.GetServiceManager(register, monitor);
      UnitInitializer.UninitializeStatics();
      UnitInitializer.InitializeStatics(manager);
      CoreCtx.Initialize();
      CoreCtx.LoadSettings(null);
    }

    public void Dispose()
    {
      CoreCtx.Uninitialize();
      UnitInitializer.UninitializeStatics();
      manager.Dispose();
      server.Dispose();
      Environment.SetEnvironmentVariable("OBVAVIA_SERVER", TestRun.NoServer);
      Directory.Delete(LocationManager.UserAppFolder, true);
      Directory.Delete(root, true);
      // Deletes the whole Programs folder above the program's own folder, not just the program's
      // folder.
      if (Directory.Exists(Programs))
        Directory.Delete(Path.GetDirectoryName(Programs), true);
    }

    private static string Programs => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Programs", "ObvaVia");

    /// <summary>
    /// Puts a setup of the build folder (e.g. "Belsavo Tracker-3.7.0") on the server: the stand-in
    /// setup followed by an archive of that folder with a program in it.
    /// </summary>
    private void Publish(string name, string folder)
    {
      // The archive holds one entry, the program file inside a folder of the given name. leaveOpen
      // keeps the memory stream usable after the ZipArchive is disposed, and disposing it is what
      // completes the archive.
      using (var archive = new MemoryStream())
      {
        using (var zip = new ZipArchive(archive, ZipArchiveMode.Create, true))
        using (Stream program = zip.CreateEntry(folder + "/obvavia.exe").Open())
        {
          // Two bytes are written as the program file's content.
          program.Write(new byte[] { 77, 90 }, 0, 2);
        }
        // The setup is read from the folder of the server's assembly; its bytes come first and the
        // archive follows them.
        string setup = Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "Setup.exe");
        File.WriteAllBytes(Path.Combine(root, "release", name), File.ReadAllBytes(setup).Concat(archive.ToArray()).ToArray());
      }
    }

    private static void WaitFor(Func<bool> condition)
    {
      // Messages are pumped before each check so UI callbacks can run; the test fails after 60
      // seconds.
      Assert.True(SpinWait.SpinUntil(() => { Application.DoEvents(); return condition(); }, 60000));
    }

    [Fact]
    public void TheSettingsDialogShowsABadValueAndSavesTheGoodOnes()
    {
      int quantumChanges = 0;
      Action onQuantum = () => quantumChanges++;
      // The handler is detached in finally, so a failing test leaves no subscriber on the static
      // event.
      CoreEvents.Settings.TimeQuantumDefinition += onQuantum;
      string errorShown = null;
      try
      {
        // As the ribbon's Settings button does (MainFormConnector.CmdShowSettingsUniversal).
        using (var settings = new SettingsForm())
        {
          // Loads the values the dialog starts with, where 4 recent databases is the current
          // setting.
          typeof(SettingsForm).GetMethod("LoadSettings", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(settings, null);
          Control recent = settings.Controls.Find("tbMaxRecentDatabases", true).Single();
          Assert.Equal("4", recent.Text);
          var errors = (ErrorProvider)typeof(SettingsForm).GetField("settingsError", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(settings);
          Assert.Equal(DialogResult.OK, Dialogs.Answer(settings.ShowDialog, dialog =>
          {
            // The first accept uses 12 recent databases, above the maximum of 9, so the error is
            // set on the label and the dialog stays open. Then 5 is accepted, which closes it.
            // Index 7 of the combo gives the Q2m quantum checked below.
            recent.Text = "12";
            Dialogs.Find<ComboBox>(dialog, "cmbTimeQuantum").SelectedIndex = 7;
            dialog.AcceptButton.PerformClick();
            errorShown = errors.GetError(Dialogs.Find<Control>(dialog, "lblMaxRecentDatabases"));
            recent.Text = "5";
            dialog.AcceptButton.PerformClick();
          }));
          // SaveSettings writes the values to the configuration and SaveUserConfiguration writes
          // the user file, where the value sits in a CDATA section. The quantum event fires once.
          typeof(SettingsForm).GetMethod("SaveSettings", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(settings, null);
          ConfigProxy.Methods.SaveUserConfiguration();
        }
      }
      finally
      {
        CoreEvents.Settings.TimeQuantumDefinition -= onQuantum;
      }
      Assert.Equal("Maximum number of databases 9 has been exceeded.", errorShown);
      Assert.Equal(5, ConfigProxy.Database.DbMaxRecentDatabases);
      Assert.Equal(CyroRo.Apps.Config.Specific.PolicyTimeQuantum.Q2m, ConfigProxy.Policies.TimeQuantum);
      Assert.Equal(1, quantumChanges);
      Assert.Contains("<databasedbmaxrecentdatabases><![CDATA[5]]>", File.ReadAllText(LocationManager.FileSettingsUser));
    }

    [Fact]
    public void FeedbackIsPostedToTheFeedbackServer()
    {
      using (var feedback = new Feedback())
      {
        // The dialog filled and sent, the message that follows dismissed.
        Assert.Equal(DialogResult.OK, Dialogs.Answer(feedback.ShowDialog, dialog =>
        {
          // The title is trimmed. The message's line break and non-ASCII letters survive, written
          // as \r\n escapes in the JSON record.
          Dialogs.Find<Control>(dialog, "tbTitle").Text = " Idea ";
          Dialogs.Find<Control>(dialog, "tbEmail").Text = "me@example.org";
          Dialogs.Find<Control>(dialog, "tbMessage").Text = "Zażółć\r\ngęślą";
          dialog.AcceptButton.PerformClick();
        }, Dialogs.Dismiss));
      }
      // The server writes one file per feedback into its feedback folder.
      string record = File.ReadAllText(Directory.GetFiles(Path.Combine(root, "feedback")).Single());
      Assert.Contains("\"Title\":\"Idea\"", record);
      Assert.Contains("\"Email\":\"me@example.org\"", record);
      Assert.Contains("\"Body\":\"Zażółć\\r\\ngęślą\"", record);
    }

    [Fact]
    public void CheckAndInstallInstallsTheNewestReleaseAndAsksForARestart()
    {
      // Two releases are published. The newest, 3.7.0, is installed, and no folder is made for the
      // older one.
      Publish("obvavia-setup-3.6.11.exe", "Belsavo Tracker-3.6.11");
      Publish("obvavia-setup-3.7.0.exe", "Belsavo Tracker-3.7.0");
      CoreCtx.Updates.CheckAndInstallManual();
      // Waits for either a required restart or a recorded error, so a failure shows as the
      // exception rather than as a timeout.
      WaitFor(() => CoreCtx.Restart.RestartRequired || CoreCtx.Updates.LastOperationStatus.Exc != null);
      Assert.Null(CoreCtx.Updates.LastOperationStatus.Exc);
      Assert.Equal(new Version(3, 7, 0), CoreCtx.Updates.VersionInstalled);
      Assert.Equal(RestartManagerReason.NewVersion, CoreCtx.Restart.RestartReason);
      Assert.Equal(UpdateCenterIcon.Downloaded, CoreCtx.Updates.StatusIcon);
      Assert.True(NewVersionManager.GetFullExecPath(CoreCtx.Updates.VersionInstalled, out string path));
      Assert.True(File.Exists(path));
      Assert.False(Directory.Exists(Path.Combine(Programs, "Belsavo Tracker-3.6.11")));
    }

    [Fact]
    public void TheLaunchTickChecksAndLaterTicksWaitForTheCheckPeriod()
    {
      // A channel's build and other files in the release container are no release.
      Publish("obvavia-setup-3.6.9.exe", "Belsavo Tracker-3.6.9");
      Publish("obvavia-setup-beta-3.9.0.exe", "Belsavo Tracker beta-3.9.0");
      File.WriteAllText(Path.Combine(root, "release", "readme.txt"), "readme");
      // timer_Elapsed is called directly, with ElapsedEventArgs built through its non-public
      // constructor from the signal time.
      MethodInfo tick = typeof(UpdateCenter).GetMethod("timer_Elapsed", BindingFlags.Instance | BindingFlags.NonPublic);
      Action<DateTime> elapse = time => tick.Invoke(CoreCtx.Updates, new object[] { null,
        Activator.CreateInstance(typeof(ElapsedEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { time }, null) });
      // With hourly checks, the tick at now checks at once, a tick 50 minutes later does not, and
      // one 70 minutes later does.
      ConfigProxy.Updates.CheckEveryFrequency = CyroRo.Apps.Config.Specific.PolicyUpdateFrequency.Hourly;

      elapse(DateTime.Now);
      // Only 3.6.9 counts, since the beta-named setup and the text file are ignored. Seeing it
      // does not install it, so VersionInstalled stays an empty Version and the icon shows
      // Automatic.
      WaitFor(() => new Version(3, 6, 9).Equals(CoreCtx.Updates.VersionSeen) && CoreCtx.Updates.Status == UpdateCenterStatus.Waiting);
      Assert.Equal(new Version(), CoreCtx.Updates.VersionInstalled);
      Assert.Equal(UpdateCenterIcon.Automatic, CoreCtx.Updates.StatusIcon);
      Assert.True(ConfigProxy.Updates.LastUpdateCheck.IsNotNull);

      Publish("obvavia-setup-3.8.0.exe", "Belsavo Tracker-3.8.0");
      elapse(DateTime.Now.AddMinutes(50));
      // A fixed sleep is used because nothing should change; VersionSeen staying at 3.6.9 shows
      // that no check ran.
      Thread.Sleep(1000);
      Assert.Equal(new Version(3, 6, 9), CoreCtx.Updates.VersionSeen);
      elapse(DateTime.Now.AddMinutes(70));
      WaitFor(() => new Version(3, 8, 0).Equals(CoreCtx.Updates.VersionSeen) && CoreCtx.Updates.Status == UpdateCenterStatus.Waiting);
      Assert.Equal(new Version(), CoreCtx.Updates.VersionInstalled);
      // After the later check, the icon shows Available instead of Automatic.
      Assert.Equal(UpdateCenterIcon.Available, CoreCtx.Updates.StatusIcon);

      // The first release of a new major version has minor number 0.
      Publish("obvavia-setup-4.0.0.exe", "Belsavo Tracker-4.0.0");
      // Waits on the version manager directly, where 4.0.0 must be the most recent build on the
      // Rtm channel.
      CoreCtx.VerManager.UpdateAsync().Wait();
      Assert.Equal(new Version(4, 0, 0), CoreCtx.VerManager.GetMostRecentAll()[ApkChannelId.Rtm].Version);
    }

    [Fact]
    public void AChannelsBuildIsInstalledFromTheWebAndThenRuns()
    {
      Publish("obvavia-setup-beta-3.9.0.exe", "Belsavo Tracker beta-3.9.0");
      using (var channels = new UpdatesChannels())
      {
        // The Beta row among the page's channel rows.
        var beta = channels.Controls.Find("updateCh", true).Single().Controls.OfType<UpdateChannel>().Single(row => row.BuildId == ApkChannelId.Beta);
        Control install = beta.Controls.Find("lblWebLink", true).Single(), run = beta.Controls.Find("btnRunInstalled", true).Single();
        // The page asks for the channels' builds as it is made; a refresh brings in what it got.
        WaitFor(() => CoreCtx.VerManager.GetMostRecentAll().ContainsKey(ApkChannelId.Beta));
        // UpdateInstallLinks is non-public. Calling it shows the fetched version, and Run stays
        // disabled while nothing is installed.
        typeof(UpdatesChannels).GetMethod("UpdateInstallLinks", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(channels, null);
        Assert.EndsWith("3.9.0", beta.Controls.Find("lblWebVersion", true).Single().Text);
        Assert.False(run.Enabled);

        // The link click starts the install and the link stays disabled until the install ends. A
        // refresh then enables Run, and the shortcut points at the program in the channel build's
        // folder.
        typeof(UpdateChannel).GetMethod("lblWebLink_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(beta, new object[] { install, null });
        WaitFor(() => install.Enabled);
        typeof(UpdatesChannels).GetMethod("lblRefresh_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(channels, new object[] { null, null });
        Assert.True(run.Enabled);
        Assert.Equal(Path.Combine(Programs, "Belsavo Tracker beta-3.9.0", "obvavia.exe"), beta.ShortCut);
      }
    }
  }

  /// <summary>
  /// The backstage jobs of the started program that ask no server: the settings folder and the
  /// change log page, each from its item in the backstage that the application button opens.
  /// </summary>
  [Collection("WinForms")]
  public class BackstageJobsTests
  {
    [Fact]
    public void TheSettingsFolderOpensInTheShell()
    {
      // xdg-open, which opens a folder outside Windows, here writes down what it was given.
      string bin = Directory.CreateDirectory(DataLayer.NewFile("")).FullName, opened = Path.Combine(bin, "opened");
      // A shell script named xdg-open, placed first on PATH, writes its first argument to the
      // file; chmod makes it executable.
      File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > \"" + opened + "\"\n");
      Process.Start("chmod", "+x \"" + Path.Combine(bin, "xdg-open") + "\"").WaitForExit();
      string path = Environment.GetEnvironmentVariable("PATH");
      Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
      try
      {
        using (var window = new MainWindow())
        {
          window.Button("File").PerformClick();
          window.Button("Settings folder").PerformClick();
          // The file may exist before the echo finishes writing it, so its length is checked as
          // well.
          Assert.True(SpinWait.SpinUntil(() => File.Exists(opened) && new FileInfo(opened).Length > 0, 60000));
          Assert.Equal(LocationManager.UserAppFolder, File.ReadAllText(opened).TrimEnd('\n'));
        }
      }
      finally
      {
        // PATH is restored and the folder removed even when the test fails.
        Environment.SetEnvironmentVariable("PATH", path);
        Directory.Delete(bin, true);
      }
    }

    [Fact]
    public void TheChangeLogPageShowsTheProgramsChangeLog()
    {
      using (var window = new MainWindow())
      {
        window.Button("File").PerformClick();
        window.Button("Change log").PerformClick();
        // The change log starts with version 3.6.10 and has indented Bug fix entries.
        string text = Dialogs.Find<TextBox>(window.Form, "logText").Text;
        Assert.StartsWith("3.6.10", text);
        Assert.Contains("\n    Bug fix: ", text);
        // The mouse on the notification icon, whose window is no control, passes the page's filter.
        ((MapleNotify)StandardUI.NotificationArea).ShowIcon(true);
        // PumpUntil never fails on its own, so the assertion that follows checks that a tooltip
        // arrived.
        InteropTests.NotifyAreaInput(2, WMMESSAGE.MOUSEMOVE);
        InteropTests.PumpUntil(() => !string.IsNullOrEmpty(InteropTests.Shown()?.tip));
        Assert.False(string.IsNullOrEmpty(InteropTests.Shown()?.tip));
        // Closed again: the shown backstage's message filter would outlive the window.
        window.Button("File").PerformClick();
      }
    }
  }
}
