/*
 * Tests the logic layer directly on temporary SQL Compact files, with no client context. DataLayer
 * makes a file through DatabaseCreator and opens it with a LogicLayerFactory host; its seeding
 * helpers are shared with the other test classes. Each call into the logic gets a fresh
 * NotificationCollector from N, and AddTask reads the new task's id from the one notification it
 * collects. Each test creates its own file and disposes the host at the end of its using block.
 */
using System;
using System.IO;
using System.Linq;
using Belsavo.Apps.Defs.UI;
using CyroRo.Server;
using CyroRo.Server.DbManager;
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
    /// <summary>
    /// The static constructor registers the database drivers before any member hands out a driver
    /// or opens a file.
    /// </summary>
    static DataLayer()
    {
      UnitInitializer.Initialize(DbaDrivers.Ptr);
    }

    /// <summary>
    /// The SQL Compact driver, used here for password changes.
    /// </summary>
    internal static IDbaDriver Driver => DbaDrivers.Ptr.GetDriver(DbaEngine.MsSqlCompact);

    /// <summary>
    /// A temp path made unique by a GUID in N format, so tests do not collide on a file; the
    /// extension defaults to .sdf.
    /// </summary>
    internal static string NewFile(string extension = ".sdf") => Path.Combine(Path.GetTempPath(), "obvavia-" + Guid.NewGuid().ToString("N") + extension);

    internal static string Create(string password = null)
    {
      string location = NewFile();
      // The identifier "tester" is what DatabaseTests later reads back as DbSid.
      DatabaseCreator.CreateSQLCE(new DatabaseCreatorInfo { Location = location, Ident = "tester", PasswordTxt = password });
      return location;
    }

    internal static ILogicLayerHost Open(string location, string password = null)
    {
      ILogicLayerHost host = LogicLayerFactory.MakeInstance();
      // The caller owns the returned host and must dispose it, which closes the file for the next
      // open.
      host.Open(location, password, false);
      return host;
    }

    internal static NotificationCollector N() => NotificationCollector.MakeInstance();

    internal static DbIntWn AddTask(ILogicLayer logic, DbIntWn parent, string name, string nickname = null, decimal? rate = null, bool container = false)
    {
      // The order is the current child count plus one, placing the task after its siblings; e.g. a
      // third child gets order 3.
      NotificationCollector n = N();
      logic.Project.Create(n, parent, name, nickname, logic.Project.GetByParent(parent).Count + 1, null, container, ProjectFavourite.Regular, rate, DbBoolWn.Null);
      // The cast and Single require Create to raise exactly one notification, an OpeTaskAdded.
      return ((OpeTaskAdded)n.Notifications.Single()).Task.Id;
    }

    internal static DbIntWn AddWorkItem(ILogicLayer logic, DbIntWn task, int day, string description, decimal? rate = null, bool? invoiced = null, string evidence = null)
    {
      // Every item starts on the given March 2024 day at 9:00:00.250 and lasts 1.5 hours; day must
      // be a valid March day, 1 to 31.
      DateTime start = new DateTime(2024, 3, day, 9, 0, 0, 250);
      return logic.WorkItem.Create(N(), task, start, start.AddHours(1.5), description, rate, invoiced, evidence);
    }

    /// <summary>
    /// Names of the parent's children, in their stored order.
    /// </summary>
    internal static string[] Names(ILogicLayer logic, DbIntWn parent) => logic.Project.GetByParent(parent).OrderBy(t => t.Order.ValueNative).Select(t => t.Name.ValueNative).ToArray();

    internal static string[] Descriptions(ILogicLayer logic, DbIntWn task, FilterByInvoiced filter, DbDateWn from = default, DbDateWn to = default)
    {
      var found = new System.Collections.Generic.List<string>();
      logic.WorkItem.EnumerateAll(task, from, to, filter, wi => found.Add(wi.Description.ValueNative));
      // Sorting the descriptions keeps comparisons from depending on the order in which
      // EnumerateAll reports the items.
      return found.OrderBy(d => d).ToArray();
    }
  }

  public class DatabaseTests
  {
    [Fact]
    public void WrongPasswordsAreRefusedOnOpenAndOnChangeAndARemovedOneIsNoLongerAsked()
    {
      // The file is made with the password "old pw"; a missing and a wrong password are both
      // refused on open with the Password business code.
      string secret = DataLayer.Create("old pw");
      foreach (string wrong in new[] { null, "wrong" })
      {
        Assert.True(BusinessException.IsBusiness(Record.Exception(() => DataLayer.Open(secret, wrong)), ExceptionBusinessCodes.Password));
      }
      // A wrong old password fails with InvalidPassword; passing null as the new password removes
      // it, so the next open without one succeeds.
      var badOld = Assert.IsType<AurigaException>(Record.Exception(() => DataLayer.Driver.ChangePassword(new DbaSpecification(secret, DbaOpenMode.Unspecified, "wrong"), "new pw")));
      Assert.True(badOld.Is(ExceptionsDbCommon.InvalidPassword));

      DataLayer.Driver.ChangePassword(new DbaSpecification(secret, DbaOpenMode.Unspecified, "old pw"), null);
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
        // While one host holds the file, a second open is refused with the Sharing code.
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
        // A new database has no configuration; a second save replaces the first.
        Assert.True(logic.Settings.GetConfiguration().IsNull);
        logic.Settings.SaveConfiguration("<first/>");
        logic.Settings.SaveConfiguration("<second/>");
        Assert.Equal("<second/>", logic.Settings.GetConfiguration().ValueNative);

        // SetSid trims the identifier, and a blank one is refused.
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
        // The same name under a different parent is allowed.
        DataLayer.AddTask(logic, work, "Home");

        // "HOME" clashes with Home, and "W" with the nickname "w", so names and nicknames compare
        // without case; renaming Home to "work" is refused too.
        Assert.IsType<BusinessException>(Record.Exception(() => DataLayer.AddTask(logic, DbIntWn.Null, "HOME")));
        Assert.IsType<BusinessException>(Record.Exception(() => DataLayer.AddTask(logic, home, "Chores", "W")));
        Assert.IsType<BusinessException>(Record.Exception(() => logic.Project.Rename(DataLayer.N(), home, "work")));
        // The refused calls leave the top level unchanged, in creation order.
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

        // Update sets the name, nickname, description, favourite, rate and initial invoiced flag,
        // with ProjectOnly as the rate policy.
        logic.Project.Update(DataLayer.N(), work, "Job", "j", "paid work", false, ProjectFavourite.Favourite, false, 12.5m, PolicyChangeProjectRate.ProjectOnly, true);
        IDtoProject job = logic.Project.Get(work);
        Assert.Equal(new object[] { "Job", "j", "paid work", ProjectFavourite.Favourite, 12.5m, true },
          new object[] { job.Name.ValueNative, job.Nickname.ValueNative, job.Description.ValueNative, job.Favourite, job.Rate.ValueNative, job.InitInvoiced.ValueNative });

        logic.Project.Rename(DataLayer.N(), draft, "Final");
        logic.Project.SetPinnedFavFlag(DataLayer.N(), draft, ProjectFavourite.Pinned);
        Assert.Equal(ProjectFavourite.Pinned, logic.Project.Get(draft).Favourite);
        // Draft may not become a container, while Archive may.
        Assert.IsType<BusinessException>(Record.Exception(() => logic.Project.SetContainerFlag(DataLayer.N(), draft, true)));
        logic.Project.SetContainerFlag(DataLayer.N(), archive, true);
        Assert.True(logic.Project.Get(archive).IsContainer.ValueNative);

        // A task moved under a hidden parent becomes hidden with its subtree.
        logic.Project.SetHiddenFlag(DataLayer.N(), archive, true);
        logic.Project.ChangeParent(DataLayer.N(), report, archive);
        Assert.Equal(new[] { "Report" }, DataLayer.Names(logic, archive));
        Assert.True(logic.Project.Get(draft).IsHidden.ValueNative);
        Assert.Equal("Final", logic.Project.Get(draft).Name.ValueNative);
        // Archive cannot move under Draft, its own descendant after the move.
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

        // While Child runs, deleting its ancestor Parent is refused; cancelling the job lets the
        // delete go ahead.
        logic.Running.Start(DataLayer.N(), StartTaskParams.CreateFrom(logic.Project.Get(child)), new RxTask());
        Assert.IsType<BusinessException>(Record.Exception(() => logic.Project.Delete(DataLayer.N(), parent)));
        logic.Running.Cancel(DataLayer.N(), true);

        logic.Project.Delete(DataLayer.N(), parent);
        // Child and its work item went with Parent; Keep's item stays, and no running record is
        // left.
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

        // ByName gives a, b, c; ByNameRev with ContainersFirst puts the container b first, then c
        // and a in reverse name order.
        logic.Project.Sort(DataLayer.N(), root, ProjectSortOrder.ByName);
        Assert.Equal(new[] { "a", "b", "c" }, DataLayer.Names(logic, root));
        logic.Project.Sort(DataLayer.N(), root, ProjectSortOrder.ByNameRev | ProjectSortOrder.ContainersFirst);
        Assert.Equal(new[] { "b", "c", "a" }, DataLayer.Names(logic, root));
        // Two sort orders at once, or an order combined with MaskContainer, throw.
        Assert.ThrowsAny<Exception>(() => logic.Project.Sort(DataLayer.N(), root, ProjectSortOrder.ByNameRev | ProjectSortOrder.ByTimeRev));
        Assert.ThrowsAny<Exception>(() => logic.Project.Sort(DataLayer.N(), root, ProjectSortOrder.ByName | ProjectSortOrder.MaskContainer));

        // Root's structure is pasted at the top level as Copy, keeping its children's current
        // order and the deeper z under b.
        logic.Project.PasteStructure(DataLayer.N(), root, DbIntWn.Null, PolicyPasteStructure.Root, "Copy");
        DbIntWn copy = logic.Project.GetByParent(DbIntWn.Null).Single(t => t.Name.ValueNative == "Copy").Id;
        Assert.Equal(new[] { "b", "c", "a" }, DataLayer.Names(logic, copy));
        Assert.Equal(new[] { "z" }, DataLayer.Names(logic, logic.Project.GetByParent(copy).Single(t => t.Name.ValueNative == "b").Id));

        // SubRename pastes sub's children into copy: z goes in as is the first time, then as "z
        // (2)" once "z" is taken.
        logic.Project.PasteStructure(DataLayer.N(), sub, copy, PolicyPasteStructure.SubRename, " (2)");
        Assert.Equal(new[] { "b", "c", "a", "z" }, DataLayer.Names(logic, copy));
        logic.Project.PasteStructure(DataLayer.N(), sub, copy, PolicyPasteStructure.SubRename, " (2)");
        Assert.Equal(new[] { "b", "c", "a", "z", "z (2)" }, DataLayer.Names(logic, copy));
        // With SubSkip, when the one subtask's name is already taken, the paste throws.
        Assert.ThrowsAny<Exception>(() => logic.Project.PasteStructure(DataLayer.N(), sub, copy, PolicyPasteStructure.SubSkip, " (2)"));
        // Skipping leaves out the subtasks whose names are taken, with their subtasks, and pastes the others.
        DataLayer.AddTask(logic, root, "d");
        // Of Root's children only d is new to copy, so it alone is added, at the end.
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

        // A continuous start is refused here, before any work item exists; the continuous start at
        // the end succeeds once items are stored.
        Assert.IsType<BusinessException>(Record.Exception(() => logic.Running.Start(DataLayer.N(), new StartTaskParams { ProjectId = first, Continuously = true }, new RxTask())));
        // CreateFrom carries the task's rate of 20 into the running job.
        logic.Running.Start(DataLayer.N(), StartTaskParams.CreateFrom(logic.Project.Get(first)), new RxTask());
        Assert.Equal(first, logic.Running.Get().ProjectId);
        Assert.Equal(20m, logic.Running.Get().Rate.ValueNative);

        var switched = new RxTask();
        // Starting Second while First runs stores First as a work item, reported through
        // OutAddedTask.
        logic.Running.Start(DataLayer.N(), StartTaskParams.CreateFrom(logic.Project.Get(second)), switched);
        Assert.Equal(first, switched.OutAddedTask.ProjectId);
        var stopped = new RxTask();
        // StopPresent stores Second's job and leaves a running record with a null Started, which
        // GetLast now returns as the newest item.
        logic.Running.StopPresent(DataLayer.N(), stopped);
        Assert.Equal(second, stopped.OutAddedTask.ProjectId);
        Assert.True(logic.Running.Get().Started.IsNull);
        Assert.Equal(stopped.OutAddedTask.Id, logic.WorkItem.GetLast().Id);

        // StartPresent starts again with the given description; Cancel discards that job, so the
        // two stored items remain.
        logic.Running.StartPresent(DataLayer.N(), "again");
        Assert.Equal("again", logic.Running.Get().Description.ValueNative);
        logic.Running.Cancel(DataLayer.N(), false);
        Assert.False(logic.Running.Get().Started.IsNotNull);
        Assert.Equal(2, DataLayer.Descriptions(logic, DbIntWn.Null, FilterByInvoiced.NoFiltering).Length);

        // A continuous start begins where the last work item finished.
        var continued = new RxTask();
        logic.Running.Start(DataLayer.N(), new StartTaskParams { ProjectId = first, Continuously = true }, continued);
        // The new job starts at the last finished time, and the reported gap is not negative.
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
        // a is invoiced with evidence E-1, b is not invoiced, and c has no rate; the filters below
        // count the items with a rate as invoiceable and c as non-invoiceable.
        DbIntWn a = DataLayer.AddWorkItem(logic, task, 1, "a", 10m, true, "E-1");
        DbIntWn b = DataLayer.AddWorkItem(logic, task, 2, "b", 10m, false);
        DbIntWn c = DataLayer.AddWorkItem(logic, other, 3, "c");

        Assert.Equal(new[] { "a", "b" }, DataLayer.Descriptions(logic, task, FilterByInvoiced.NoFiltering));
        // A period from and to 2 March picks b alone.
        Assert.Equal(new[] { "b" }, DataLayer.Descriptions(logic, DbIntWn.Null, FilterByInvoiced.NoFiltering, new DateTime(2024, 3, 2), new DateTime(2024, 3, 2)));
        Assert.Equal(new[] { "a", "b" }, DataLayer.Descriptions(logic, DbIntWn.Null, FilterByInvoiced.Invoiceable));
        Assert.Equal(new[] { "c" }, DataLayer.Descriptions(logic, DbIntWn.Null, FilterByInvoiced.NonInvoicable));
        Assert.Equal(new[] { "a" }, DataLayer.Descriptions(logic, DbIntWn.Null, FilterByInvoiced.Invoiced));
        Assert.Equal(new[] { "b" }, DataLayer.Descriptions(logic, DbIntWn.Null, FilterByInvoiced.NotInvoiced));
        Assert.True(logic.WorkItem.AnyForTask(task));
        Assert.Equal("E-1", logic.WorkItem.Get(a).Evidence.ValueNative);

        // The rate policy reaches the non-invoiced items, or all of them.
        logic.Project.Update(DataLayer.N(), task, "Task", null, null, false, ProjectFavourite.Regular, false, 15m, PolicyChangeProjectRate.InvoicedOnly, DbBoolWn.Null);
        // InvoicedOnly moves b, which is not invoiced, to 15 and leaves the invoiced a at 10;
        // AllItems then sets both to 16.
        Assert.Equal(new[] { 10m, 15m }, new[] { logic.WorkItem.Get(a).Rate.ValueNative, logic.WorkItem.Get(b).Rate.ValueNative });
        logic.Project.Update(DataLayer.N(), task, "Task", null, null, false, ProjectFavourite.Regular, false, 16m, PolicyChangeProjectRate.AllItems, DbBoolWn.Null);
        Assert.Equal(new[] { 16m, 16m }, new[] { logic.WorkItem.Get(a).Rate.ValueNative, logic.WorkItem.Get(b).Rate.ValueNative });

        IDtoTask old = logic.WorkItem.Get(c);
        // c moves to Task and its end moves one hour later, so it finishes 1.5 + 1 = 2.5 hours
        // after its start.
        logic.WorkItem.Update(DataLayer.N(), c, task, old.Started, old.Finished.ValueNative.AddHours(1), "c2", 5m, true, "E-2");
        IDtoTask updated = logic.WorkItem.Get(c);
        Assert.Equal(new object[] { task, "c2", 5m, true, "E-2", old.Started.ValueNative.AddHours(2.5) },
          new object[] { updated.ProjectId, updated.Description.ValueNative, updated.Rate.ValueNative, updated.Invoiced.ValueNative, updated.Evidence.ValueNative, updated.Finished.ValueNative });

        // UpdateMany changes only the flagged fields: both items move to Other with the
        // description "many" and a default, null, rate.
        logic.WorkItem.UpdateMany(DataLayer.N(), new[] { logic.WorkItem.Get(a), updated }, ModifyWorkItemsFlags.Task | ModifyWorkItemsFlags.Description | ModifyWorkItemsFlags.RateDefault, other, "many", DbDecimalWn.Null, DbBoolWn.Null, DbString.Null);
        Assert.Equal(new[] { "many", "many" }, DataLayer.Descriptions(logic, other, FilterByInvoiced.NoFiltering));
        Assert.True(logic.WorkItem.Get(a).Rate.IsNull);

        // Delete takes a single id or several.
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

        // Restarting an item that is not the last is refused.
        Assert.IsType<BusinessException>(Record.Exception(() => logic.WorkItem.Restart(DataLayer.N(), earlier)));
        DbTimeWn started = logic.WorkItem.Get(last).Started;
        // Restart returns a positive time span and turns the last item back into the running job,
        // with its start, description and evidence, removing it from the stored items.
        Assert.True(logic.WorkItem.Restart(DataLayer.N(), last) > TimeSpan.Zero);
        Assert.Equal(new[] { "earlier" }, DataLayer.Descriptions(logic, task, FilterByInvoiced.NoFiltering));
        Assert.Equal(new object[] { started, "last", "E" }, new object[] { logic.Running.Get().Started, logic.Running.Get().Description.ValueNative, logic.Running.Get().Evidence.ValueNative });
      }
    }
  }
}
