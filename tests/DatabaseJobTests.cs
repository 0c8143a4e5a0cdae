/*
 * Drives the program's main window the way a user would, through its ribbon buttons and modal
 * dialogs, to create, restore, open, convert, close, rename, re-password and back up databases.
 * MainWindow starts the program, finds ribbon buttons by caption in any tool strip nested in the
 * form, and passes each click to Dialogs.Answer. Dialogs.Answer answers the modal windows that
 * open, in the order they open. Each test prepares database files through DataLayer and acts
 * through the window. It then checks the global ClientCtx and ConfigProxy state, often reopens the
 * file to verify its contents, and deletes the files it made.
 */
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
using Soldetix.Auriga.Db.Inter;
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
    /// <summary>
    /// The started program that this window wraps; disposing the window disposes it.
    /// </summary>
    private readonly StartedProgram program;
    internal Form Form => program.Form;

    /// <summary>
    /// The tests pass "/db:" with a path, and optionally "/password:", so the program starts with
    /// that database already open.
    /// </summary>
    internal MainWindow(params string[] arguments)
    {
      program = new StartedProgram(arguments);
    }

    /// <summary>
    /// Reads a non-public instance field declared on CyroRoForm from the main form by reflection.
    /// An unknown name makes GetField return null, so GetValue throws; a wrong T makes the cast
    /// throw.
    /// </summary>
    internal T Field<T>(string name)
    {
      return (T)typeof(CyroRoForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
    }

    /// <summary>
    /// The ribbon's button of this caption, on the page shown; null if it is hidden.
    /// </summary>
    internal ToolStripItem Button(string caption)
    {
      // Only the top-level items of each strip are matched, on exact Text and Available. A hidden
      // item is unavailable, so it yields null, which the recent-list test relies on.
      return Strips(Form).SelectMany(s => s.Items.Cast<ToolStripItem>()).FirstOrDefault(i => i.Text == caption && i.Available);
    }

    private static IEnumerable<ToolStrip> Strips(Control parent)
    {
      // Recursion stops at a ToolStrip, so controls inside a strip are not searched. Strips are
      // returned in the order of the Controls collections, depth first.
      return parent.Controls.Cast<Control>().SelectMany(c => c is ToolStrip ? new[] { (ToolStrip)c } : Strips(c));
    }

    /// <summary>
    /// Clicks the ribbon button and answers the modal windows that open meanwhile.
    /// </summary>
    internal void Click(string caption, params Action<Form>[] answers) => Dialogs.Answer(() => Button(caption).PerformClick(), answers);

    /// <summary>
    /// Disposes the started program; the tests open their database files directly only after this.
    /// </summary>
    public void Dispose() => program.Dispose();
  }

  /// <summary>
  /// The database jobs of the main window's Home page, each from its ribbon button through its
  /// dialogs to the database that the program then has open.
  /// </summary>
  [Collection("WinForms")]
  public class DatabaseJobTests
  {
    /// <summary>
    /// The identifier of the database that the running program currently has open, read through the
    /// global client context.
    /// </summary>
    private static string Sid => ClientCtx.SLogic.Database.Get().DbSid;

    /// <summary>
    /// Finds the text box by its control name in the dialog and replaces its whole text.
    /// </summary>
    private static void Set(Form dialog, string name, string text) => Dialogs.Find<TextBox>(dialog, name).Text = text;

    [Fact]
    public void NewDatabaseIsCreatedWithItsIdentifierAndPasswordAndOpened()
    {
      string location = DataLayer.NewFile();
      using (var window = new MainWindow())
      {
        // The answers are consumed in order, nested windows included. The New dialog comes first,
        // and pressing btnSaveDbFile inside it opens the file dialog that the second answer fills
        // with location.
        window.Click("New", dialog =>
        {
          Dialogs.Press(dialog, "btnSaveDbFile");
          Set(dialog, "tbDbIdent", "fresh");
          // The password box is ticked before both password fields are filled with the same text,
          // so that the repeat check matches.
          Dialogs.Find<CheckBox>(dialog, "chkPassword").Checked = true;
          Set(dialog, "tbDbPassword", "secret");
          Set(dialog, "tbDbPasswordRp", "secret");
          Dialogs.Press(dialog, "btnOk");
        }, Dialogs.File(location));

        // After OK, the program has the new file open and has put it first in the classic recent
        // list.
        Assert.Equal(location, ClientCtx.SLink.DbLocation);
        Assert.Equal("fresh", Sid);
        Assert.Equal(location, ConfigProxy.Database.RecentDbsClassic[0]);
      }
      // Opening the file with "secret" after the program has closed shows that the password was
      // stored; a wrong password would throw and fail the test.
      using (DataLayer.Open(location, "secret"))
      {
      }
      File.Delete(location);
    }

    [Fact]
    public void NewDatabaseIsRestoredFromABackupAndACancelledRestoreLeavesNoFile()
    {
      // The backup gets the .xmlbkp extension; the cancelled path should never come to exist, so
      // it is not deleted at the end.
      string source = DataLayer.Create(), backup = DataLayer.NewFile(".xmlbkp"), copy = DataLayer.NewFile(), cancelled = DataLayer.NewFile();
      using (ILogicLayerHost host = DataLayer.Open(source))
      using (var bkp = new BkpBackup())
      {
        ILogicLayer logic = host.Logic;
        DbIntWn work = DataLayer.AddTask(logic, DbIntWn.Null, "Work", "w", 12.34m, true);
        DbIntWn report = DataLayer.AddTask(logic, work, "Report", rate: 40m);
        DbIntWn home = DataLayer.AddTask(logic, DbIntWn.Null, "Home");
        // The source mixes a nested task, a hidden task, a favourite, and work items with and
        // without descriptions. It includes "&" and "<>" characters and a null, so the snapshot
        // comparison covers each kind of field.
        logic.Project.SetHiddenFlag(DataLayer.N(), home, true);
        logic.Project.SetPinnedFavFlag(DataLayer.N(), report, ProjectFavourite.Favourite);
        DataLayer.AddWorkItem(logic, report, 1, "one", 40m, true, "E-1");
        DataLayer.AddWorkItem(logic, report, 2, "two & <more>", 40m, false);
        DataLayer.AddWorkItem(logic, home, 3, null);
        // The backup is taken while the host is still open, after all rows are added.
        bkp.Backup(host.GetDatabase(), backup, percent => { });
      }
      // Reused for both restores. The first file dialog picks the new database file; ticking
      // chkRestoreBackup and pressing btnRestoreBackup opens a second file dialog for the backup.
      Action<Form> create = dialog =>
      {
        Dialogs.Press(dialog, "btnSaveDbFile");
        Set(dialog, "tbDbIdent", "copy");
        Dialogs.Find<CheckBox>(dialog, "chkRestoreBackup").Checked = true;
        Dialogs.Press(dialog, "btnRestoreBackup");
        Dialogs.Press(dialog, "btnOk");
      };
      using (var window = new MainWindow())
      {
        string shownSid = null;
        // The answers run in order: the New dialog, the copy's file dialog, the backup's file
        // dialog, and then the restore window. The restore window is given OK, has its header
        // identifier read, and is given OK again. Dialogs.Dismiss closes the final window.
        window.Click("New", create, Dialogs.File(copy), Dialogs.File(backup), restore =>
        {
          Dialogs.Press(restore, "btnOk");
          shownSid = Dialogs.Find<TextBox>(restore, "headerSid").Text;
          Dialogs.Press(restore, "btnOk");
        }, Dialogs.Dismiss);
        // The restore window shows the backup's identifier, "tester" from DataLayer.Create, and
        // not "copy" typed in the New dialog.
        Assert.Equal("tester", shownSid);
        Assert.Equal(copy, ClientCtx.SLink.DbLocation);

        // Cancelling the restore must leave no database open and must remove the file the New
        // dialog started.
        window.Click("New", create, Dialogs.File(cancelled), Dialogs.File(backup), restore => Dialogs.Press(restore, "btnCancel"));
        Assert.False(ClientCtx.SLink.IsOpen);
        Assert.False(File.Exists(cancelled));
      }
      // Every field of every task and work item in the restored copy must equal the source.
      Assert.Equal(Snapshot(source), Snapshot(copy));
      new[] { source, backup, copy }.ToList().ForEach(File.Delete);
    }

    /// <summary>
    /// Every field of the database's tasks and their work items.
    /// </summary>
    private static string Snapshot(string location)
    {
      using (ILogicLayerHost host = DataLayer.Open(location))
      {
        ILogicLayer logic = host.Logic;
        IDtoProject[] tasks = logic.Project.GetAll().ToArray();
        // Parents are given by name, "-" for a root, so the two databases are compared without
        // relying on their id values. Single throws if a parent is missing from the list.
        Func<DbIntWn, string> name = id => id.IsNull ? "-" : tasks.Single(t => t.Id == id).Name.ValueNative;
        // Rows are sorted by name so their order doesn't depend on GetAll, and dates use the
        // round-trip "o" format so no precision is lost.
        return string.Join("\n", tasks.OrderBy(t => t.Name.ValueNative).Select(t => string.Join("|", name(t.ParentId), t.Name, t.Nickname, t.Description, t.Order, t.DateCreated.ToString("o"), t.Favourite, t.IsHidden, t.IsContainer, t.Rate, t.InitInvoiced,
          string.Join(",", logic.WorkItem.EnumerateByTask(t.Id).Select(w => string.Join(";", w.Started.ToString("o"), w.Finished.ToString("o"), w.Description, w.Rate, w.Invoiced, w.Evidence))))));
      }
    }

    [Fact]
    public void DatabasesOpenedFromTheFileDialogAreListedNewestFirstUpToTheLimitAndReopenFromTheList()
    {
      string[] databases = { DataLayer.Create(), DataLayer.Create(), DataLayer.Create() };
      using (var window = new MainWindow())
      {
        // With a limit of 2, opening three files should drop the first. The list then reads
        // databases[2] before databases[1], with the open one checked.
        ConfigProxy.Database.DbMaxRecentDatabases = 2;
        foreach (string location in databases)
        {
          window.Click("Open", Dialogs.File(location));
          Assert.Equal(location, ClientCtx.SLink.DbLocation);
        }

        var recent = (ToolStripDropDownItem)window.Button("Recent");
        Func<string[]> listed = () =>
        {
          // The items are read while the drop-down is shown, then it is hidden again. A "*" prefix
          // marks the checked entry, which is the open database.
          recent.ShowDropDown();
          string[] items = recent.DropDownItems.Cast<ToolStripMenuItem>().Select(i => (i.Checked ? "*" : "") + i.Text).ToArray();
          recent.HideDropDown();
          return items;
        };
        Assert.Equal(new[] { "*1. " + databases[2], "2. " + databases[1] }, listed());
        // Reopening the second entry moves databases[1] to the top and checks it, pushing
        // databases[2] to second.
        recent.DropDownItems[1].PerformClick();
        Assert.Equal(databases[1], ClientCtx.SLink.DbLocation);
        Assert.Equal(new[] { "*1. " + databases[1], "2. " + databases[2] }, listed());
        // A limit of 0 hides the Recent button, so Button returns null.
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
        // Cancelling the password prompt leaves no database open.
        window.Click("Open", Dialogs.File(location), prompt => Dialogs.Press(prompt, "btnCancel"));
        Assert.False(ClientCtx.SLink.IsOpen);

        window.Click("Open", Dialogs.File(location), prompt =>
        {
          // The prompt names the file being opened before the password is typed.
          Assert.Equal(location, Dialogs.Find<TextBox>(prompt, "tbLocation").Text);
          Set(prompt, "tbPassword", "secret");
          Dialogs.Press(prompt, "btnOk");
        });
        Assert.Equal(location, ClientCtx.SLink.DbLocation);
      }
      File.Delete(location);
    }

    /// <summary>
    /// A database of version 1.5.0, the oldest accepted: no order, hidden, rate, evidence,
    /// nickname or favourite yet, and its favourites in QTASK.
    /// </summary>
    private const string Version150 = @"
      CREATE TABLE [DATABASE] (DB_SID nvarchar(8) NOT NULL, DB_VERSION nvarchar(24) NOT NULL, DB_GUID nvarchar(32) NOT NULL) \
      INSERT INTO [DATABASE] (DB_SID, DB_VERSION, DB_GUID) VALUES ('old', '1.5.0.0', '0123456789abcdef0123456789abcdef') \
      CREATE TABLE TASK (TSK_ID int IDENTITY(1,1) NOT NULL CONSTRAINT PK_TASK PRIMARY KEY, TSK_PARENT_ID int NULL,
        TSK_NAME nvarchar(64) NOT NULL, TSK_DESCRIPTION nvarchar(255) NULL, TSK_CREATED datetime NOT NULL, TSK_CONTAINER bit NOT NULL DEFAULT 0) \
      CREATE UNIQUE INDEX IX_NAME_UQ ON TASK (TSK_PARENT_ID, TSK_NAME) \
      CREATE TABLE ACTIVITY (ACT_ID int IDENTITY(1,1) NOT NULL CONSTRAINT PK_ACTIVITY PRIMARY KEY, ACT_TSK_ID int NOT NULL,
        ACT_STARTED datetime NOT NULL, ACT_FINISHED datetime NOT NULL, ACT_DESCRIPTION nvarchar(255) NULL, ACT_INVOICED bit NULL) \
      CREATE TABLE RUNNING (RUN_TSK_ID int NOT NULL, RUN_STARTED datetime NULL, RUN_DESCRIPTION nvarchar(255) NULL) \
      CREATE TABLE QTASK (QTSK_TSK_ID int NULL, QTSK_NAME nvarchar(40) NOT NULL) \
      INSERT INTO TASK (TSK_NAME, TSK_CREATED) VALUES ('Work', '2010-05-01 08:00:00') \
      INSERT INTO TASK (TSK_NAME, TSK_CREATED) VALUES ('Home', '2010-05-02 08:00:00') \
      INSERT INTO ACTIVITY (ACT_TSK_ID, ACT_STARTED, ACT_FINISHED, ACT_INVOICED) VALUES (1, '2010-05-03 08:00:00', '2010-05-03 09:00:00', 1) \
      INSERT INTO QTASK (QTSK_TSK_ID, QTSK_NAME) VALUES (1, 'Office') \
      INSERT INTO QTASK (QTSK_TSK_ID, QTSK_NAME) VALUES (2, 'Office')";

    /// <summary>
    /// Builds a version 1.5.0 database file by creating an empty database, opening it read-write
    /// and running the whole Version150 script as one batch. The connection is disposed before the
    /// path is returned, so the program can open the file.
    /// </summary>
    private static string CreateVersion150()
    {
      string location = DataLayer.NewFile();
      DataLayer.Driver.CreateDatabase(new DbaSpecification(location, DbaOpenMode.Unspecified, null));
      using (IDbaDatabase database = DataLayer.Driver.GetDatabase())
      {
        database.Open(new DbaSpecification(location, DbaOpenMode.ReadWrite, null));
        using (IDbaCommand command = database.CreateCommand(Version150))
        {
          command.RunBatchQuery();
        }
      }
      return location;
    }

    [Fact]
    public void AnOlderDatabaseIsConvertedThroughTheWizardKeepingACopyAndOpened()
    {
      string location = CreateVersion150();
      using (var window = new MainWindow())
      {
        window.Click("Open", Dialogs.File(location), wizard =>
        {
          // Welcome, prerequisites, conversion, summary.
          for (int page = 0; page < 4; page++) ((IButtonControl)wizard.AcceptButton).PerformClick();
        });
        // After the four wizard pages, the converted file is open at the same location and keeps
        // its identifier.
        Assert.Equal(location, ClientCtx.SLink.DbLocation);
        Assert.Equal("old", Sid);
        // QTASK's favourites became nicknames (a taken one numbered), which new tasks can't take.
        Assert.Equal(new[] { "Work|Office|Favourite", "Home|Office (1)|Favourite" },
          ClientCtx.SLogic.Project.GetAll().OrderBy(t => t.Id.ValueNative).Select(t => string.Join("|", t.Name, t.Nickname, t.Favourite)));
        // A new task with nickname "office" is refused as a BusinessException because it matches
        // the converted "Office" in a different case.
        Assert.IsType<BusinessException>(Record.Exception(() => DataLayer.AddTask(ClientCtx.SLogic, DbIntWn.Null, "Other", "office")));
      }
      // The conversion leaves the unconverted file beside it with ".bak" appended.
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
        // The task is added before the program starts, so the program opens a database that
        // already contains it.
        task = DataLayer.AddTask(host.Logic, DbIntWn.Null, "Work");
      }
      using (var window = new MainWindow("/db:" + location))
      {
        // With the Ask policy, Close opens a dialog whose buttons are pressed by caption through
        // answer.
        ConfigProxy.Policies.RunningTaskCloseDb = PolicyRunningTask.Ask;
        StandardOperations.Project.StartFromSysTray(task, false);
        Func<string, Action<Form>> answer = text => dialog => Dialogs.Press(dialog, text);

        // Choosing "Cancel closing" keeps both the database open and the task running.
        window.Click("Close", answer("Cancel closing"));
        Assert.True(ClientCtx.SLink.IsOpen);
        Assert.True(ClientCtx.VJob.QrJob.IsRunning());

        window.Click("Work items");
        // Lets the queued window messages run so the title shows the work-items window before it
        // is checked.
        Application.DoEvents();
        Assert.Equal("ObvaVia - [Work items]", window.Form.Text);
        window.Click("Close", answer("Stop task"));
        Assert.False(ClientCtx.SLink.IsOpen);
        // After closing, the last entry of the classic recent list is an empty string.
        Assert.Equal(string.Empty, ConfigProxy.Database.RecentDbsClassic.Last);
        // The closed work-items window is gone from the title, the tab row and the status bar.
        Assert.Equal("ObvaVia", window.Form.Text);
        Assert.Empty(window.Form.MainMenuStrip.Items);
        Assert.Equal(string.Empty, window.Field<BarStaticItem>("xStatusBarFiller").Caption);
      }
      using (ILogicLayerHost host = DataLayer.Open(location))
      {
        // Stopping the running task while closing stored exactly one work item for it.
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
        // Set so that the status bar's database item shows the identifier, which is checked after
        // the rename.
        ConfigProxy.Database.PresentationAsLogicalName = true;
        string shown = null;
        window.Click("Properties", dialog =>
        {
          shown = Dialogs.Find<TextBox>(dialog, "tbDbIdent").Text;
          Set(dialog, "tbDbIdent", "renamed");
          Dialogs.Press(dialog, "btnOk");
        });
        // The dialog opened with "tester", the identifier DataLayer.Create gives.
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
        // After OK on the new password, Dialogs.Dismiss closes the window that follows.
        window.Click("Properties", dialog =>
        {
          Set(dialog, "tbPasswordOld", "old");
          Set(dialog, "tbPasswordNew", "new");
          Set(dialog, "tbPasswordNew2", "new");
          Dialogs.Press(dialog, "btnOk");
        }, Dialogs.Dismiss);
        // The program reopened the same file with the new password.
        Assert.Equal(location, ClientCtx.SLink.DbLocation);
      }
      // The old password now fails with a BusinessException, and the new one opens the file.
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
        // The backup dialog is kept so that the later message answer can read its progress bar
        // while the dialog is still open. The answers cover the dialog, the file dialog for the
        // backup, and the closing message.
        window.Click("Back up", dialog =>
        {
          backupDialog = dialog;
          Dialogs.Press(dialog, "btnSaveDbFile");
          Dialogs.Press(dialog, "btnOk");
        }, Dialogs.File(backup), message =>
        {
          progress = Dialogs.Find<ProgressBar>(backupDialog, "backupProgressBar").Value;
          message.Close();
        });
        // At the closing message the progress bar stands at its end value of 100.
        Assert.Equal(100, progress);
      }
      // A non-empty backup file shows that data was written to the chosen path.
      Assert.True(new FileInfo(backup).Length > 0);
      File.Delete(backup);
      File.Delete(location);
    }
  }
}
