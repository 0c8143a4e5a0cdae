/*
 * Drives the task window, its statistics and the job pad through the running main form, on a
 * database built afresh for each test. The constructor writes four tasks and two work items
 * through a data-layer host and closes that host before starting the program on the same file.
 * Dispose ends the program before deleting the file. Ribbon items are clicked by reading the
 * form's private fields and calling BarItem's OnClick. Commands that open modal windows go through
 * Dialogs.Answer, so each test reads as the user's clicks followed by checks on ClientCtx views
 * and on the window's controls.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belsavo.Apps.Defs.UI;
using CyroRo;
using CyroRo.Apps;
using CyroRo.Apps.Adapters;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using CyroRo.Apps.Extensions;
using CyroRo.Apps.OldAssembly;
using CyroRo.Server;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Soldetix.Auriga.Db.Types;
using Xunit;
using Fmt = CyroRo.Apps.FormattingCenter;

namespace ObvaVia.Tests
{
  /// <summary>
  /// The task tree, statistics and time-tracking jobs as a user reaches them: the program started
  /// on a made database, its ribbon items clicked, the dialogs they open answered, the task window
  /// and the job pad used through their controls.
  /// </summary>
  [Collection("WinForms")]
  public class TaskJobsTests : IDisposable
  {
    /// <summary>
    /// Started per test in the constructor, so every test begins on the same fresh tasks and work
    /// items.
    /// </summary>
    private readonly StartedProgram program;
    private readonly string location;
    /// <summary>
    /// Work is a container holding Alpha (rate 30) and Beta, and Home is a root. Beta is pinned and
    /// Home is a favourite; the job pad's task list and its first quick button read these in the
    /// time-tracking test.
    /// </summary>
    private readonly DbIntWn work, alpha, beta, home;

    public TaskJobsTests()
    {
      location = DataLayer.Create();
      // The host is disposed before StartedProgram opens the same file, so the data is written
      // before the program reads it.
      using (ILogicLayerHost host = DataLayer.Open(location))
      {
        work = DataLayer.AddTask(host.Logic, DbIntWn.Null, "Work", container: true);
        alpha = DataLayer.AddTask(host.Logic, work, "Alpha", rate: 30m);
        beta = DataLayer.AddTask(host.Logic, work, "Beta");
        home = DataLayer.AddTask(host.Logic, DbIntWn.Null, "Home");
        host.Logic.Project.SetPinnedFavFlag(DataLayer.N(), beta, ProjectFavourite.Pinned);
        host.Logic.Project.SetPinnedFavFlag(DataLayer.N(), home, ProjectFavourite.Favourite);
        // One work item each. The root's session count of 2 and the From-date check in the first
        // test rest on their days, 4 and 20.
        DataLayer.AddWorkItem(host.Logic, alpha, 4, "a");
        DataLayer.AddWorkItem(host.Logic, beta, 20, "b");
      }
      program = new StartedProgram("/db:" + location);
    }

    /// <summary>
    /// The run is ended before the file it has open is deleted.
    /// </summary>
    public void Dispose()
    {
      program.Dispose();
      File.Delete(location);
    }

    /// <summary>
    /// Finds a ribbon item by its private field name on CyroRoForm and calls BarItem's non-public
    /// OnClick, the path a user's click takes. A wrong name gives a null field or method, and the
    /// call on it throws.
    /// </summary>
    private void Click(string ribbonItem)
    {
      object item = typeof(CyroRoForm).GetField(ribbonItem, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(program.Form);
      typeof(BarItem).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, null);
    }

    /// <summary>
    /// For items that open modal windows: the answers handle the windows in order, and a window
    /// without an answer fails the test.
    /// </summary>
    private void Modal(string ribbonItem, params Action<Form>[] answers) => Dialogs.Answer(() => Click(ribbonItem), answers);

    /// <summary>
    /// Flattens a tree depth first, each node before its children, so a lookup sees every level
    /// whether or not it is expanded.
    /// </summary>
    private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));

    /// <summary>
    /// Matches the IDtoProject in each node's Tag. Single throws when the task has no node or has
    /// two, so a missing node fails the test at once.
    /// </summary>
    private static void Select(TreeView tree, DbIntWn task) => tree.SelectedNode = Nodes(tree.Nodes).Single(n => (n.Tag as IDtoProject)?.Id == task);

    /// <summary>
    /// Names are taken in the client task view's order, so the expected arrays check the order as
    /// well.
    /// </summary>
    private static string[] Children(DbIntWn task) => ClientCtx.VTasks.EnumerateTaskChildren(task).Select(t => t.Name.ValueNative).ToArray();

    /// <summary>
    /// The main form's status bar text, read from its private filler item.
    /// </summary>
    private string StatusText => ((BarStaticItem)typeof(CyroRoForm).GetField("xStatusBarFiller", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(program.Form)).Caption;

    /// <summary>
    /// The Projects item opens the task window as an MDI child, which is then the active one.
    /// </summary>
    private IFrmTasks OpenTasks()
    {
      Click("barButtonItemProjects");
      return (IFrmTasks)program.Form.ActiveMdiChild;
    }

    [Fact]
    public void TheTaskWindowShowsTheTreeTheStatisticsOfTheSelectionAndItsTaskInTheStatusBar()
    {
      IFrmTasks tasks = OpenTasks();
      var window = (Form)tasks;
      TaskTreeView tree = tasks.TaskTreeView;
      TextBox path = Dialogs.Find<TextBox>(window, "tbRootTask");
      ListView summary = Dialogs.Find<ListView>(window, "lvSummary");
      // Column 2 of the summary's first row holds the session count of the selection together with
      // its family.
      Func<string> sessions = () => summary.Items[0].SubItems[2].Text;

      TreeNode root = tree.Nodes.Cast<TreeNode>().Single();
      Assert.Equal("All tasks", root.Text);
      Assert.Equal("(All tasks)", path.Text);
      // Nothing is selected yet, so the root stands for all tasks; its family holds Alpha's and
      // Beta's items, hence 2.
      Assert.Equal("2", sessions());

      Select(tree, alpha);
      Assert.Equal("Work / Alpha", path.Text);
      // Alpha's rate of 30 appears in the status bar in the program's currency format.
      Assert.Contains(Fmt.Currency.ToString(30m), StatusText);

      // The period follows the From check box as well as its date.
      Select(tree, work);
      DateTimePicker from = Dialogs.Find<DateTimePicker>(window, "dtRangeFrom");
      from.Value = new DateTime(2024, 3, 10);
      from.Checked = true;
      // From the 10th on, the item of day 4 drops out and the one of day 20 stays. Unchecking From
      // restores the open period even though the date is kept.
      Assert.Equal("1", sessions());
      from.Checked = false;
      Assert.Equal("2", sessions());

      // A hidden task leaves the regular tree and the selection with it.
      Select(tree, alpha);
      Click("barBtnTaskHidden");
      // Regular visibility drops hidden tasks. The selection falls back to the root, which clears
      // the path box and the status bar.
      Dialogs.Find<TreeVisibilityMenu>(window, "treeVisibilityMenu").TreeVisibility = TaskTreeVisibility.Regular;
      Assert.DoesNotContain(Nodes(tree.Nodes), n => n.Text == "Alpha");
      Assert.Same(root, tree.SelectedNode);
      Assert.Equal("(All tasks)", path.Text);
      Assert.Equal("", StatusText);

      ((ToolStripMenuItem)tree.ContextMenuStrip.Items["commandCollapseAllCtx"]).PerformClick();
      // Collapse all folds the root. Expand all must then open every node that has children, at
      // every level.
      Assert.False(root.IsExpanded);
      ((ToolStripMenuItem)tree.ContextMenuStrip.Items["commandExpandAllCtx"]).PerformClick();
      Assert.True(Nodes(tree.Nodes).Where(n => n.Nodes.Count > 0).All(n => n.IsExpanded));
    }

    [Fact]
    public void StatisticsTotalAFamilyOverAPeriodByTheFiltersAndTheQuantum()
    {
      IFrmTasks tasks = OpenTasks();
      var window = (Form)tasks;
      // Fifteen-minute quanta rounded up: each work item is rounded on its own before the sum, as
      // the 105 minutes below show.
      ConfigProxy.Policies.TimeQuantum = PolicyTimeQuantum.Q15m;
      ConfigProxy.Policies.QuantumFormula = PolicyQuantumFormula.Ceil;
      // Creates a task through the same operation the UI uses, then finds its id by name under the
      // parent.
      Func<DbIntWn, string, DbIntWn> add = (parent, name) =>
      {
        Assert.True(StandardOperations.Project.CreateCls(parent, name, "", "", false, ProjectFavourite.Regular, null, DbBoolWn.Null));
        return ClientCtx.VTasks.EnumerateTaskChildren(parent).Single(t => t.Name.ValueNative == name).Id;
      };
      DbIntWn client = add(DbIntWn.Null, "Client"), meeting = add(client, "Meeting"), old = add(client, "Old");
      // Each work item starts on the given March 2024 day and hour, at a rate of 60 per hour, with
      // invoiced true, false or null.
      Action<DbIntWn, int, int, int, bool?> work = (task, day, hour, minutes, invoiced) =>
      {
        var start = new DateTime(2024, 3, day, hour, 0, 0);
        Assert.True(StandardOperations.WorkItem.Create(task, start, start.AddMinutes(minutes), "", 60m, invoiced, ""));
      };
      work(client, 4, 9, 50, true);
      work(meeting, 5, 10, 20, false);
      work(old, 5, 11, 10, null);
      work(meeting, 28, 9, 60, false);
      // Old is hidden here, which the hidden filter below counts on.
      Select(tasks.TaskTreeView, old);
      Click("barBtnTaskHidden");

      Select(tasks.TaskTreeView, client);
      DateTimePicker from = Dialogs.Find<DateTimePicker>(window, "dtRangeFrom"), to = Dialogs.Find<DateTimePicker>(window, "dtRangeTo");
      from.Value = new DateTime(2024, 3, 1);
      to.Value = new DateTime(2024, 3, 10);
      // The period runs from the 1st to the 10th, so Meeting's item on the 28th stays out until
      // the end date moves.
      from.Checked = to.Checked = true;
      ComboBoxEdit hidden = Dialogs.Find<ComboBoxEdit>(window, "cmbFilterHidden"), invoiced = Dialogs.Find<ComboBoxEdit>(window, "cmbFilterInvoiced");
      ListView summary = Dialogs.Find<ListView>(window, "lvSummary");
      Func<int, string> family = row => summary.Items[row].SubItems[2].Text;

      // Column 1 counts Client's own items (one); column 2 counts the family's.
      Assert.Equal("1", summary.Items[0].SubItems[1].Text);
      // Rows 0 to 4 of the family column: a count of 3; a duration of 50 + 20 + 10 = 80 minutes;
      // in quanta 60 + 30 + 15 = 105; a value of 80 minutes at 60 = 80; in quanta 105.
      Assert.Equal(new[] { "3", Fmt.Duration.FormatForTasksAndStatistics(TimeSpan.FromMinutes(80)), Fmt.Duration.FormatForTasksAndStatistics(TimeSpan.FromMinutes(60 + 30 + 15)),
        Fmt.Currency.ToString(80m), Fmt.Currency.ToString(105m) }, Enumerable.Range(0, 5).Select(family));
      Assert.Equal("Client", Dialogs.Find<TextBox>(window, "tbRootTask").Text);

      // Visible keeps Client's and Meeting's items (2); Hidden keeps only Old's (1).
      hidden.SelectedIndex = (int)FilterByHidden.Visible;
      Assert.Equal("2", family(0));
      hidden.SelectedIndex = (int)FilterByHidden.Hidden;
      Assert.Equal("1", family(0));
      hidden.SelectedIndex = (int)FilterByHidden.NoFiltering;

      // Count and duration for each invoiced filter. Invoiceable covers items with invoiced set
      // either way (Client 50 + Meeting 20 = 70 minutes). Non-invoiceable covers the null one
      // (Old's 10). Invoiced gives Client's 50, and not invoiced gives Meeting's 20.
      var byInvoiced = new Dictionary<FilterByInvoiced, string>();
      foreach (FilterByInvoiced filter in new[] { FilterByInvoiced.Invoiceable, FilterByInvoiced.NonInvoicable, FilterByInvoiced.Invoiced, FilterByInvoiced.NotInvoiced })
      {
        invoiced.SelectedIndex = (int)filter;
        byInvoiced[filter] = family(0) + " " + family(1);
      }
      Assert.Equal(new[] { "2 " + Fmt.Duration.FormatForTasksAndStatistics(TimeSpan.FromMinutes(70)), "1 " + Fmt.Duration.FormatForTasksAndStatistics(TimeSpan.FromMinutes(10)),
        "1 " + Fmt.Duration.FormatForTasksAndStatistics(TimeSpan.FromMinutes(50)), "1 " + Fmt.Duration.FormatForTasksAndStatistics(TimeSpan.FromMinutes(20)) }, byInvoiced.Values);
      invoiced.SelectedIndex = (int)FilterByInvoiced.NoFiltering;

      // A new formula re-counts at once; so does a work item added in the period, and a later
      // period end takes in the later one.
      ConfigProxy.Policies.QuantumFormula = PolicyQuantumFormula.Floor;
      // Floor rounds 50 to 45, 20 to 15 and 10 to 0, so 60 minutes in quanta.
      Assert.Equal(Fmt.Duration.FormatForTasksAndStatistics(TimeSpan.FromMinutes(45 + 15 + 0)), family(2));
      // A five-minute item on the 6th falls inside the period and is counted at once.
      work(meeting, 6, 8, 5, false);
      Assert.Equal("4", family(0));
      // Moving the end to the 31st takes in the item of the 28th.
      to.Value = new DateTime(2024, 3, 31);
      Assert.Equal("5", family(0));
    }

    [Fact]
    public void TaskCommandsChangeTheTreeThroughTheirDialogs()
    {
      TaskTreeView tree = OpenTasks().TaskTreeView;

      Select(tree, work);
      // The new-task dialog creates Gamma under the selected Work. The rate is typed in the
      // program's currency format so it parses back to 12.
      Modal("barBtnProjectNew", dialog =>
      {
        Dialogs.Find<TextBox>(dialog, "tbName").Text = "Gamma";
        Dialogs.Find<TextBox>(dialog, "tbRate").Text = Fmt.Currency.ToString(12m);
        Dialogs.Find<Button>(dialog, "btnSave").PerformClick();
      });
      IDtoProject gamma = ClientCtx.VTasks.EnumerateTaskChildren(work).Single(t => t.Name.ValueNative == "Gamma");
      Assert.Equal(12m, gamma.Rate.ValueNative);

      // Reparenting moves the selected Gamma; the dialog's own task tree picks Home.
      Modal("barBtnTaskReparent", dialog =>
      {
        Select(Dialogs.Find<TaskTreeView>(dialog, "tvTasks"), home);
        Dialogs.Find<Button>(dialog, "btnOk").PerformClick();
      });
      Assert.Equal(home, ClientCtx.VTasks.GetTask(gamma.Id).ParentId);

      Select(tree, gamma.Id);
      // Gamma is renamed to Alpha under Home, next to Work / Alpha. The pinned check box shows up
      // as the task's Favourite value.
      Modal("barBtnProjectModify", dialog =>
      {
        Dialogs.Find<TextBox>(dialog, "tbName").Text = "Alpha";
        Dialogs.Find<CheckBox>(dialog, "chkPinned").Checked = true;
        Dialogs.Find<Button>(dialog, "btnSave").PerformClick();
      });
      Assert.Equal(ProjectFavourite.Pinned, ClientCtx.VTasks.GetTask(gamma.Id).Favourite);
      Assert.Equal(new[] { "Alpha" }, Children(home));

      // Work's subtasks pasted into Home: its own Alpha stays, Beta comes.
      Select(tree, work);
      Click("barBtnTaskStructCopy");
      Select(tree, home);
      Modal("barBtnTaskStructPaste", dialog =>
      {
        Dialogs.Find<RadioButton>(dialog, "radioSourceSkip").Checked = true;
        Dialogs.Find<RadioButton>(dialog, "radioDuplicatesSkip").Checked = true;
        Dialogs.Find<Button>(dialog, "btnOk").PerformClick();
      });
      Assert.Equal(new[] { "Alpha", "Beta" }, Children(home));
      // Home's existing Alpha keeps Gamma's id and stays first, so the pasted Beta is last.
      Assert.Equal(gamma.Id, ClientCtx.VTasks.EnumerateTaskChildren(home).First().Id);

      DbIntWn pasted = ClientCtx.VTasks.EnumerateTaskChildren(home).Last().Id;
      Select(tree, pasted);
      // Toggles the container flag of the selected, pasted task.
      Click("barBtnTaskContainer");
      Assert.True(ClientCtx.VTasks.GetTask(pasted).IsContainer.ValueNative);

      // The task info dialog's Delete, confirmed as the settings ask.
      Modal("barBtnProjectModify", dialog => Dialogs.Press(dialog, "btnDelete"), confirm => Dialogs.Press(confirm, "Delete"));
      // The pasted Beta is gone both from the task view and from the tree's nodes.
      Assert.Equal(new[] { "Alpha" }, Children(home));
      Assert.DoesNotContain(Nodes(tree.Nodes), n => (n.Tag as IDtoProject)?.Id == pasted);
    }

    [Fact]
    public void TimeIsTrackedFromTheTreeAndTheJobPad()
    {
      TaskTreeView tree = OpenTasks().TaskTreeView;
      IDtoRunning Job() => ClientCtx.VJob.QrJob;
      // Beta's last work item ended two hours ago. A continuous start now leaves a gap over the
      // 60-minute threshold, so the warning appears.
      DateTime end = DateTime.Now.AddHours(-2);
      Assert.True(StandardOperations.WorkItem.Create(beta, end.AddHours(-1), end, "", DbDecimalWn.Null, DbBoolWn.Null, ""));

      // A continuous start after a gap over the warning's threshold asks first, then starts where
      // the last work item ended; a stop with review opens its work item.
      ConfigProxy.Confirmations.StartTaskContWarningEnabled = true;
      ConfigProxy.Confirmations.StartTaskContWarningMinutes = 60;
      Select(tree, alpha);
      Modal("barBtnTaskStartCont", dialog => Dialogs.Press(dialog, "Start task"));
      Assert.Equal(alpha, Job().CxTaskId());
      // Compared to the minute in the general date format, so differences below a minute do not
      // count.
      Assert.Equal(end.ToString("g"), Job().CxStarted().ValueNative.ToString("g"));
      Modal("barBtnTaskStopReview", dialog =>
      {
        Dialogs.Find<Control>(dialog, "tbDescription").Text = "reviewed";
        dialog.AcceptButton.PerformClick();
      });
      Assert.False(Job().IsRunning());
      // Alpha's constructor item ended long before end, so only the stopped job matches.
      Assert.Equal("reviewed", ClientCtx.SLogic.WorkItem.EnumerateByTask(alpha).Single(wi => wi.Finished.ValueNative > end).Description.ValueNative);

      // The job pad resumes the last job with a new description, and cancels it when confirmed.
      Click("barButtonItemTaskController");
      // The job pad is a separate form, found among the open forms.
      JobPad pad = Application.OpenForms.OfType<JobPad>().Single();
      Assert.Equal("Work / Alpha", Dialogs.Find<Label>(pad, "lblTask").Text);
      Dialogs.Find<TextBox>(pad, "tbDescription").Text = "again";
      Dialogs.Find<Button>(pad, "btnStart").PerformClick();
      Assert.True(Job().IsRunning());
      Assert.Equal("again", Job().CxDescription().ValueNative);
      Dialogs.Answer(() => Dialogs.Press(pad, "btnCancel"), confirm => Dialogs.Press(confirm, "Cancel"));
      Assert.False(Job().IsRunning());
      // Cancelling saved nothing: Alpha still has its constructor item and the reviewed one.
      Assert.Equal(2, ClientCtx.SLogic.WorkItem.EnumerateByTask(alpha).Count());

      // A pinned task from the pad's list with a description, then a quick (favourite) task.
      ComboBox shortcuts = Dialogs.Find<ComboBox>(pad, "comboTask");
      // Beta is pinned, so the pad's list offers it, shown by its path.
      shortcuts.SelectedIndex = shortcuts.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf("Work / Beta");
      Dialogs.Find<TextBox>(pad, "tbDescriptionNew").Text = "pad";
      Dialogs.Find<Button>(pad, "btnStartNew").PerformClick();
      Assert.Equal(new object[] { beta, "pad" }, new object[] { Job().CxTaskId(), Job().CxDescription().ValueNative });
      Assert.Equal("Work / Beta", Dialogs.Find<Label>(pad, "lblTask").Text);
      // The first quick button starts Home, the favourite. This ends Beta's pad job, which gives
      // Beta its third item (constructor, earlier, pad).
      Dialogs.Find<Button>(pad, "btnQuick1").PerformClick();
      Assert.Equal(home, Job().CxTaskId());
      Assert.Equal(3, ClientCtx.SLogic.WorkItem.EnumerateByTask(beta).Count());

      // Under the ask policy a short job is forgotten when the user says so.
      ConfigProxy.Policies.ShortJob = PolicyShortJob.AskBeforeAbandon;
      ConfigProxy.Policies.ShortJobThreshold = 60;
      // Home's job is stopped at once, well under the threshold, so the stop asks; Forget leaves
      // Home with no work items.
      Dialogs.Answer(() => Dialogs.Press(pad, "btnStop"), ask => Dialogs.Press(ask, "Forget"));
      Assert.False(Job().IsRunning());
      Assert.Empty(ClientCtx.SLogic.WorkItem.EnumerateByTask(home));
    }
  }
}
