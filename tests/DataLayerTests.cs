using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Belsavo.Apps.Defs;
using Belsavo.Apps.Defs.UI;
using CyroRo.Server;
using CyroRo.Server.DbManager;
using CyroRo.Server.DbManager.Conversion;
using CyroRo.Server.Notifications;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Db.Core;
using Soldetix.Auriga.Db.Inter;
using Soldetix.Auriga.Db.Types;
using Soldetix.Auriga.Db.SqlCompact;
using Xunit;

namespace ObvaVia.Tests
{
  /// <summary>
  /// Creates and opens databases as the program does: the driver registered as the start
  /// registers it, DatabaseCreator for a new file, LogicLayerFactory's host to open one.
  /// </summary>
  internal static class DataLayer
  {
    static DataLayer()
    {
      UnitInitializer.Initialize(DbaDrivers.Ptr);
    }

    internal static IDbaDriver Driver => DbaDrivers.Ptr.GetDriver(DbaEngine.MsSqlCompact);

    internal static string NewFile(string extension = ".sdf") => Path.Combine(Path.GetTempPath(), "obvavia-" + Guid.NewGuid().ToString("N") + extension);

    internal static string Create(string password = null)
    {
      string location = NewFile();
      DatabaseCreator.CreateSQLCE(new DatabaseCreatorInfo { Location = location, Ident = "tester", PasswordTxt = password });
      return location;
    }

    internal static ILogicLayerHost Open(string location, string password = null)
    {
      ILogicLayerHost host = LogicLayerFactory.MakeInstance();
      host.Open(location, password, false);
      return host;
    }

    internal static NotificationCollector N() => NotificationCollector.MakeInstance();

    internal static DbIntWn AddTask(ILogicLayer logic, DbIntWn parent, string name, string nickname = null, decimal? rate = null, bool container = false)
    {
      NotificationCollector n = N();
      logic.Project.Create(n, parent, name, nickname, logic.Project.GetByParent(parent).Count + 1, null, container, ProjectFavourite.Regular, rate, DbBoolWn.Null);
      return ((OpeTaskAdded)n.Notifications.Single()).Task.Id;
    }

    internal static DbIntWn AddWorkItem(ILogicLayer logic, DbIntWn task, int day, string description, decimal? rate = null, bool? invoiced = null, string evidence = null)
    {
      DateTime start = new DateTime(2024, 3, day, 9, 0, 0, 250);
      return logic.WorkItem.Create(N(), task, start, start.AddHours(1.5), description, rate, invoiced, evidence);
    }

    internal static string[] Names(ILogicLayer logic, DbIntWn parent) => logic.Project.GetByParent(parent).OrderBy(t => t.Order.ValueNative).Select(t => t.Name.ValueNative).ToArray();

    internal static string[] Descriptions(ILogicLayer logic, DbIntWn task, FilterByInvoiced filter, DbDateWn from = default, DbDateWn to = default)
    {
      var found = new System.Collections.Generic.List<string>();
      logic.WorkItem.EnumerateAll(task, from, to, filter, wi => found.Add(wi.Description.ValueNative));
      return found.OrderBy(d => d).ToArray();
    }
  }

  public class DatabaseTests
  {
    [Fact]
    public void CreatesOpensAndChangesThePassword()
    {
      string plain = DataLayer.Create();
      using (ILogicLayerHost host = DataLayer.Open(plain))
      {
        IDtoDatabase db = host.Logic.Database.Get();
        Assert.Equal(plain, host.DbLocation);
        Assert.Equal(ApkDbVersion.GetVersion().ToString(), db.DbVersion);
        Assert.Equal("tester", db.DbSid);
        Assert.False(host.DbEncrypted);
      }

      string secret = DataLayer.Create("old pw");
      Assert.NotEqual("SQLite format 3", Encoding.ASCII.GetString(File.ReadAllBytes(secret), 0, 15));
      foreach (string wrong in new[] { null, "wrong" })
      {
        Assert.True(BusinessException.IsBusiness(Record.Exception(() => DataLayer.Open(secret, wrong)), ExceptionBusinessCodes.Password));
      }
      using (ILogicLayerHost host = DataLayer.Open(secret, "old pw"))
      {
        Assert.True(host.DbEncrypted);
      }

      var badOld = Assert.IsType<AurigaException>(Record.Exception(() => DataLayer.Driver.ChangePassword(new DbaSpecification(secret, DbaOpenMode.Unspecified, "wrong"), "new pw")));
      Assert.True(badOld.Is(ExceptionsDbCommon.InvalidPassword));
      DataLayer.Driver.ChangePassword(new DbaSpecification(secret, DbaOpenMode.Unspecified, "old pw"), "new pw");
      Assert.True(BusinessException.IsBusiness(Record.Exception(() => DataLayer.Open(secret, "old pw")), ExceptionBusinessCodes.Password));
      DataLayer.Open(secret, "new pw").Dispose();

      DataLayer.Driver.ChangePassword(new DbaSpecification(secret, DbaOpenMode.Unspecified, "new pw"), null);
      Assert.Equal("SQLite format 3", Encoding.ASCII.GetString(File.ReadAllBytes(secret), 0, 15));
      using (ILogicLayerHost host = DataLayer.Open(secret))
      {
        Assert.Equal("tester", host.Logic.Database.Get().DbSid);
      }
    }

