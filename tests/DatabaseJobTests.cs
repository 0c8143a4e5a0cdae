using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belsavo.Apps.Logic;
using CyroRo;
using CyroRo.Apps;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using CyroRo.Apps.Extensions;
using CyroRo.Server;
using CyroRo.Server.DbManager;
using DevExpress.XtraBars;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Db.Types;
using Xunit;

namespace ObvaVia.Tests
{
  /// <summary>
  /// The program started up to its main window, whose ribbon buttons are clicked and its dialogs
  /// answered in turn, as a user would.
  /// </summary>
  internal sealed class MainWindow : IDisposable
  {
    private readonly StartedProgram program;
    internal Form Form => program.Form;

    internal MainWindow(params string[] arguments)
    {
      program = new StartedProgram(arguments);
    }

    internal T Field<T>(string name)
    {
      return (T)typeof(CyroRoForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
    }

    /// <summary>
    /// The ribbon's button of this caption, on the page shown; null if it is hidden.
    /// </summary>
    internal ToolStripItem Button(string caption)
    {
      return Strips(Form).SelectMany(s => s.Items.Cast<ToolStripItem>()).FirstOrDefault(i => i.Text == caption && i.Available);
    }

    private static IEnumerable<ToolStrip> Strips(Control parent)
    {
      return parent.Controls.Cast<Control>().SelectMany(c => c is ToolStrip ? new[] { (ToolStrip)c } : Strips(c));
    }

    /// <summary>
    /// Clicks the ribbon button and hands each modal window that opens meanwhile to the next
    /// answer. A window may open while the answer to another one runs (Mono does not raise a
    /// timer's Tick again inside its own handler, so each answer gets a new timer).
    /// </summary>
    internal void Click(string caption, params Action<Form>[] answers)
    {
      var answered = new List<Form>();
      var timers = new List<Timer>();
      Exception failure = null;
      Action watch = null;
      watch = () =>
      {
        var timer = new Timer { Interval = 100 };
        timers.Add(timer);
        timer.Tick += (s, e) =>
        {
          Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
          if (modal == null) return;
          timer.Stop();
          answered.Add(modal);
          watch();
          try
          {
            if (answered.Count > answers.Length) throw new InvalidOperationException("Unexpected window: " + modal.Text);
            answers[answered.Count - 1](modal);
          }
          catch (Exception ex)
          {
            failure = failure ?? ex;
            modal.Close();
          }
        };
        timer.Start();
      };
      watch();
      Button(caption).PerformClick();
      timers.ForEach(t => t.Dispose());
      if (failure != null) throw failure;
      Assert.Equal(answers.Length, answered.Count);
    }

    public void Dispose() => program.Dispose();

    internal static T Find<T>(Form dialog, string name) where T : Control
    {
      return (T)dialog.Controls.Find(name, true).Single();
    }

    internal static void Press(Form dialog, string name)
    {
      Find<Button>(dialog, name).PerformClick();
    }

    /// <summary>
    /// Answers Mono's file dialog: the file name typed in, then its accept button.
    /// </summary>
    internal static Action<Form> File(string path)
    {
      return dialog =>
      {
        Walk(dialog).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
        ((IButtonControl)dialog.AcceptButton).PerformClick();
      };
    }

    /// <summary>
    /// Dismisses a message box.
    /// </summary>
    internal static readonly Action<Form> Dismiss = dialog => dialog.Close();

    private static IEnumerable<Control> Walk(Control parent)
    {
      return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Walk(c)));
    }
  }

  /// <summary>
  /// The database jobs of the main window's Home page, each from its ribbon button through its
  /// dialogs to the database that the program then has open.
  /// </summary>
  [Collection("WinForms")]
  public class DatabaseJobTests
  {
    private static string Sid => ClientCtx.SLogic.Database.Get().DbSid;

    private static void Set(Form dialog, string name, string text) => MainWindow.Find<TextBox>(dialog, name).Text = text;

    [Fact]
    public void NewDatabaseIsCreatedWithItsIdentifierAndPasswordAndOpened()
    {
      string location = DataLayer.NewFile();
      using (var window = new MainWindow())
      {
        window.Click("New", dialog =>
        {
          MainWindow.Press(dialog, "btnSaveDbFile");
          Set(dialog, "tbDbIdent", "fresh");
          MainWindow.Find<CheckBox>(dialog, "chkPassword").Checked = true;
          Set(dialog, "tbDbPassword", "secret");
          Set(dialog, "tbDbPasswordRp", "secret");
          MainWindow.Press(dialog, "btnOk");
        }, MainWindow.File(location));

        Assert.Equal(location, ClientCtx.SLink.DbLocation);
        Assert.Equal("fresh", Sid);
        Assert.Equal(location, ConfigProxy.Database.RecentDbsClassic[0]);
      }
      using (DataLayer.Open(location, "secret"))
      {
      }
      File.Delete(location);
    }

    [Fact]
    public void NewDatabaseIsRestoredFromABackupAndACancelledRestoreLeavesNoFile()
    {
      string source = DataLayer.Create(), backup = DataLayer.NewFile(".xmlbkp"), copy = DataLayer.NewFile(), cancelled = DataLayer.NewFile();
      using (ILogicLayerHost host = DataLayer.Open(source))
      using (var bkp = new BkpBackup())
      {
        DataLayer.AddTask(host.Logic, DbIntWn.Null, "Work");
        bkp.Backup(host.GetDatabase(), backup, percent => { });
      }
      Action<Form> create = dialog =>
      {
        MainWindow.Press(dialog, "btnSaveDbFile");
        Set(dialog, "tbDbIdent", "copy");
        MainWindow.Find<CheckBox>(dialog, "chkRestoreBackup").Checked = true;
        MainWindow.Press(dialog, "btnRestoreBackup");
        MainWindow.Press(dialog, "btnOk");
      };
      using (var window = new MainWindow())
      {
        string shownSid = null;
        window.Click("New", create, MainWindow.File(copy), MainWindow.File(backup), restore =>
        {
          MainWindow.Press(restore, "btnOk");
          shownSid = MainWindow.Find<TextBox>(restore, "headerSid").Text;
          MainWindow.Press(restore, "btnOk");
        }, MainWindow.Dismiss);
        Assert.Equal("tester", shownSid);
        Assert.Equal(copy, ClientCtx.SLink.DbLocation);
        Assert.Equal(new[] { "Work" }, ClientCtx.SLogic.Project.GetAll().Select(t => t.Name.ValueNative));

        window.Click("New", create, MainWindow.File(cancelled), MainWindow.File(backup), restore => MainWindow.Press(restore, "btnCancel"));
        Assert.False(ClientCtx.SLink.IsOpen);
        Assert.False(File.Exists(cancelled));
      }
      new[] { source, backup, copy }.ToList().ForEach(File.Delete);
    }

    [Fact]
    public void DatabasesOpenedFromTheFileDialogAreListedNewestFirstUpToTheLimitAndReopenFromTheList()
    {
      string[] databases = { DataLayer.Create(), DataLayer.Create(), DataLayer.Create() };
      using (var window = new MainWindow())
      {
        ConfigProxy.Database.DbMaxRecentDatabases = 2;
        foreach (string location in databases)
        {
          window.Click("Open", MainWindow.File(location));
          Assert.Equal(location, ClientCtx.SLink.DbLocation);
        }

        var recent = (ToolStripDropDownItem)window.Button("Recent");
        Func<string[]> listed = () =>
        {
          recent.ShowDropDown();
          string[] items = recent.DropDownItems.Cast<ToolStripMenuItem>().Select(i => (i.Checked ? "*" : "") + i.Text).ToArray();
          recent.HideDropDown();
          return items;
        };
        Assert.Equal(new[] { "*1. " + databases[2], "2. " + databases[1] }, listed());
        recent.DropDownItems[1].PerformClick();
        Assert.Equal(databases[1], ClientCtx.SLink.DbLocation);
        Assert.Equal(new[] { "*1. " + databases[1], "2. " + databases[2] }, listed());
        ConfigProxy.Database.DbMaxRecentDatabases = 0;
        Assert.Null(window.Button("Recent"));
      }
      databases.ToList().ForEach(File.Delete);
    }

    [Fact]
    public void AnEncryptedDatabaseOpensWithThePasswordTypedAtThePrompt()
    {
      string location = DataLayer.Create("secret");
      using (var window = new MainWindow())
      {
        window.Click("Open", MainWindow.File(location), prompt => MainWindow.Press(prompt, "btnCancel"));
        Assert.False(ClientCtx.SLink.IsOpen);

        window.Click("Open", MainWindow.File(location), prompt =>
        {
          Assert.Equal(location, MainWindow.Find<TextBox>(prompt, "tbLocation").Text);
          Set(prompt, "tbPassword", "secret");
          MainWindow.Press(prompt, "btnOk");
        });
        Assert.Equal(location, ClientCtx.SLink.DbLocation);
      }
      File.Delete(location);
    }

    [Fact]
    public void AnOlderDatabaseIsConvertedThroughTheWizardKeepingACopyAndOpened()
    {
      string location = BackupAndConversionTests.CreateVersion150();
      using (var window = new MainWindow())
      {
        window.Click("Open", MainWindow.File(location), wizard =>
        {
          // Welcome, prerequisites, conversion, summary.
          for (int page = 0; page < 4; page++) ((IButtonControl)wizard.AcceptButton).PerformClick();
        });
        Assert.Equal(location, ClientCtx.SLink.DbLocation);
        Assert.Equal("old", Sid);
      }
      Assert.True(File.Exists(location + ".bak"));
      File.Delete(location + ".bak");
      File.Delete(location);
    }

    [Fact]
    public void ClosingTheDatabaseAsksWhatToDoWithTheRunningTask()
    {
      string location = DataLayer.Create();
      DbIntWn task;
      using (ILogicLayerHost host = DataLayer.Open(location))
      {
        task = DataLayer.AddTask(host.Logic, DbIntWn.Null, "Work");
      }
      using (var window = new MainWindow("/db:" + location))
      {
        ConfigProxy.Policies.RunningTaskCloseDb = PolicyRunningTask.Ask;
        StandardOperations.Project.StartFromSysTray(task, false);
        Func<string, Action<Form>> answer = text => dialog => BuilderServices.Buttons(dialog).Single(b => b.Text == text).PerformClick();

        window.Click("Close", answer("Cancel closing"));
        Assert.True(ClientCtx.SLink.IsOpen);
        Assert.True(ClientCtx.VJob.QrJob.IsRunning());

        window.Click("Work items");
        Application.DoEvents();
        Assert.Equal("ObvaVia - [Work items]", window.Form.Text);
        window.Click("Close", answer("Stop task"));
        Assert.False(ClientCtx.SLink.IsOpen);
        Assert.Equal(string.Empty, ConfigProxy.Database.RecentDbsClassic.Last);
        // The closed work-items window is gone from the title, the tab row and the status bar.
        Assert.Equal("ObvaVia", window.Form.Text);
        Assert.Empty(window.Form.MainMenuStrip.Items);
        Assert.Equal(string.Empty, window.Field<BarStaticItem>("xStatusBarFiller").Caption);
      }
      using (ILogicLayerHost host = DataLayer.Open(location))
      {
        Assert.Single(host.Logic.WorkItem.EnumerateByTask(task));
      }
      File.Delete(location);
    }

    [Fact]
    public void PropertiesShowTheIdentifierAndChangeItInTheStatusBar()
    {
      string location = DataLayer.Create();
      using (var window = new MainWindow("/db:" + location))
      {
        ConfigProxy.Database.PresentationAsLogicalName = true;
        string shown = null;
        window.Click("Properties", dialog =>
        {
          shown = MainWindow.Find<TextBox>(dialog, "tbDbIdent").Text;
          Set(dialog, "tbDbIdent", "renamed");
          MainWindow.Press(dialog, "btnOk");
        });
        Assert.Equal("tester", shown);
        Assert.Equal("renamed", Sid);
        Assert.Equal("renamed", window.Field<BarStaticItem>("xStatusBarDatabase").Caption);
      }
      File.Delete(location);
    }

    [Fact]
    public void AChangedPasswordReopensTheDatabaseWhichThenOpensOnlyWithIt()
    {
      string location = DataLayer.Create("old");
      using (var window = new MainWindow("/db:" + location, "/password:old"))
      {
        window.Click("Properties", dialog =>
        {
          Set(dialog, "tbPasswordOld", "old");
          Set(dialog, "tbPasswordNew", "new");
          Set(dialog, "tbPasswordNew2", "new");
          MainWindow.Press(dialog, "btnOk");
        }, MainWindow.Dismiss);
        Assert.Equal(location, ClientCtx.SLink.DbLocation);
      }
      Assert.IsType<BusinessException>(Record.Exception(() => DataLayer.Open(location, "old")));
      using (DataLayer.Open(location, "new"))
      {
      }
      File.Delete(location);
    }

    [Fact]
    public void TheOpenDatabaseIsBackedUpToTheChosenFileWithProgress()
    {
      string location = DataLayer.Create(), backup = DataLayer.NewFile(".xmlbkp");
      using (var window = new MainWindow("/db:" + location))
      {
        Form backupDialog = null;
        int progress = 0;
        window.Click("Back up", dialog =>
        {
          backupDialog = dialog;
          MainWindow.Press(dialog, "btnSaveDbFile");
          MainWindow.Press(dialog, "btnOk");
        }, MainWindow.File(backup), message =>
        {
          progress = MainWindow.Find<ProgressBar>(backupDialog, "backupProgressBar").Value;
          message.Close();
        });
        Assert.Equal(100, progress);
      }
      Assert.True(new FileInfo(backup).Length > 0);
      File.Delete(backup);
      File.Delete(location);
    }
  }
}
