/*
 * Runs the desktop client end to end against a fresh database file. The constructor builds the
 * service register and manager, initializes CoreCtx and then ClientCtx, and opens ClientCtx.SLink
 * on the file from DataLayer.Create; Dispose undoes these steps in reverse and deletes the user
 * app folder and the file. Each test changes tasks and work items through StandardOperations,
 * replacing StandardUI delegates to answer the dialogs. It then checks ClientCtx.VTasks and
 * ClientCtx.VJob, which are static and so shared by every step of a test. The nested Selection and
 * WorkItems classes supply the selections that those operations read. The WinForms collection runs
 * these classes one at a time instead of in parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Belsavo.Apps.Defs.UI;
using CyroRo;
using CyroRo.Apps;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using CyroRo.Apps.Extensions;
using CyroRo.Apps.Views;
using CyroRo.Server;
using DevExpress.XtraEditors;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.Bs.Core.Collections;
using Soldetix.Auriga.Bs.Tools.Collections;
using Soldetix.Auriga.Db.Types;
using Xunit;
using Fmt = CyroRo.Apps.FormattingCenter;

namespace ObvaVia.Tests
{
  /// <summary>
  /// The client as the program joins it: CoreCtx for the settings, ClientCtx's server link opened
  /// on a database made by the data layer, the changes made through StandardOperations, and the
  /// views that follow them.
  /// </summary>
  [Collection("WinForms")]
  public class Apps001Tests : IDisposable
  {
    /// <summary>
    /// Service manager built from the register in the constructor; Dispose releases it last, after
    /// the statics made from it are uninitialized.
    /// </summary>
    private readonly IServiceManager manager;
    /// <summary>
    /// Path of the temporary database file: created and opened in the constructor, deleted at the
    /// end of Dispose.
    /// </summary>
    private readonly string location;

    public Apps001Tests()
    {
      location = DataLayer.Create();
      var monitor = UnitFactory.GetMonitor();
      var register = UnitFactory.GetServiceRegister(monitor);
      register.Register<IEntryAssemblyInfo>(new AppCoreTests.RunningVersion());
      register.Register<IOnIdle>(UnitFactory.GetOnIdle());
      Soldetix.Auriga.App.WinForms.UnitInitializer.Initialize(register);
      manager = UnitFactory.GetServiceManager(register, monitor);
      // Clearing the statics before setting them from this manager keeps statics set by another
      // test class in the collection from carrying over.
      UnitInitializer.UninitializeStatics();
      UnitInitializer.InitializeStatics(manager);
      CoreCtx.Initialize();
      // NeverAsk for deleting tasks and cancelling the job lets Delete and Running.Cancel in the
      // tests go on without a confirmation dialog to answer.
      ConfigProxy.Confirmations.DeleteTask = PolicyDeleteTask.NeverAsk;
      ConfigProxy.Confirmations.CancelJob = PolicyCancelJob.NeverAsk;
      ClientCtx.Initialize();
      // The null second argument matches the database, which DataLayer.Create makes without a
      // password.
      ClientCtx.SLink.OpenLink(location, null);
    }

    public void Dispose()
    {
      // Teardown reverses setup: the link closes before ClientCtx is disposed, and CoreCtx and the
      // statics go before the manager they were built from.
      ClientCtx.SLink.CloseLink();
      ClientCtx.Dispose();
      CoreCtx.Uninitialize();
      UnitInitializer.UninitializeStatics();
      manager.Dispose();
      // Removes the user application folder recursively, so settings written during one test do
      // not reach the next.
      Directory.Delete(LocationManager.UserAppFolder, true);
      File.Delete(location);
    }

    /// <summary>
    /// Every helper and test reads the hierarchy through this property, so it reflects whatever
    /// ClientCtx holds at the moment of the call, including after a reopened link.
    /// </summary>
    private static ViewTaskHierarchy Tree => ClientCtx.VTasks;

    /// <summary>
    /// Finds a task by its full path, such as "Work / Apollo 2 / Design"; Single throws when no
    /// task, or more than one, has that path.
    /// </summary>
    private static DbIntWn Id(string path) => Tree.EnumerateTaskIds().Single(id => Tree.GetTaskPath(id) == path);

    /// <summary>
    /// Lists the full path of every task in the order EnumerateTaskIds yields them. In the asserted
    /// results, subtasks follow their parent, e.g. Work, Work / Alpha, Work / Alpha / Design, Work
    /// / Beta, Home.
    /// </summary>
    private static string[] Paths() => Tree.EnumerateTaskIds().Select(Tree.GetTaskPath).ToArray();

    /// <summary>
    /// Creates a task under parent (DbIntWn.Null for the top level) and returns its id by searching
    /// the parent's children for the trimmed name, so " Work " is found as "Work". Container flag
    /// and rate go straight to CreateCls, with a Regular favourite and a null invoiced flag.
    /// </summary>
    private static DbIntWn Add(DbIntWn parent, string name, bool container = false, decimal? rate = null)
    {
      // CreateCls reports failure by returning false, which this assert turns into a test failure.
      Assert.True(StandardOperations.Project.CreateCls(parent, name, "", "", container, ProjectFavourite.Regular, rate, DbBoolWn.Null));
      return Tree.EnumerateTaskChildren(parent).Single(t => t.Name.ValueNative == name.Trim()).Id;
    }

    [Fact]
    public void TheTaskHierarchyFollowsEachOperationAndMatchesTheDatabase()
    {
      // Records the name of each added task, and each change with its hidden flag, as the
      // hierarchy's events report them.
      var added = new List<string>();
      var changed = new List<Tuple<string, bool>>();
      Tree.TaskAdded += t => added.Add(t.Name.ValueNative);
      Tree.TaskChanged += (t, hidden) => changed.Add(Tuple.Create(t.Name.ValueNative, hidden));

      // The name is given with spaces; both the added list and the paths show it stored trimmed as
      // "Work".
      DbIntWn work = Add(DbIntWn.Null, " Work ", container: true);
      DbIntWn home = Add(DbIntWn.Null, "Home");
      DbIntWn alpha = Add(work, "Alpha");
      DbIntWn beta = Add(work, "Beta");
      DbIntWn design = Add(alpha, "Design");
      // Events come in creation order, while Paths puts each subtask after its parent, so Home is
      // last there.
      Assert.Equal(new[] { "Work", "Home", "Alpha", "Beta", "Design" }, added);
      Assert.Equal(new[] { "Work", "Work / Alpha", "Work / Alpha / Design", "Work / Beta", "Home" }, Paths());

      // Renaming changes the path of every descendant as well: Design now reads as Work / Apollo /
      // Design.
      StandardOperations.Project.Rename(alpha, "Apollo");
      Assert.Equal(new[] { "Work", "Apollo", "Design" }, Tree.GetTaskNamesFromRoot(design));
      Assert.Equal("Work / Apollo", Tree.GetTaskFullName(design).Prefix);

      // Reparent moves Apollo with its subtree, so Design follows it under Home.
      StandardOperations.Project.Reparent(alpha, home);
      Assert.Equal(new[] { "Work", "Work / Beta", "Home", "Home / Apollo", "Home / Apollo / Design" }, Paths());
      Assert.True(Tree.IsTaskDescendantOf(design, home));
      Assert.False(Tree.IsTaskDescendantOf(design, work));
      // With IncludeRoot the family lists the subtree deepest first and the given root last.
      Assert.Equal(new[] { design, alpha, home }, Tree.GetTaskFamily(home, ViewTaskHierarchy.GetTaskFamilyTips.IncludeRoot));

      // Hiding a task hides its subtree.
      StandardOperations.Project.SetHiddenFlag(new Selection(Tree.GetTask(home)));
      // Design, two levels below Home, reports hidden as well.
      Assert.True(Tree.GetTaskHidden(design));
      // Home, which carries the flag itself, is FirstHidden; Apollo, hidden through its parent, is
      // DeepHidden.
      Assert.Equal(new[] { TaskVisibilityStatus.FirstHidden, TaskVisibilityStatus.DeepHidden },
        new[] { Tree.GetTaskVisibilityStatus(home), Tree.GetTaskVisibilityStatus(alpha) });
      // The Pre status of Home is still Visible after the flag is set.
      Assert.Equal(TaskVisibilityStatus.Visible, Tree.GetTaskVisibilityStatusPre(home));
      // The last TaskChanged event is for Home, with hidden true.
      Assert.Equal(Tuple.Create("Home", true), changed.Last());

      // Each ChangePinnedFlag call toggles the flag: this one pins Beta, and the call below unpins
      // it.
      StandardOperations.Project.ChangePinnedFlag(new Selection(Tree.GetTask(beta)));
      StandardOperations.Project.ChangeFavouriteFlag(new Selection(Tree.GetTask(design)));
      // Design shows among the pinned tasks after ChangeFavouriteFlag, and also among the
      // favourites below.
      Assert.Equal(new[] { beta, design }, Tree.EnumeratePinnedTasks());
      // Passing work limits the list to that subtree, which leaves out Design under Home.
      Assert.Equal(new[] { beta }, Tree.EnumeratePinnedTasks(work));
      Assert.Equal(new[] { "Design" }, Tree.EnumerateFavouriteTasks().Select(t => t.Name.ValueNative));
      StandardOperations.Project.ChangePinnedFlag(new Selection(Tree.GetTask(beta)));
      Assert.Equal(new[] { design }, Tree.EnumeratePinnedTasks());

      // Sort takes its order from StandardUI.TaskGetSortCls, so replacing the delegate answers the
      // dialog; a null selected task makes Selection report RootTask, so the top level is sorted.
      StandardUI.TaskGetSortCls = () => ProjectSortOrder.ByName;
      StandardOperations.Project.Sort(new Selection(null));
      Assert.Equal(new[] { home, work }, Tree.GetTaskOrder(DbIntWn.Null));

      // The copied structure goes in under a visible task as a visible copy.
      Tree.CopyToClipboard(alpha);
      StandardUI.PasteStructure = prms =>
      {
        Assert.Equal(alpha, prms.SourceTaskId);
        // The Root policy pastes the copied subtree as one new task named by OutRootName;
        // returning true lets the paste go on.
        prms.Policy = PolicyPasteStructure.Root;
        prms.OutRootName = "Apollo 2";
        return true;
      };
      StandardOperations.Project.PasteStructure(new Selection(Tree.GetTask(work)));
      // The original Design was hidden under Home, yet its copy under Work is not.
      Assert.False(Tree.GetTaskHidden(Id("Work / Apollo 2 / Design")));

      // Deleting Home removes its subtree, including Apollo, the task on the clipboard, and the
      // clipboard is no longer active.
      Assert.True(StandardOperations.Project.Delete(home));
      Assert.False(Tree.IsClipboardActive);
      // Design went with Home, so looking it up throws.
      Assert.ThrowsAny<Exception>(() => Tree.GetTask(design));

      // Captures, per task, the path, hidden flag, favourite flag and child order, so the state
      // before and after reopening can be compared line by line.
      Func<string[]> snapshot = () => Tree.EnumerateTaskIds().Select(id =>
        Tree.GetTaskPath(id) + "|" + Tree.GetTaskHidden(id) + "|" + Tree.GetTask(id).Favourite + "|" + string.Join(",", Tree.GetTaskOrder(id))).ToArray();
      string[] kept = snapshot();
      Assert.Equal(new[] { "Work", "Work / Beta", "Work / Apollo 2", "Work / Apollo 2 / Design" }, kept.Select(s => s.Split('|')[0]));
      // Closing and reopening the link reloads the hierarchy from the database, so an equal
      // snapshot shows that the view matched the stored data.
      ClientCtx.SLink.CloseLink();
      ClientCtx.SLink.OpenLink(location, null);
      Assert.Equal(kept, snapshot());
    }

    [Fact]
    public void SortingOrdersByNameOrTimeWithContainersApartAndRecursively()
    {
      // Creation times are kept to the second.
      DbIntWn beta = Add(DbIntWn.Null, "beta");
      // A pause of over a second gives beta, Zulu and Alpha distinct creation times, so ByTime and
      // ByTimeRev have a definite order: beta, then Zulu, then Alpha.
      Thread.Sleep(1100);
      DbIntWn zulu = Add(DbIntWn.Null, "Zulu", container: true);
      Thread.Sleep(1100);
      DbIntWn alpha = Add(DbIntWn.Null, "Alpha");
      // b and a are created within the same second under Zulu; only the name sorts below reorder
      // them.
      DbIntWn b = Add(zulu, "b");
      DbIntWn a = Add(zulu, "a");
      var sorted = new List<Tuple<DbIntWn, bool>>();
      // Each sort that runs raises TaskSorted with the sorted parent and whether it ran
      // recursively.
      Tree.TaskSorted += (id, recursive) => sorted.Add(Tuple.Create(id, recursive));

      // Sets the order that the sort dialog would return, then sorts from the top level.
      Action<ProjectSortOrder> sort = order =>
      {
        StandardUI.TaskGetSortCls = () => order;
        StandardOperations.Project.Sort(new Selection(null));
      };

      // ContainersFirst puts the container Zulu ahead of Alpha and beta.
      sort(ProjectSortOrder.ByName | ProjectSortOrder.ContainersFirst);
      Assert.Equal(new[] { zulu, alpha, beta }, Tree.GetTaskOrder(DbIntWn.Null));
      // Without RecursiveYes, Zulu's children keep their creation order b, a.
      Assert.Equal(new[] { b, a }, Tree.GetTaskOrder(zulu));

      // With RecursiveYes, Zulu's children are sorted too, giving a, b, and ContainersLast moves
      // Zulu to the end.
      sort(ProjectSortOrder.ByName | ProjectSortOrder.ContainersLast | ProjectSortOrder.RecursiveYes);
      Assert.Equal(new[] { alpha, beta, zulu }, Tree.GetTaskOrder(DbIntWn.Null));
      Assert.Equal(new[] { a, b }, Tree.GetTaskOrder(zulu));

      // ByTimeRev puts the newest first; no container flag is given, so Zulu stays in its time
      // slot.
      sort(ProjectSortOrder.ByTimeRev);
      Assert.Equal(new[] { alpha, zulu, beta }, Tree.GetTaskOrder(DbIntWn.Null));
      sort(ProjectSortOrder.ByTime);
      Assert.Equal(new[] { beta, zulu, alpha }, Tree.GetTaskOrder(DbIntWn.Null));

      // A cancelled dialog (no order) sorts nothing.
      sort(ProjectSortOrder.MaskNone);
      // Four events for the four sorts that ran and none for MaskNone; the second, from the
      // recursive sort, names the top level with recursive true.
      Assert.Equal(4, sorted.Count);
      Assert.Equal(Tuple.Create(DbIntWn.Null, true), sorted[1]);
    }

    [Fact]
    public void StartStopRestartAndCancelTheRunningJob()
    {
      // The task's rate of 30 is carried over to the work item stored when the job stops.
      DbIntWn task = Add(DbIntWn.Null, "Task", rate: 30m);
      // Counts the work items stored for the task.
      Func<int> workItems = () => ClientCtx.SLogic.WorkItem.EnumerateByTask(task).Count();

      // Starting the task makes it the running job, whose path is just "Task" at the top level.
      StandardOperations.Project.StartFromSysTray(task, false);
      Assert.True(ClientCtx.VJob.QrJob.IsRunning());
      Assert.Equal("Task", ClientCtx.VJob.QrTaskPath);
      // Stopping ends the job and stores it as the last work item.
      StandardOperations.Running.Stop(false);
      Assert.False(ClientCtx.VJob.QrJob.IsRunning());
      IDtoTask stopped = ClientCtx.SLogic.WorkItem.GetLast();
      // The stored item keeps the task id and the rate of 30.
      Assert.Equal(new object[] { task, 30m }, new object[] { stopped.ProjectId, stopped.Rate.ValueNative });

      // Restarting the last work item makes it the running job again and takes it out of the
      // stored items, so the count drops to zero.
      StandardOperations.WorkItem.Restart(new WorkItems(stopped));
      Assert.True(ClientCtx.VJob.QrJob.IsRunning());
      Assert.Equal(0, workItems());

      // Cancelling the restarted job stores nothing, so the count stays at zero.
      StandardOperations.Running.Cancel(false);
      Assert.False(ClientCtx.VJob.QrJob.IsRunning());
      Assert.Equal(0, workItems());
    }

    [Fact]
    public void ValidatorsCheckNamesRatesPasswordsAndNumbers()
    {
      // Each validator reads the box text and may write a normalized value back; the controls are
      // disposed at the end.
      using (var errors = new ErrorProvider())
      using (var box = new TextBox())
      using (var box2 = new TextBox())
      using (var label = new LabelControl())
      {
        // Whitespace alone is refused as a task name.
        box.Text = "   ";
        Assert.False(UiValidator.TaskName(errors, box));
        // 64 characters inside spaces pass and are trimmed to 64; a 65th character fails and
        // leaves an error text on the box.
        box.Text = "  " + new string('n', 64) + " ";
        Assert.True(UiValidator.TaskName(errors, box));
        Assert.Equal(64, box.Text.Length);
        box.Text += "n";
        Assert.False(UiValidator.TaskName(errors, box));
        Assert.NotEqual("", errors.GetError(box));

        DbDecimalWn rate;
        // 12.344 in the currency format passes; TaskRate rounds it to 12.34 and writes it back
        // formatted.
        box.Text = " " + (12.344m).ToString(Fmt.Currency.GetFormatProvider()) + " ";
        Assert.True(UiValidator.TaskRate(errors, box, null, out rate));
        Assert.Equal(12.34m, rate.ValueNative);
        Assert.Equal(Fmt.Currency.ToString(12.34m), box.Text);
        // An empty box passes WorkItemRate and gives a null rate.
        box.Text = "";
        Assert.True(UiValidator.WorkItemRate(errors, box, null, out rate));
        Assert.True(rate.IsNull);
        // 10000 is refused as a task rate, and text that is not a number is refused and left as
        // typed.
        box.Text = (10000m).ToString(Fmt.Currency.GetFormatProvider());
        Assert.False(UiValidator.TaskRate(errors, box, null, out rate));
        box.Text = "ten";
        Assert.False(UiValidator.TaskRate(errors, box, label, out rate));
        Assert.Equal("ten", box.Text);

        // Password and confirmation must match exactly, case included, and must not both be empty.
        box.Text = "secret";
        box2.Text = "secreT";
        Assert.False(UiValidator.ValidateDbPassword(box, box2, errors));
        box2.Text = "secret";
        Assert.True(UiValidator.ValidateDbPassword(box, box2, errors));
        box.Text = box2.Text = "";
        Assert.False(UiValidator.ValidateDbPassword(box, box2, errors));

        // The identifier is trimmed to "team"; with the last argument false, a nine-character one
        // is refused while the box's error text stays empty.
        box.Text = " team ";
        Assert.True(UiValidator.ValidateDbIdent(box, errors, true));
        Assert.Equal("team", box.Text);
        box.Text = "ninechars";
        Assert.False(UiValidator.ValidateDbIdent(box, errors, false));
        Assert.Equal("", errors.GetError(box));

        // "05" is accepted and written back as "5", "10" is refused, and a disabled box passes
        // with "4" written into it.
        box.Text = "05";
        Assert.True(UiValidator.SettingMaxRecentDatabases(errors, box, label));
        Assert.Equal("5", box.Text);
        box.Text = "10";
        Assert.False(UiValidator.SettingMaxRecentDatabases(errors, box, label));
        box.Enabled = false;
        Assert.True(UiValidator.SettingMaxRecentDatabases(errors, box, label));
        Assert.Equal("4", box.Text);

        // "0" fails when the last argument is true and passes when it is false; "70000" fails
        // SettingRestartWorkitem.
        box.Text = "0";
        Assert.False(UiValidator.SettingStartTaskCont(errors, box, label, true));
        Assert.True(UiValidator.SettingStartTaskCont(errors, box, label, false));
        box.Text = "70000";
        Assert.False(UiValidator.SettingRestartWorkitem(errors, box, label, false));

        // PasteStructSuffix keeps the leading space and trims the trailing one; a blank suffix
        // fails when the last argument is true and passes when it is false.
        box2.Text = " x ";
        Assert.True(UiValidator.PasteStructSuffix(errors, box2, true));
        Assert.Equal(" x", box2.Text);
        box2.Text = "  ";
        Assert.False(UiValidator.PasteStructSuffix(errors, box2, true));
        Assert.True(UiValidator.PasteStructSuffix(errors, box2, false));
      }
    }

    [Fact]
    public void QuantumDescriptorNamesTheFormulaAndTheQuantum()
    {
      // The descriptor joins a letter for the formula (F for Floor, A for Ceil, H for Round) with
      // the quantum, showing one hour as 60M.
      Assert.Equal("F/1S", PolicyQuantumDescriptor.ToString(PolicyTimeQuantum.Q1s, PolicyQuantumFormula.Floor));
      Assert.Equal("A/6M", PolicyQuantumDescriptor.ToString(PolicyTimeQuantum.Q6m, PolicyQuantumFormula.Ceil));
      Assert.Equal("H/60M", PolicyQuantumDescriptor.ToString(PolicyTimeQuantum.Q1h, PolicyQuantumFormula.Round));

      // The three formulas' tooltips for a 20-minute quantum all contain " 20 minutes" at the end
      // of a line, and their second lines, split on '\n', all differ.
      string[] tips = new[] { PolicyQuantumFormula.Floor, PolicyQuantumFormula.Ceil, PolicyQuantumFormula.Round }
        .Select(f => PolicyQuantumDescriptor.ToToolTip(PolicyTimeQuantum.Q20m, f)).ToArray();
      Assert.All(tips, tip => Assert.Contains(" 20 minutes" + Environment.NewLine, tip));
      Assert.Equal(3, tips.Select(tip => tip.Split('\n')[1]).Where(line => line != "").Distinct().Count());
    }

    /// <summary>
    /// Gives StandardOperations.Project a fixed selection: a null task reports RootTask and any
    /// other a RegularTask, with all tasks visible, no selected children and no parent.
    /// </summary>
    private sealed class Selection : ITaskSelectionProvider
    {
      internal Selection(IDtoProject task) { SelectedTask = task; }
      public TaskSelectionType TaskSelectionType => SelectedTask == null ? TaskSelectionType.RootTask : TaskSelectionType.RegularTask;
      public IDtoProject SelectedTask { get; }
      public TaskTreeVisibility TTVisibility => TaskTreeVisibility.All;
      public bool HasSelectedChildren => false;
      public IDtoProject ParentOfSelectedTask => null;
    }

    /// <summary>
    /// Gives StandardOperations.WorkItem one selected work item, also offered as a one-item
    /// multi-selection with a count of one.
    /// </summary>
    private sealed class WorkItems : IWorkItemSelectionProvider
    {
      internal WorkItems(IDtoTask single) { SingleSelection = single; }
      public bool IsMultiSelection => false;
      public IDtoTask SingleSelection { get; }
      public IFrozenCollection<IDtoTask> GetMultiSelection() => FrozenCollection.MakeInstance(new[] { SingleSelection });
      public PolicyAnalysisPeriod GetAnalysisPeriod() => PolicyAnalysisPeriod.Independent;
      public int GetItemsCount() => 1;
      public int GetSelectedItemsCount() => 1;
    }
  }
}