    [Fact]
    public void OpenRefusesAMissingFileAndOneOpenElsewhere()
    {
      string location = DataLayer.Create();
      using (DataLayer.Open(location))
      {
        Assert.True(BusinessException.IsBusiness(Record.Exception(() => DataLayer.Open(location)), ExceptionBusinessCodes.Sharing));
      }
      var missing = Assert.IsType<AurigaException>(Record.Exception(() => DataLayer.Open(location + ".missing")));
      Assert.True(missing.Is(ExceptionsDbCommon.DatabaseNotFound));
    }

    [Fact]
    public void SettingsAreSavedAndTheIdentifierChanged()
    {
      using (ILogicLayerHost host = DataLayer.Open(DataLayer.Create()))
      {
        ILogicLayer logic = host.Logic;
        Assert.True(logic.Settings.GetConfiguration().IsNull);
        logic.Settings.SaveConfiguration("<first/>");
        logic.Settings.SaveConfiguration("<second/>");
        Assert.Equal("<second/>", logic.Settings.GetConfiguration().ValueNative);

        logic.Database.SetSid(DataLayer.N(), " other ");
        Assert.Equal("other", logic.Database.Get().DbSid);
        Assert.IsType<BusinessException>(Record.Exception(() => logic.Database.SetSid(DataLayer.N(), " ")));
      }
    }
  }

  public class TaskTests
  {
    [Fact]
    public void DuplicateNamesAndNicknamesAreRefusedWhateverTheCase()
    {
      using (ILogicLayerHost host = DataLayer.Open(DataLayer.Create()))
      {
        ILogicLayer logic = host.Logic;
        DbIntWn work = DataLayer.AddTask(logic, DbIntWn.Null, "Work", "w");
        DbIntWn home = DataLayer.AddTask(logic, DbIntWn.Null, "Home");
        DataLayer.AddTask(logic, DbIntWn.Null, "Garden");
        DataLayer.AddTask(logic, work, "Home");

        Assert.IsType<BusinessException>(Record.Exception(() => DataLayer.AddTask(logic, DbIntWn.Null, "HOME")));
        Assert.IsType<BusinessException>(Record.Exception(() => DataLayer.AddTask(logic, home, "Chores", "W")));
        Assert.IsType<BusinessException>(Record.Exception(() => logic.Project.Rename(DataLayer.N(), home, "work")));
        Assert.Equal(new[] { "Work", "Home", "Garden" }, DataLayer.Names(logic, DbIntWn.Null));
      }
    }

