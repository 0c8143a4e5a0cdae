/*
 * Exercises the work-items window's ribbon commands on a database made per test. The constructor
 * writes four tasks and four work items through a data-layer host and starts the program on the
 * file. It then sets the regional format to en-US and saves a one-day filter for the 5th before
 * the window opens, so each test starts with a2 and b1 listed. Ribbon handlers are called by name
 * through reflection, and modal dialogs are answered through Dialogs.Answer. Row selection and
 * keys are followed by a message pump, so the window's timers run before the list, the panel and
 * the stored work items are checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Belsavo.Apps.Defs.UI;
using Belsavo.Apps.Logic;
using CyroRo;
using CyroRo.Apps;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using CyroRo.Apps.Extensions;
using CyroRo.Server;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Db.Types;
using Xunit;

namespace ObvaVia.Tests
{
  /// <summary>
  /// The work-item jobs of the main window: the main form started on a made database as
  /// StartTests starts it, its work-items window opened from the ribbon on a saved filter (one
  /// day, the 5th of March 2024), each job run by the ribbon handler that the user's click
  /// reaches, its dialogs answered as the user answers them.
  /// </summary>
  [Collection("WinForms")]
  public class WorkItemJobsTests : IDisposable
  {
    /// <summary>
    /// The listed day; the saved filter and the expected times rest on it.
    /// </summary>
    private static readonly DateTime Fifth = new DateTime(2024, 3, 5);
    private readonly string location;
    private readonly StartedProgram program;
    private readonly CyroRoForm form;
    /// <summary>
    /// The work-items window, the main form's active MDI child once the ribbon has opened it.
    /// </summary>
    private readonly Form window;
    private readonly ListView list;
    private readonly DbIntWn alpha, beta, home;

    public WorkItemJobsTests()
    {
      // Work (container) / Alpha (rate 10), Work / Beta (rate 20), Home (hidden); work items of
      // 1.5 hours at 9:00, a1 and h1 on the 4th, a2 and b1 on the 5th.
      location = DataLayer.Create();
      using (ILogicLayerHost host = DataLayer.Open(location))
      {
        ILogicLayer logic = host.Logic;
        DbIntWn work = DataLayer.AddTask(logic, DbIntWn.Null, "Work", container: true);
        alpha = DataLayer.AddTask(logic, work, "Alpha", "al", 10m);
        beta = DataLayer.AddTask(logic, work, "Beta", rate: 20m);
        home = DataLayer.AddTask(logic, DbIntWn.Null, "Home");
        // Home is hidden, which the hidden filter test reads.
        logic.Project.SetHiddenFlag(DataLayer.N(), home, true);
        DataLayer.AddWorkItem(logic, alpha, 4, "a1", 10m, true, "E1");
        DataLayer.AddWorkItem(logic, home, 4, "h1");
        DataLayer.AddWorkItem(logic, alpha, 5, "a2", 10m, true, "E2");
        DataLayer.AddWorkItem(logic, beta, 5, "b1", 20m, false);
      }

      program = new StartedProgram("/db:" + location);
      form = (CyroRoForm)program.Form;

      // The dates as written in the United States, which the window takes as it opens.
      ConfigProxy.General.Regional.DateTimeFormatter = "en-US";
      // A saved Day filter with both ends on the 5th and switched on; Ctrl+Left and Ctrl+Right
      // later step it by one day.
      ConfigProxy.Window.WorkItemsPrv = new CvWindowWorkItems(true)
      {
        AnalysisPeriod = PolicyAnalysisPeriod.Day,
        DateFromVal = Fifth, DateToVal = Fifth, DateFromOn = true, DateToOn = true,
      };
      Ribbon("barButtonItemWorkItems");
      window = form.ActiveMdiChild;
      list = Dialogs.Find<ListView>(window, "lvActivities");
    }

    public void Dispose()
    {
      program.Dispose();
      File.Delete(location);
    }

    private void Ribbon(string button)
    {
      // Calls the private handler named after the ribbon item, with null for the sender and the
      // event arguments. This skips the bar item's own click path.
      typeof(CyroRoForm).GetMethod(button + "_ItemClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[2]);
    }

    /// <summary>
    /// Clicks a ribbon button that opens a dialog, and answers the dialog.
    /// </summary>
    private void Ribbon(string button, Action<Form> answer)
    {
      Dialogs.Answer(() => Ribbon(button), answer);
    }

    /// <summary>
    /// Picks Work / Beta in the task chooser that the dialog's Change button opens.
    /// </summary>
    private static void ChooseBeta(Form dialog)
    {
      // A nested Answer: the chooser opens while the dialog's answer runs, and Dialogs.Answer
      // answers it at its own depth before the outer answer goes on.
      Dialogs.Answer(() => Dialogs.Press(dialog, "Change..."), chooser =>
      {
        TreeNode root = Dialogs.Find<TreeView>(chooser, "tvTasks").Nodes[0];
        // The chooser's root holds the tasks; Work is found by its text, and Beta under it.
        root.TreeView.SelectedNode = root.Nodes.Cast<TreeNode>().Single(n => n.Text == "Work").Nodes.Cast<TreeNode>().Single(n => n.Text == "Beta");
        Dialogs.Press(chooser, "OK");
      });
    }

    private string Description(ListViewItem row)
    {
      // The column is found by its header text, so the check does not depend on column order.
      return row.SubItems[list.Columns.Cast<ColumnHeader>().Single(c => c.Text == "Description").Index].Text;
    }

    private string[] Rows()
    {
      return list.Items.Cast<ListViewItem>().Select(Description).ToArray();
    }

    /// <summary>
    /// Selects the rows of these descriptions, and lets the window's timer total them.
    /// </summary>
    private void Select(params string[] descriptions)
    {
      // A row is selected exactly when its description is given; every other row is deselected.
      foreach (ListViewItem row in list.Items)
        row.Selected = descriptions.Contains(Description(row));
      Pump();
    }

    private static void Pump()
    {
      // About 600 ms of message processing in twelve steps, so timer ticks queued after a
      // selection or typing get to run.
      for (int i = 0; i < 12; i++)
      {
        Application.DoEvents();
        Thread.Sleep(50);
      }
    }

    private void Key(Keys keys)
    {
      // Calls the protected OnKeyDown of the window itself, as if the form had received the key,
      // then lets the list refresh.
      typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { new KeyEventArgs(keys) });
      Pump();
    }

    private string[] Panel()
    {
      // The panel's count, exact duration and exact value for the selected rows.
      return new[] { "lblNumberTasks", "fldDurationExact", "fldValueExact" }.Select(name => Dialogs.Find<Control>(window, name).Text).ToArray();
    }

    private static IDtoTask[] Items(DbIntWn task)
    {
      // Read from the logic layer rather than the list, ordered by start so that Last is the
      // latest by time.
      return ClientCtx.SLogic.WorkItem.EnumerateByTask(task).OrderBy(wi => wi.Started.ValueNative).ToArray();
    }

    private static IDtoTask Item(DbIntWn task, string description)
    {
      return Items(task).Single(wi => wi.Description.ValueNative == description);
    }

    [Fact]
    public void TheWorkItemsWindowListsTheSavedPeriodWithItsTotalsInTheStatusBarAndPanel()
    {
      Assert.Equal(new[] { "a2", "b1" }, Rows().OrderBy(d => d));
      var statusBar = (BarStaticItem)typeof(CyroRoForm).GetField("xStatusBarFiller", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
      // Two items of 1.5 hours make 3:00:00; their values are 1.5 × 10 + 1.5 × 20 = 45.00.
      Assert.Equal("Work items: 2   Duration: 3:00:00 (in quanta 3:00:00)   Value: 45.00 (in quanta 45.00)", statusBar.Caption);
      Select("b1");
      // b1 alone: 1.5 hours at 20 = 30.00.
      Assert.Equal(new[] { "1", "1:30:00", "30.00" }, Panel());
      Select("a2", "b1");
      Assert.Equal(new[] { "2", "3:00:00", "45.00" }, Panel());
    }

    [Fact]
    public void NewWorkItemIsSavedTodayForTheChosenTask()
    {
      Ribbon("barBtnWiNewGeneric", dialog =>
      {
        ChooseBeta(dialog);
        // One digit typed into the hours box, then on to the description (Mono's box kept 0).
        var hours = Dialogs.Find<NumericUpDown>(dialog, "tbDurHours");
        hours.Focus();
        hours.Text = "2";
        Dialogs.Find<TextBox>(dialog, "tbDescription").Focus();
        Dialogs.Find<TextBox>(dialog, "tbDescription").Text = "b2";
        // A rate that is not a number keeps the dialog open and sets the rate error beside the
        // per-hour label. Clearing the rate lets OK save.
        Dialogs.Find<TextBox>(dialog, "tbRate").Text = "abc";
        Dialogs.Press(dialog, "OK");
        var errors = (ErrorProvider)dialog.GetType().GetField("activityErrorProvider", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
        Assert.Equal("Activity rate number out of 0 and 9999.99.", errors.GetError(Dialogs.Find<Control>(dialog, "lblPerHour")));
        Dialogs.Find<TextBox>(dialog, "tbRate").Text = "";
        Dialogs.Press(dialog, "OK");
      });
      IDtoTask created = Item(beta, "b2");
      // The generic command saves the item today, two hours long.
      Assert.Equal(DateTime.Today, created.Started.ValueNative.Date);
      Assert.Equal(TimeSpan.FromHours(2), created.Finished - created.Started);

      // By date on the selected item's day, and continuously from its end.
      foreach (string command in new[] { "ByDate", "Cont" })
      {
        // Both commands read the selected b1: ByDate takes its day, and Cont takes its end at
        // 10:30.
        Select("b1");
        Ribbon("barBtnWiNew" + command, dialog =>
        {
          ChooseBeta(dialog);
          Dialogs.Find<NumericUpDown>(dialog, "tbDurMinutes").Value = 30;
          Dialogs.Find<TextBox>(dialog, "tbDescription").Text = command;
          Dialogs.Press(dialog, "OK");
        });
      }
      Assert.Equal(Fifth, Item(beta, "ByDate").Started.ValueNative.Date);
      Assert.Contains("ByDate", Rows());
      IDtoTask continued = Item(beta, "Cont");
      // b1 ends at 10:30 on the 5th, so the 30 minutes run on to 11:00.
      Assert.Equal(new[] { Fifth.AddHours(10.5), Fifth.AddHours(11) }, new[] { continued.Started.ValueNative, continued.Finished.ValueNative });
    }

    [Fact]
    public void DuplicateCopiesTheSelectedItem()
    {
      // For today: the same hours today, out of the listed day.
      Select("a2");
      // Today's copy keeps 9:00 to 10:30, the description, rate, invoiced and evidence; only the
      // date changes.
      Ribbon("barBtnWiDuplicateToday", dialog => Dialogs.Press(dialog, "OK"));
      IDtoTask copy = Items(alpha).Last();
      Assert.Equal(new object[] { "a2", DateTime.Today.AddHours(9), DateTime.Today.AddHours(10.5), 10m, true, "E2" },
        new object[] { copy.Description.ValueNative, copy.Started.ValueNative, copy.Finished.ValueNative, copy.Rate.ValueNative, copy.Invoiced.ValueNative, copy.Evidence.ValueNative });

      Select("a2");
      Ribbon("barBtnWiDuplicate", dialog => Dialogs.Press(dialog, "OK"));
      IDtoTask[] copies = Items(alpha).Where(wi => wi.Description.ValueNative == "a2" && wi.Started.ValueNative.Date == Fifth).ToArray();
      Assert.Equal(2, copies.Length);
      Assert.NotEqual(copies[0].Id, copies[1].Id);
      // The two items on the 5th agree in every compared field and differ only in their ids.
      Assert.Single(copies.Select(wi => Tuple.Create(wi.Started.ValueNative, wi.Finished.ValueNative, wi.Rate.ValueNative, wi.Invoiced.ValueNative, wi.Evidence.ValueNative)).Distinct());
    }

    [Fact]
    public void ModifyChangesOneItemInTheFullDialogAndSeveralInTheBulkDialog()
    {
      Select("a2");
      Ribbon("barBtnWiModify", dialog =>
      {
        // Only the hours change; a2's 30 minutes stay, giving 2 hours 30 minutes.
        Dialogs.Find<NumericUpDown>(dialog, "tbDurHours").Value = 2;
        Dialogs.Find<TextBox>(dialog, "tbDescription").Text = "a2 longer";
        Dialogs.Press(dialog, "OK");
      });
      IDtoTask changed = Item(alpha, "a2 longer");
      Assert.Equal(TimeSpan.FromHours(2.5), changed.Finished - changed.Started);

      Select("a2 longer", "b1");
      Ribbon("barBtnWiModify", dialog =>
      {
        // Two selected rows open the bulk dialog, which shows their count.
        Assert.Equal("2", Dialogs.Find<TextBox>(dialog, "tbInfoNumber").Text);
        Dialogs.Find<CheckBox>(dialog, "chkChangeDesc").Checked = true;
        Dialogs.Find<TextBox>(dialog, "tbDescription").Text = "bulk";
        Dialogs.Find<RadioButton>(dialog, "radioSet").Checked = true;
        Dialogs.Find<TextBox>(dialog, "tbRate").Text = "5";
        Dialogs.Press(dialog, "Save");
      });
      Assert.Equal(new[] { "bulk", "bulk" }, Rows());
      // The rate is set on both items. Invoiced was left alone, so a2 stays invoiced and b1 does
      // not.
      Assert.Equal(new object[] { 5m, 5m, true, false }, new object[] { Item(alpha, "bulk").Rate.ValueNative, Item(beta, "bulk").Rate.ValueNative,
        Item(alpha, "bulk").Invoiced.ValueNative, Item(beta, "bulk").Invoiced.ValueNative });

      // A rate typed and then not used keeps nothing from being saved.
      Select("bulk");
      // "bulk" matches both rows. The bad rate is typed but No action is then chosen, so only the
      // description changes. If Save leaves the dialog open, the answer closes it so the test
      // cannot hang.
      Ribbon("barBtnWiModify", dialog =>
      {
        Dialogs.Find<CheckBox>(dialog, "chkChangeDesc").Checked = true;
        Dialogs.Find<TextBox>(dialog, "tbDescription").Text = "kept rate";
        Dialogs.Find<RadioButton>(dialog, "radioSet").Checked = true;
        Dialogs.Find<TextBox>(dialog, "tbRate").Text = "x";
        Dialogs.Find<RadioButton>(dialog, "radioNoAction").Checked = true;
        Dialogs.Press(dialog, "Save");
        if (dialog.Visible) dialog.Close();
      });
      Assert.Equal(new[] { "kept rate", "kept rate" }, Rows());
    }

    [Fact]
    public void DeleteAsksAsTheSettingsSayAndTheTotalsFollow()
    {
      Select("b1");
      // Under the default confirmation setting, Delete asks first; Don't delete leaves b1 in the
      // store.
      Ribbon("barBtnWiDelete", dialog => Dialogs.Press(dialog, "Don't delete"));
      Assert.Single(Items(beta));
      Ribbon("barBtnWiDelete", dialog => Dialogs.Press(dialog, "Delete"));
      Assert.Empty(Items(beta));
      // The list and the panel refresh on the window's timer. With nothing selected, the value
      // field is empty.
      Pump();
      Assert.Equal(new[] { "a2" }, Rows());
      Assert.Equal(new[] { "0", "0:00:00", "" }, Panel());

      // With NeverAsk no window opens, so the handler is called without answers.
      ConfigProxy.Confirmations.DeleteWorkItem = PolicyDeleteWorkItem.NeverAsk;
      Select("a2");
      Ribbon("barBtnWiDelete");
      // a1 is on the 4th, was never listed, and stays.
      Assert.Equal(new[] { "a1" }, Items(alpha).Select(wi => wi.Description.ValueNative));
      Assert.Empty(Rows());
    }

    [Fact]
    public void StartTheSameTaskCopiesWhatThePoliciesSay()
    {
      // Continuously: where the last item ends.
      Select("b1");
      // The job starts at b1's end, 10:30 on the 5th, and is cancelled before the next start.
      Ribbon("barBtnWiStartSameTaskCont");
      IDtoRunning job = ClientCtx.VJob.QrJob;
      Assert.Equal(new object[] { beta, Fifth.AddHours(10.5) }, new object[] { job.ProjectId, job.Started.ValueNative });
      StandardOperations.Running.Cancel(true);

      Select("a2");
      Ribbon("barBtnWiStartSameTask");
      job = ClientCtx.VJob.QrJob;
      Assert.True(job.IsRunning());
      // The plain start copies the task, description and rate from a2, leaves evidence and
      // invoiced null, and starts now.
      Assert.Equal(new object[] { alpha, "a2", true, 10m, true },
        new object[] { job.ProjectId, job.Description.ValueNative, job.Evidence.IsNull, job.Rate.ValueNative, job.Invoiced.IsNull });
      Assert.True(DateTime.Now - job.Started.ValueNative < TimeSpan.FromMinutes(1));
    }

    [Fact]
    public void WorkItemsAreCopiedWithTheColumnsAndRangeChosenInTheDialog()
    {
      // All listed items, with the header, of the task path, start, rate and invoiced columns.
      Ribbon("barBtnWiClipboard", dialog =>
      {
        // Sets every column check box in the group, so only the four named ones are on.
        Dialogs.Find<RadioButton>(dialog, "radioAll").Checked = true;
        Dialogs.Find<RadioButton>(dialog, "radioHeader").Checked = true;
        foreach (CheckEdit check in Dialogs.Find<Control>(dialog, "gbColumns").Controls.OfType<CheckEdit>())
          check.Checked = new[] { "chkTaskPath", "chkStarted", "chkRate", "chkInvoiced" }.Contains(check.Name);
        ((IButtonControl)dialog.AcceptButton).PerformClick();
      });
      var mask = WorkItemCopyToClipboard.AllItems | WorkItemCopyToClipboard.IncludeHeader | WorkItemCopyToClipboard.ColumnTaskPath
        | WorkItemCopyToClipboard.ColumnStarted | WorkItemCopyToClipboard.ColumnRate | WorkItemCopyToClipboard.ColumnInvoiced;
      // The dialog's choices are saved as one flag set.
      Assert.Equal(mask, ConfigProxy.Operations.ClipboardCls);
      string[] lines = Clipboard.GetText().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
      Assert.Equal("task path\tstarted\tr\tinvoiced", lines[0]);
      // The data lines are sorted, so the check does not rest on the list's order.
      Assert.Equal(new[] { "Work / Alpha\t3/5/2024 9:00:00 AM\t10.00\tYep", "Work / Beta\t3/5/2024 9:00:00 AM\t20.00\tNo" }, lines.Skip(1).OrderBy(l => l, StringComparer.Ordinal));

      // The dialog opens on the saved choice; only the range changes, to the selected item.
      Select("b1");
      Ribbon("barBtnWiClipboard", dialog =>
      {
        Dialogs.Find<RadioButton>(dialog, "radioSelected").Checked = true;
        ((IButtonControl)dialog.AcceptButton).PerformClick();
      });
      // Reopened, the dialog keeps the columns and the header; swapping AllItems for SelectedOnly
      // is the only change.
      Assert.Equal((mask & ~WorkItemCopyToClipboard.AllItems) | WorkItemCopyToClipboard.SelectedOnly, ConfigProxy.Operations.ClipboardCls);
      // Only b1's line follows the header, and each line ends in a newline.
      Assert.Equal(lines[0] + Environment.NewLine + "Work / Beta\t3/5/2024 9:00:00 AM\t20.00\tNo" + Environment.NewLine, Clipboard.GetText());
    }

    [Fact]
    public void FiltersPeriodKeysAndResetChooseTheListedItems()
    {
      // Ctrl+Left moves the one-day period back to the 4th, which lists a1 and h1.
      Key(Keys.Control | Keys.Left);
      Assert.Equal(new[] { "a1", "h1" }, Rows().OrderBy(d => d));
      Dialogs.Find<ComboBox>(window, "cmbFilterHidden").SelectedIndex = (int)FilterByHidden.Visible;
      Assert.Equal(new[] { "a1" }, Rows());
      Dialogs.Find<ComboBox>(window, "cmbFilterHidden").SelectedIndex = (int)FilterByHidden.Hidden;
      Assert.Equal(new[] { "h1" }, Rows());
      // Ctrl+Right returns to the 5th, where no item is hidden, so the Hidden filter leaves the
      // list empty.
      Key(Keys.Control | Keys.Right);
      Assert.Empty(Rows());

      // Ctrl+R keeps the list empty; Ctrl+Shift+R then lists all four items of both days.
      Key(Keys.Control | Keys.R);
      Assert.Empty(Rows());
      Key(Keys.Control | Keys.Shift | Keys.R);
      Assert.Equal(4, Rows().Length);
      Dialogs.Find<ComboBox>(window, "cmbFilterInvoiced").SelectedIndex = (int)FilterByInvoiced.Invoiced;
      Assert.Equal(new[] { "a1", "a2" }, Rows().OrderBy(d => d));
      // Lower-case e2 finds a2's evidence E2. The text filter applies once the pump has run.
      Dialogs.Find<TextBox>(window, "tbFilterByEvidence").Text = "e2";
      Pump();
      Assert.Equal(new[] { "a2" }, Rows());

      Key(Keys.Control | Keys.Shift | Keys.R);
      Dialogs.Find<CheckBox>(window, "chkSortByName").Checked = true;
      // Sorting by name puts Home's h1 first, then Alpha's a1 and a2, then Beta's b1.
      Assert.Equal(new[] { "h1", "a1", "a2", "b1" }, Rows());
    }
  }
}
