using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CyroRo;
using CyroRo.Apps;
using CyroRo.Apps.Adapters;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using CyroRo.Apps.Extensions;
using CyroRo.Apps.OldAssembly;
using CyroRo.Server;
using DevExpress.XtraBars;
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
    private readonly StartedProgram program;
    private readonly string location;
    private readonly DbIntWn work, alpha, beta, home;

    public TaskJobsTests()
    {
      location = DataLayer.Create();
      using (ILogicLayerHost host = DataLayer.Open(location))
      {
        work = DataLayer.AddTask(host.Logic, DbIntWn.Null, "Work", container: true);
        alpha = DataLayer.AddTask(host.Logic, work, "Alpha", rate: 30m);
        beta = DataLayer.AddTask(host.Logic, work, "Beta");
        home = DataLayer.AddTask(host.Logic, DbIntWn.Null, "Home");
        host.Logic.Project.SetPinnedFavFlag(DataLayer.N(), beta, ProjectFavourite.Pinned);
        host.Logic.Project.SetPinnedFavFlag(DataLayer.N(), home, ProjectFavourite.Favourite);
        DataLayer.AddWorkItem(host.Logic, alpha, 4, "a");
        DataLayer.AddWorkItem(host.Logic, beta, 20, "b");
      }
      program = new StartedProgram("/db:" + location);
    }

    public void Dispose()
    {
      program.Dispose();
      File.Delete(location);
    }

    private void Click(string ribbonItem)
    {
      object item = typeof(CyroRoForm).GetField(ribbonItem, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(program.Form);
      typeof(BarItem).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, null);
    }

    private void Modal(string ribbonItem, Action<Form> answer) => Modal(() => Click(ribbonItem), answer);

    private static int modalDepth;

    /// <summary>
    /// Runs show and answers the first modal window it opens; a further one (an error message) is
    /// closed and fails the test instead of waiting for a click. A nested call answers its own.
    /// </summary>
    private static void Modal(Action show, Action<Form> answer)
    {
      int depth = ++modalDepth;
      Form answered = null;
      var failures = new List<string>();
      using (var timer = new Timer { Interval = 100 })
      {
        timer.Tick += (s, e) =>
        {
          Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
          if (depth != modalDepth || modal == null || modal == answered)
            return;
          if (answered != null)
          {
            failures.Add(modal.Text + ": " + string.Join(" ", modal.Controls.Cast<Control>().Select(c => c.Text)));
            modal.Close();
            return;
          }
          answered = modal;
          try { answer(modal); }
          catch (Exception ex) { failures.Add(ex.ToString()); modal.Close(); }
        };
        timer.Start();
        try { show(); }
        finally { modalDepth--; }
      }
      Assert.Empty(failures);
    }

    private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

    private static Button Button(Form dialog, string text) => BuilderServices.Buttons(dialog).Single(b => b.Text == text);

    private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));

    private static void Select(TreeView tree, DbIntWn task) => tree.SelectedNode = Nodes(tree.Nodes).Single(n => (n.Tag as IDtoProject)?.Id == task);

    private static string[] Children(DbIntWn task) => ClientCtx.VTasks.EnumerateTaskChildren(task).Select(t => t.Name.ValueNative).ToArray();

    private string StatusText => ((BarStaticItem)typeof(CyroRoForm).GetField("xStatusBarFiller", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(program.Form)).Caption;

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
      TextBox path = Find<TextBox>(window, "tbRootTask");
      ListView summary = Find<ListView>(window, "lvSummary");
      Func<string> sessions = () => summary.Items[0].SubItems[2].Text;

      TreeNode root = tree.Nodes.Cast<TreeNode>().Single();
      Assert.Equal("All tasks", root.Text);
      Assert.Equal("(All tasks)", path.Text);
      Assert.Equal("2", sessions());

      Select(tree, alpha);
      Assert.Equal("Work / Alpha", path.Text);
      Assert.Contains(Fmt.Currency.ToString(30m), StatusText);

      // The period follows the From check box as well as its date.
      Select(tree, work);
      DateTimePicker from = Find<DateTimePicker>(window, "dtRangeFrom");
      from.Value = new DateTime(2024, 3, 10);
      from.Checked = true;
      Assert.Equal("1", sessions());
      from.Checked = false;
      Assert.Equal("2", sessions());

      // A hidden task leaves the regular tree and the selection with it.
      Select(tree, alpha);
      Click("barBtnTaskHidden");
      Find<TreeVisibilityMenu>(window, "treeVisibilityMenu").TreeVisibility = TaskTreeVisibility.Regular;
      Assert.DoesNotContain(Nodes(tree.Nodes), n => n.Text == "Alpha");
      Assert.Same(root, tree.SelectedNode);
      Assert.Equal("(All tasks)", path.Text);
      Assert.Equal("", StatusText);

      ((ToolStripMenuItem)tree.ContextMenuStrip.Items["commandCollapseAllCtx"]).PerformClick();
      Assert.False(root.IsExpanded);
      ((ToolStripMenuItem)tree.ContextMenuStrip.Items["commandExpandAllCtx"]).PerformClick();
      Assert.True(Nodes(tree.Nodes).Where(n => n.Nodes.Count > 0).All(n => n.IsExpanded));
    }

    [Fact]
    public void TaskCommandsChangeTheTreeThroughTheirDialogs()
    {
      TaskTreeView tree = OpenTasks().TaskTreeView;

      Select(tree, work);
      Modal("barBtnProjectNew", dialog =>
      {
        Find<TextBox>(dialog, "tbName").Text = "Gamma";
        Find<TextBox>(dialog, "tbRate").Text = Fmt.Currency.ToString(12m);
        Find<Button>(dialog, "btnSave").PerformClick();
      });
      IDtoProject gamma = ClientCtx.VTasks.EnumerateTaskChildren(work).Single(t => t.Name.ValueNative == "Gamma");
      Assert.Equal(12m, gamma.Rate.ValueNative);

      Modal("barBtnTaskReparent", dialog =>
      {
        Select(Find<TaskTreeView>(dialog, "tvTasks"), home);
        Find<Button>(dialog, "btnOk").PerformClick();
      });
      Assert.Equal(home, ClientCtx.VTasks.GetTask(gamma.Id).ParentId);

      Select(tree, gamma.Id);
      Modal("barBtnProjectModify", dialog =>
      {
        Find<TextBox>(dialog, "tbName").Text = "Alpha";
        Find<CheckBox>(dialog, "chkPinned").Checked = true;
        Find<Button>(dialog, "btnSave").PerformClick();
      });
      Assert.Equal(ProjectFavourite.Pinned, ClientCtx.VTasks.GetTask(gamma.Id).Favourite);
      Assert.Equal(new[] { "Alpha" }, Children(home));

      // Work's subtasks pasted into Home: its own Alpha stays, Beta comes.
      Select(tree, work);
      Click("barBtnTaskStructCopy");
      Select(tree, home);
      Modal("barBtnTaskStructPaste", dialog =>
      {
        Find<RadioButton>(dialog, "radioSourceSkip").Checked = true;
        Find<RadioButton>(dialog, "radioDuplicatesSkip").Checked = true;
        Find<Button>(dialog, "btnOk").PerformClick();
      });
      Assert.Equal(new[] { "Alpha", "Beta" }, Children(home));
      Assert.Equal(gamma.Id, ClientCtx.VTasks.EnumerateTaskChildren(home).First().Id);

      DbIntWn pasted = ClientCtx.VTasks.EnumerateTaskChildren(home).Last().Id;
      Select(tree, pasted);
      Click("barBtnTaskContainer");
      Assert.True(ClientCtx.VTasks.GetTask(pasted).IsContainer.ValueNative);

      // The task info dialog's Delete, confirmed as the settings ask.
      Modal("barBtnProjectModify", dialog => Modal(() => Find<Button>(dialog, "btnDelete").PerformClick(), confirm => Button(confirm, "Delete").PerformClick()));
      Assert.Equal(new[] { "Alpha" }, Children(home));
      Assert.DoesNotContain(Nodes(tree.Nodes), n => (n.Tag as IDtoProject)?.Id == pasted);
    }

    [Fact]
    public void TimeIsTrackedFromTheTreeAndTheJobPad()
    {
      TaskTreeView tree = OpenTasks().TaskTreeView;
      IDtoRunning Job() => ClientCtx.VJob.QrJob;
      DateTime end = DateTime.Now.AddHours(-2);
      Assert.True(StandardOperations.WorkItem.Create(beta, end.AddHours(-1), end, "", DbDecimalWn.Null, DbBoolWn.Null, ""));

      // A continuous start after a gap over the warning's threshold asks first, then starts where
      // the last work item ended; a stop with review opens its work item.
      ConfigProxy.Confirmations.StartTaskContWarningEnabled = true;
      ConfigProxy.Confirmations.StartTaskContWarningMinutes = 60;
      Select(tree, alpha);
      Modal("barBtnTaskStartCont", dialog => Button(dialog, "Start task").PerformClick());
      Assert.Equal(alpha, Job().CxTaskId());
      Assert.Equal(end.ToString("g"), Job().CxStarted().ValueNative.ToString("g"));
      Modal("barBtnTaskStopReview", dialog =>
      {
        Find<Control>(dialog, "tbDescription").Text = "reviewed";
        dialog.AcceptButton.PerformClick();
      });
      Assert.False(Job().IsRunning());
      Assert.Equal("reviewed", ClientCtx.SLogic.WorkItem.EnumerateByTask(alpha).Single(wi => wi.Finished.ValueNative > end).Description.ValueNative);

      // The job pad resumes the last job with a new description, and cancels it when confirmed.
      Click("barButtonItemTaskController");
      JobPad pad = Application.OpenForms.OfType<JobPad>().Single();
      Assert.Equal("Work / Alpha", Find<Label>(pad, "lblTask").Text);
      Find<TextBox>(pad, "tbDescription").Text = "again";
      Find<Button>(pad, "btnStart").PerformClick();
      Assert.True(Job().IsRunning());
      Assert.Equal("again", Job().CxDescription().ValueNative);
      Modal(() => Find<Button>(pad, "btnCancel").PerformClick(), confirm => Button(confirm, "Cancel").PerformClick());
      Assert.False(Job().IsRunning());
      Assert.Equal(2, ClientCtx.SLogic.WorkItem.EnumerateByTask(alpha).Count());

      // A pinned task from the pad's list with a description, then a quick (favourite) task.
      ComboBox shortcuts = Find<ComboBox>(pad, "comboTask");
      shortcuts.SelectedIndex = shortcuts.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf("Work / Beta");
      Find<TextBox>(pad, "tbDescriptionNew").Text = "pad";
      Find<Button>(pad, "btnStartNew").PerformClick();
      Assert.Equal(new object[] { beta, "pad" }, new object[] { Job().CxTaskId(), Job().CxDescription().ValueNative });
      Assert.Equal("Work / Beta", Find<Label>(pad, "lblTask").Text);
      Find<Button>(pad, "btnQuick1").PerformClick();
      Assert.Equal(home, Job().CxTaskId());
      Assert.Equal(3, ClientCtx.SLogic.WorkItem.EnumerateByTask(beta).Count());

      // Under the ask policy a short job is forgotten when the user says so.
      ConfigProxy.Policies.ShortJob = PolicyShortJob.AskBeforeAbandon;
      ConfigProxy.Policies.ShortJobThreshold = 60;
      Modal(() => Find<Button>(pad, "btnStop").PerformClick(), ask => Button(ask, "Forget").PerformClick());
      Assert.False(Job().IsRunning());
      Assert.Empty(ClientCtx.SLogic.WorkItem.EnumerateByTask(home));
    }
  }
}