    [Fact]
    public void UpdateRenameReparentAndFlags()
    {
      using (ILogicLayerHost host = DataLayer.Open(DataLayer.Create()))
      {
        ILogicLayer logic = host.Logic;
        DbIntWn work = DataLayer.AddTask(logic, DbIntWn.Null, "Work");
        DbIntWn archive = DataLayer.AddTask(logic, DbIntWn.Null, "Archive");
        DbIntWn report = DataLayer.AddTask(logic, work, "Report");
        DbIntWn draft = DataLayer.AddTask(logic, report, "Draft");

        logic.Project.Update(DataLayer.N(), work, "Job", "j", "paid work", false, ProjectFavourite.Favourite, false, 12.5m, PolicyChangeProjectRate.ProjectOnly, true);
        IDtoProject job = logic.Project.Get(work);
        Assert.Equal(new object[] { "Job", "j", "paid work", ProjectFavourite.Favourite, 12.5m, true },
          new object[] { job.Name.ValueNative, job.Nickname.ValueNative, job.Description.ValueNative, job.Favourite, job.Rate.ValueNative, job.InitInvoiced.ValueNative });

        logic.Project.Rename(DataLayer.N(), draft, "Final");
        logic.Project.SetPinnedFavFlag(DataLayer.N(), draft, ProjectFavourite.Pinned);
        Assert.Equal(ProjectFavourite.Pinned, logic.Project.Get(draft).Favourite);
        Assert.IsType<BusinessException>(Record.Exception(() => logic.Project.SetContainerFlag(DataLayer.N(), draft, true)));
        logic.Project.SetContainerFlag(DataLayer.N(), archive, true);
        Assert.True(logic.Project.Get(archive).IsContainer.ValueNative);

        // A task moved under a hidden parent becomes hidden with its subtree.
        logic.Project.SetHiddenFlag(DataLayer.N(), archive, true);
        logic.Project.ChangeParent(DataLayer.N(), report, archive);
        Assert.Equal(new[] { "Report" }, DataLayer.Names(logic, archive));
        Assert.True(logic.Project.Get(draft).IsHidden.ValueNative);
        Assert.Equal("Final", logic.Project.Get(draft).Name.ValueNative);
        Assert.ThrowsAny<Exception>(() => logic.Project.ChangeParent(DataLayer.N(), archive, draft));
      }
    }

    [Fact]
    public void DeleteTakesSubtasksAndTheirWorkItemsButNotARunningTask()
    {
      using (ILogicLayerHost host = DataLayer.Open(DataLayer.Create()))
      {
        ILogicLayer logic = host.Logic;
        DbIntWn parent = DataLayer.AddTask(logic, DbIntWn.Null, "Parent");
        DbIntWn child = DataLayer.AddTask(logic, parent, "Child");
        DbIntWn keep = DataLayer.AddTask(logic, DbIntWn.Null, "Keep");
        DataLayer.AddWorkItem(logic, child, 1, "gone");
        DataLayer.AddWorkItem(logic, keep, 2, "kept");

        logic.Running.Start(DataLayer.N(), StartTaskParams.CreateFrom(logic.Project.Get(child)), new RxTask());
        Assert.IsType<BusinessException>(Record.Exception(() => logic.Project.Delete(DataLayer.N(), parent)));
        logic.Running.Cancel(DataLayer.N(), true);

        logic.Project.Delete(DataLayer.N(), parent);
        Assert.Equal(new[] { "Keep" }, logic.Project.GetAll().Select(t => t.Name.ValueNative));
        Assert.Equal(new[] { "kept" }, DataLayer.Descriptions(logic, DbIntWn.Null, FilterByInvoiced.NoFiltering));
        Assert.Null(logic.Running.Get());
      }
    }

    [Fact]
    public void SortAndPasteStructure()
    {
      using (ILogicLayerHost host = DataLayer.Open(DataLayer.Create()))
      {
        ILogicLayer logic = host.Logic;
        DbIntWn root = DataLayer.AddTask(logic, DbIntWn.Null, "Root", container: true);
        DbIntWn sub = DataLayer.AddTask(logic, root, "b", container: true);
        DataLayer.AddTask(logic, root, "c");
        DataLayer.AddTask(logic, root, "a");
        DataLayer.AddTask(logic, sub, "z");

        logic.Project.Sort(DataLayer.N(), root, ProjectSortOrder.ByName);
        Assert.Equal(new[] { "a", "b", "c" }, DataLayer.Names(logic, root));
        logic.Project.Sort(DataLayer.N(), root, ProjectSortOrder.ByNameRev | ProjectSortOrder.ContainersFirst);
        Assert.Equal(new[] { "b", "c", "a" }, DataLayer.Names(logic, root));
        Assert.ThrowsAny<Exception>(() => logic.Project.Sort(DataLayer.N(), root, ProjectSortOrder.ByNameRev | ProjectSortOrder.ByTimeRev));
        Assert.ThrowsAny<Exception>(() => logic.Project.Sort(DataLayer.N(), root, ProjectSortOrder.ByName | ProjectSortOrder.MaskContainer));

        logic.Project.PasteStructure(DataLayer.N(), root, DbIntWn.Null, PolicyPasteStructure.Root, "Copy");
        DbIntWn copy = logic.Project.GetByParent(DbIntWn.Null).Single(t => t.Name.ValueNative == "Copy").Id;
        Assert.Equal(new[] { "b", "c", "a" }, DataLayer.Names(logic, copy));
        Assert.Equal(new[] { "z" }, DataLayer.Names(logic, logic.Project.GetByParent(copy).Single(t => t.Name.ValueNative == "b").Id));

        logic.Project.PasteStructure(DataLayer.N(), sub, copy, PolicyPasteStructure.SubRename, " (2)");
        Assert.Equal(new[] { "b", "c", "a", "z" }, DataLayer.Names(logic, copy));
        logic.Project.PasteStructure(DataLayer.N(), sub, copy, PolicyPasteStructure.SubRename, " (2)");
        Assert.Equal(new[] { "b", "c", "a", "z", "z (2)" }, DataLayer.Names(logic, copy));
        Assert.ThrowsAny<Exception>(() => logic.Project.PasteStructure(DataLayer.N(), sub, copy, PolicyPasteStructure.SubSkip, " (2)"));
        // Skipping leaves out the subtasks whose names are taken, with their subtasks, and pastes the others.
        DataLayer.AddTask(logic, root, "d");
        logic.Project.PasteStructure(DataLayer.N(), root, copy, PolicyPasteStructure.SubSkip, null);
        Assert.Equal(new[] { "b", "c", "a", "z", "z (2)", "d" }, DataLayer.Names(logic, copy));
      }
    }
  }

