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
using WebServices;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace ObvaVia.Tests
{
  /// <summary>
  /// The settings folder, the backstage pages, feedback and updates, as the program joins them, on
  /// CoreCtx with its settings loaded and the update center started. The web services are the
  /// stand-in server (stubs/WebServices) on a free port, reached through OBVAVIA_SERVER; an update
  /// is the stand-in setup (stubs/Setup) with a small archive behind it.
  /// </summary>
  [Collection("WinForms")]
  public class SettingsJobsTests : IDisposable
  {
    private readonly IServiceManager manager;
    private readonly string root = DataLayer.NewFile("");
    private readonly Server server;

    static SettingsJobsTests()
    {
      Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "obvavia-tests"));
    }

    public SettingsJobsTests()
    {
      Directory.CreateDirectory(Path.Combine(root, "release"));
      server = new Server(root);
      Environment.SetEnvironmentVariable("OBVAVIA_SERVER", server.Address);
      AppInfo.Ptr.Init("ObvaVia", new string[0]);
      var monitor = UnitFactory.GetMonitor();
      var register = UnitFactory.GetServiceRegister(monitor);
      register.Register<IEntryAssemblyInfo>(new AppCoreTests.RunningVersion());
      register.Register<IOnIdle>(UnitFactory.GetOnIdle());
      Soldetix.Auriga.App.WinForms.UnitInitializer.Initialize(register);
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
      Environment.SetEnvironmentVariable("OBVAVIA_SERVER", null);
      Directory.Delete(LocationManager.UserAppFolder, true);
      Directory.Delete(root, true);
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
      using (var archive = new MemoryStream())
      {
        using (var zip = new ZipArchive(archive, ZipArchiveMode.Create, true))
        using (Stream program = zip.CreateEntry(folder + "/obvavia.exe").Open())
        {
          program.Write(new byte[] { 77, 90 }, 0, 2);
        }
        string setup = Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "Setup.exe");
        File.WriteAllBytes(Path.Combine(root, "release", name), File.ReadAllBytes(setup).Concat(archive.ToArray()).ToArray());
      }
    }

    private static void WaitFor(Func<bool> condition)
    {
      Assert.True(SpinWait.SpinUntil(() => { Application.DoEvents(); return condition(); }, 60000));
    }

    [Fact]
    public void TheSettingsDialogShowsABadValueAndSavesTheGoodOnes()
    {
      int quantumChanges = 0;
      Action onQuantum = () => quantumChanges++;
      CoreEvents.Settings.TimeQuantumDefinition += onQuantum;
      string errorShown = null;
      try
      {
        // As the ribbon's Settings button does (MainFormConnector.CmdShowSettingsUniversal).
        using (var settings = new SettingsForm())
        using (var timer = new Timer { Interval = 100 })
        {
          typeof(SettingsForm).GetMethod("LoadSettings", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(settings, null);
          Control recent = settings.Controls.Find("tbMaxRecentDatabases", true).Single();
          Assert.Equal("4", recent.Text);
          int step = 0;
          timer.Tick += delegate
          {
            if (!settings.Visible) return;
            if (step == 1)
            {
              var errors = (ErrorProvider)typeof(SettingsForm).GetField("settingsError", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(settings);
              errorShown = errors.GetError(settings.Controls.Find("lblMaxRecentDatabases", true).Single());
            }
            if (step == 0 || step == 1)
            {
              recent.Text = step == 0 ? "12" : "5";
              ((ComboBox)settings.Controls.Find("cmbTimeQuantum", true).Single()).SelectedIndex = 7;
              settings.BeginInvoke((Action)settings.AcceptButton.PerformClick);
            }
            if (++step > 20) settings.Close();
          };
          timer.Start();
          Assert.Equal(DialogResult.OK, settings.ShowDialog());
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
    public void TheSettingsFolderOpensInTheShell()
    {
      // xdg-open, which opens a folder outside Windows, here writes down what it was given.
      string bin = Directory.CreateDirectory(Path.Combine(root, "bin")).FullName, opened = Path.Combine(root, "opened");
      File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > \"" + opened + "\"\n");
      Process.Start("chmod", "+x \"" + Path.Combine(bin, "xdg-open") + "\"").WaitForExit();
      string path = Environment.GetEnvironmentVariable("PATH");
      Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
      try
      {
        LocationManager.OpenShellFolder();
        WaitFor(() => File.Exists(opened) && new FileInfo(opened).Length > 0);
        Assert.Equal(LocationManager.UserAppFolder, File.ReadAllText(opened).TrimEnd('\n'));
        Assert.True(Directory.Exists(LocationManager.UserAppFolder));
      }
      finally
      {
        Environment.SetEnvironmentVariable("PATH", path);
      }
    }

    [Fact]
    public void TheChangeLogPageShowsTheProgramsChangeLog()
    {
      using (var page = new Changelog())
      {
        page.SendRaiseNotification(true);
        string text = page.Controls.Find("logText", true).Single().Text;
        Assert.StartsWith("3.6.10", text);
        Assert.Contains("\n    Bug fix: ", text);
      }
    }

    [Fact]
    public void FeedbackIsPostedToTheFeedbackServer()
    {
      using (var feedback = new Feedback())
      using (var timer = new Timer { Interval = 100 })
      {
        bool sent = false;
        int ticks = 0;
        timer.Tick += delegate
        {
          // The dialog is filled and sent once; the message that follows, and any other, is closed,
          // and so is the dialog if it is still open after that.
          foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Visible && form.Modal && form != feedback).ToArray())
            form.Close();
          if (sent && ++ticks > 50) feedback.Close();
          if (sent || !feedback.Visible) return;
          sent = true;
          feedback.Controls.Find("tbTitle", true).Single().Text = " Idea ";
          feedback.Controls.Find("tbEmail", true).Single().Text = "me@example.org";
          feedback.Controls.Find("tbMessage", true).Single().Text = "Zażółć\r\ngęślą";
          // Clicked after the tick: Mono fires no tick while one runs.
          feedback.BeginInvoke((Action)feedback.AcceptButton.PerformClick);
        };
        timer.Start();
        Assert.Equal(DialogResult.OK, feedback.ShowDialog());
      }
      string record = File.ReadAllText(Directory.GetFiles(Path.Combine(root, "feedback")).Single());
      Assert.Contains("\"Title\":\"Idea\"", record);
      Assert.Contains("\"Email\":\"me@example.org\"", record);
      Assert.Contains("\"Body\":\"Zażółć\\r\\ngęślą\"", record);
    }

    [Fact]
    public void CheckAndInstallInstallsTheNewestReleaseAndAsksForARestart()
    {
      Publish("obvavia-setup-3.6.11.exe", "Belsavo Tracker-3.6.11");
      Publish("obvavia-setup-3.7.0.exe", "Belsavo Tracker-3.7.0");
      CoreCtx.Updates.CheckAndInstallManual();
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
      Publish("obvavia-setup-3.6.9.exe", "Belsavo Tracker-3.6.9");
      MethodInfo tick = typeof(UpdateCenter).GetMethod("timer_Elapsed", BindingFlags.Instance | BindingFlags.NonPublic);
      Action<DateTime> elapse = time => tick.Invoke(CoreCtx.Updates, new object[] { null,
        Activator.CreateInstance(typeof(ElapsedEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { time }, null) });
      ConfigProxy.Updates.CheckEveryFrequency = CyroRo.Apps.Config.Specific.PolicyUpdateFrequency.Hourly;

      elapse(DateTime.Now);
      WaitFor(() => new Version(3, 6, 9).Equals(CoreCtx.Updates.VersionSeen) && CoreCtx.Updates.Status == UpdateCenterStatus.Waiting);
      Assert.Equal(new Version(), CoreCtx.Updates.VersionInstalled);

      Publish("obvavia-setup-3.8.0.exe", "Belsavo Tracker-3.8.0");
      elapse(DateTime.Now.AddMinutes(50));
      Thread.Sleep(1000);
      Assert.Equal(new Version(3, 6, 9), CoreCtx.Updates.VersionSeen);
      elapse(DateTime.Now.AddMinutes(70));
      WaitFor(() => new Version(3, 8, 0).Equals(CoreCtx.Updates.VersionSeen));
      Assert.Equal(new Version(), CoreCtx.Updates.VersionInstalled);
    }

    [Fact]
    public void AChannelsBuildIsInstalledFromTheWebAndThenRuns()
    {
      Publish("obvavia-setup-beta-3.9.0.exe", "Belsavo Tracker beta-3.9.0");
      using (var channels = new UpdatesChannels())
      {
        var beta = channels.Controls.Find("updateCh", true).Single().Controls.OfType<UpdateChannel>().Single(row => row.BuildId == ApkChannelId.Beta);
        Control install = beta.Controls.Find("lblWebLink", true).Single(), run = beta.Controls.Find("btnRunInstalled", true).Single();
        // The page asks for the channels' builds as it is made; a refresh brings in what it got.
        WaitFor(() => CoreCtx.VerManager.GetMostRecentAll().ContainsKey(ApkChannelId.Beta));
        typeof(UpdatesChannels).GetMethod("UpdateInstallLinks", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(channels, null);
        Assert.EndsWith("3.9.0", beta.Controls.Find("lblWebVersion", true).Single().Text);
        Assert.False(run.Enabled);

        typeof(UpdateChannel).GetMethod("lblWebLink_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(beta, new object[] { install, null });
        WaitFor(() => install.Enabled);
        typeof(UpdatesChannels).GetMethod("lblRefresh_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(channels, new object[] { null, null });
        Assert.True(run.Enabled);
        Assert.Equal(Path.Combine(Programs, "Belsavo Tracker beta-3.9.0", "obvavia.exe"), beta.ShortCut);
      }
    }
  }
}