  public class RunningAndWorkItemTests
  {
    [Fact]
    public void StartStopCancelAndStartPresent()
    {
      using (ILogicLayerHost host = DataLayer.Open(DataLayer.Create()))
      {
        ILogicLayer logic = host.Logic;
        DbIntWn first = DataLayer.AddTask(logic, DbIntWn.Null, "First", rate: 20m);
        DbIntWn second = DataLayer.AddTask(logic, DbIntWn.Null, "Second");

        Assert.IsType<BusinessException>(Record.Exception(() => logic.Running.Start(DataLayer.N(), new StartTaskParams { ProjectId = first, Continuously = true }, new RxTask())));
        logic.Running.Start(DataLayer.N(), StartTaskParams.CreateFrom(logic.Project.Get(first)), new RxTask());
        Assert.Equal(first, logic.Running.Get().ProjectId);
        Assert.Equal(20m, logic.Running.Get().Rate.ValueNative);

        var switched = new RxTask();
        logic.Running.Start(DataLayer.N(), StartTaskParams.CreateFrom(logic.Project.Get(second)), switched);
        Assert.Equal(first, switched.OutAddedTask.ProjectId);
        var stopped = new RxTask();
        logic.Running.StopPresent(DataLayer.N(), stopped);
        Assert.Equal(second, stopped.OutAddedTask.ProjectId);
        Assert.True(logic.Running.Get().Started.IsNull);
        Assert.Equal(stopped.OutAddedTask.Id, logic.WorkItem.GetLast().Id);

        logic.Running.StartPresent(DataLayer.N(), "again");
        Assert.Equal("again", logic.Running.Get().Description.ValueNative);
        logic.Running.Cancel(DataLayer.N(), false);
        Assert.False(logic.Running.Get().Started.IsNotNull);
        Assert.Equal(2, DataLayer.Descriptions(logic, DbIntWn.Null, FilterByInvoiced.NoFiltering).Length);

        // A continuous start begins where the last work item finished.
        var continued = new RxTask();
        logic.Running.Start(DataLayer.N(), new StartTaskParams { ProjectId = first, Continuously = true }, continued);
        Assert.Equal(logic.WorkItem.GetLastFinishedTime(), logic.Running.Get().Started);
        Assert.True(continued.outGapLength >= TimeSpan.Zero);
      }
    }

    [Fact]
    public void WorkItemsAreAddedFilteredUpdatedAndDeleted()
    {
      using (ILogicLayerHost host = DataLayer.Open(DataLayer.Create()))
      {
        ILogicLayer logic = host.Logic;
        DbIntWn task = DataLayer.AddTask(logic, DbIntWn.Null, "Task", rate: 10m);
        DbIntWn other = DataLayer.AddTask(logic, DbIntWn.Null, "Other");
        DbIntWn a = DataLayer.AddWorkItem(logic, task, 1, "a", 10m, true, "E-1");
        DbIntWn b = DataLayer.AddWorkItem(logic, task, 2, "b", 10m, false);
        DbIntWn c = DataLayer.AddWorkItem(logic, other, 3, "c");

        Assert.Equal(new[] { "a", "b" }, DataLayer.Descriptions(logic, task, FilterByInvoiced.NoFiltering));
        Assert.Equal(new[] { "b" }, DataLayer.Descriptions(logic, DbIntWn.Null, FilterByInvoiced.NoFiltering, new DateTime(2024, 3, 2), new DateTime(2024, 3, 2)));
        Assert.Equal(new[] { "a", "b" }, DataLayer.Descriptions(logic, DbIntWn.Null, FilterByInvoiced.Invoiceable));
        Assert.Equal(new[] { "c" }, DataLayer.Descriptions(logic, DbIntWn.Null, FilterByInvoiced.NonInvoicable));
        Assert.Equal(new[] { "a" }, DataLayer.Descriptions(logic, DbIntWn.Null, FilterByInvoiced.Invoiced));
        Assert.Equal(new[] { "b" }, DataLayer.Descriptions(logic, DbIntWn.Null, FilterByInvoiced.NotInvoiced));
        Assert.True(logic.WorkItem.AnyForTask(task));
        Assert.Equal("E-1", logic.WorkItem.Get(a).Evidence.ValueNative);

        // The rate policy reaches the non-invoiced items, or all of them.
        logic.Project.Update(DataLayer.N(), task, "Task", null, null, false, ProjectFavourite.Regular, false, 15m, PolicyChangeProjectRate.InvoicedOnly, DbBoolWn.Null);
        Assert.Equal(new[] { 10m, 15m }, new[] { logic.WorkItem.Get(a).Rate.ValueNative, logic.WorkItem.Get(b).Rate.ValueNative });
        logic.Project.Update(DataLayer.N(), task, "Task", null, null, false, ProjectFavourite.Regular, false, 16m, PolicyChangeProjectRate.AllItems, DbBoolWn.Null);
        Assert.Equal(new[] { 16m, 16m }, new[] { logic.WorkItem.Get(a).Rate.ValueNative, logic.WorkItem.Get(b).Rate.ValueNative });

        IDtoTask old = logic.WorkItem.Get(c);
        logic.WorkItem.Update(DataLayer.N(), c, task, old.Started, old.Finished.ValueNative.AddHours(1), "c2", 5m, true, "E-2");
        IDtoTask updated = logic.WorkItem.Get(c);
        Assert.Equal(new object[] { task, "c2", 5m, true, "E-2", old.Started.ValueNative.AddHours(2.5) },
          new object[] { updated.ProjectId, updated.Description.ValueNative, updated.Rate.ValueNative, updated.Invoiced.ValueNative, updated.Evidence.ValueNative, updated.Finished.ValueNative });

        logic.WorkItem.UpdateMany(DataLayer.N(), new[] { logic.WorkItem.Get(a), updated }, ModifyWorkItemsFlags.Task | ModifyWorkItemsFlags.Description | ModifyWorkItemsFlags.RateDefault, other, "many", DbDecimalWn.Null, DbBoolWn.Null, DbString.Null);
        Assert.Equal(new[] { "many", "many" }, DataLayer.Descriptions(logic, other, FilterByInvoiced.NoFiltering));
        Assert.True(logic.WorkItem.Get(a).Rate.IsNull);

        logic.WorkItem.Delete(DataLayer.N(), b);
        Assert.False(logic.WorkItem.AnyForTask(task));
        logic.WorkItem.Delete(DataLayer.N(), new[] { a, c });
        Assert.Empty(DataLayer.Descriptions(logic, DbIntWn.Null, FilterByInvoiced.NoFiltering));
      }
    }

    [Fact]
    public void OnlyTheLastWorkItemIsRestarted()
    {
      using (ILogicLayerHost host = DataLayer.Open(DataLayer.Create()))
      {
        ILogicLayer logic = host.Logic;
        DbIntWn task = DataLayer.AddTask(logic, DbIntWn.Null, "Task");
        DbIntWn earlier = DataLayer.AddWorkItem(logic, task, 1, "earlier");
        DbIntWn last = DataLayer.AddWorkItem(logic, task, 2, "last", evidence: "E");

        Assert.IsType<BusinessException>(Record.Exception(() => logic.WorkItem.Restart(DataLayer.N(), earlier)));
        DbTimeWn started = logic.WorkItem.Get(last).Started;
        Assert.True(logic.WorkItem.Restart(DataLayer.N(), last) > TimeSpan.Zero);
        Assert.Equal(new[] { "earlier" }, DataLayer.Descriptions(logic, task, FilterByInvoiced.NoFiltering));
        Assert.Equal(new object[] { started, "last", "E" }, new object[] { logic.Running.Get().Started, logic.Running.Get().Description.ValueNative, logic.Running.Get().Evidence.ValueNative });
      }
    }
  }

  public class BackupAndConversionTests
  {
    private static string Snapshot(string location)
    {
      using (ILogicLayerHost host = DataLayer.Open(location))
      {
        ILogicLayer logic = host.Logic;
        IDtoProject[] tasks = logic.Project.GetAll().ToArray();
        Func<DbIntWn, string> name = id => id.IsNull ? "-" : tasks.Single(t => t.Id == id).Name.ValueNative;
        return string.Join("\n", tasks.OrderBy(t => t.Name.ValueNative).Select(t => string.Join("|", name(t.ParentId), t.Name, t.Nickname, t.Description, t.Order, t.DateCreated.ToString("o"), t.Favourite, t.IsHidden, t.IsContainer, t.Rate, t.InitInvoiced,
          string.Join(",", logic.WorkItem.EnumerateByTask(t.Id).Select(w => string.Join(";", w.Started.ToString("o"), w.Finished.ToString("o"), w.Description, w.Rate, w.Invoiced, w.Evidence))))));
      }
    }

    [Fact]
    public void BackupRestoresIntoANewDatabaseWithTheSameContent()
    {
      string source = DataLayer.Create();
      string backup = DataLayer.NewFile(".xmlbkp");
      using (ILogicLayerHost host = DataLayer.Open(source))
      {
        ILogicLayer logic = host.Logic;
        DbIntWn work = DataLayer.AddTask(logic, DbIntWn.Null, "Work", "w", 12.34m, true);
        DbIntWn report = DataLayer.AddTask(logic, work, "Report", rate: 40m);
        DbIntWn home = DataLayer.AddTask(logic, DbIntWn.Null, "Home");
        logic.Project.SetHiddenFlag(DataLayer.N(), home, true);
        logic.Project.SetPinnedFavFlag(DataLayer.N(), report, ProjectFavourite.Favourite);
        DataLayer.AddWorkItem(logic, report, 1, "one", 40m, true, "E-1");
        DataLayer.AddWorkItem(logic, report, 2, "two & <more>", 40m, false);
        DataLayer.AddWorkItem(logic, home, 3, null);
        using (BkpBackup bkp = new BkpBackup())
        {
          bkp.Backup(host.GetDatabase(), backup, percent => { });
        }
      }

      string target = DataLayer.Create();
      using (ILogicLayerHost host = LogicLayerFactory.MakeInstance())
      using (IDbaDatabase database = host.OpenForRestore(target, null))
      using (BkpRestore restore = new BkpRestore())
      {
        restore.Init(database, backup);
        BkpRestore.Header header = restore.ReadHeader();
        Assert.Equal(new object[] { source, "tester", 3, 3 }, new object[] { header.Location, header.SID, header.NoTasks, header.NoWorkItems });
        restore.ReadData(percent => { });
      }
      Assert.Equal(Snapshot(source), Snapshot(target));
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

    internal static string CreateVersion150()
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
    public void ConvertsAnOldDatabaseToTheCurrentVersion()
    {
      string location = CreateVersion150();
      var refused = Assert.IsType<InvalidDbVersionException>(Record.Exception(() => DataLayer.Open(location)));

      // Clicks the wizard's default button until it closes, as a user would.
      var wizard = new DbConversionWizard(location, null, refused.RequiredVersion, refused.ActualVersion, null);
      using (var clicker = new Timer { Interval = 50 })
      {
        clicker.Tick += delegate { foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) form.AcceptButton?.PerformClick(); };
        clicker.Start();
        wizard.PerformConversion();
      }
      Assert.True(wizard.ReOpenDatabase);
      Assert.True(File.Exists(location + ".bak"));

      using (ILogicLayerHost host = DataLayer.Open(location))
      {
        ILogicLayer logic = host.Logic;
        Assert.Equal(new[] { "Work|Office|Favourite|False", "Home|Office (1)|Favourite|False" },
          logic.Project.GetAll().OrderBy(t => t.Id.ValueNative).Select(t => string.Join("|", t.Name, t.Nickname, t.Favourite, t.IsHidden)));
        Assert.Equal(new DateTime(2010, 5, 3, 9, 0, 0), logic.WorkItem.GetLastFinishedTime().ValueNative);
        DataLayer.AddTask(logic, DbIntWn.Null, "New");
        Assert.IsType<BusinessException>(Record.Exception(() => DataLayer.AddTask(logic, DbIntWn.Null, "Other", "office")));
      }
    }
  }
}
