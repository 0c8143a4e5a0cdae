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
    private static readonly DateTime Fifth = new DateTime(2024, 3, 5);
    private readonly string location;
    private readonly StartedProgram program;
    private readonly CyroRoForm form;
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
        logic.Project.SetHiddenFlag(DataLayer.N(), home, true);
        DataLayer.AddWorkItem(logic, alpha, 4, "a1", 10m, true, "E1");
        DataLayer.AddWorkItem(logic, home, 4, "h1");
        DataLayer.AddWorkItem(logic, alpha, 5, "a2", 10m, true, "E2");
        DataLayer.AddWorkItem(logic, beta, 5, "b1", 20m, false);
      }

      program = new StartedProgram("/db:" + location);
      form = (CyroRoForm)program.Form;

      ConfigProxy.Window.WorkItemsPrv = new CvWindowWorkItems(true)
      {
        AnalysisPeriod = PolicyAnalysisPeriod.Day,
        DateFromVal = Fifth, DateToVal = Fifth, DateFromOn = true, DateToOn = true,
      };
      Ribbon("barButtonItemWorkItems");
      window = form.ActiveMdiChild;
      list = Find<ListView>(window, "lvActivities");
    }

    public void Dispose()
    {
      program.Dispose();
      File.Delete(location);
    }

    private void Ribbon(string button)
    {
      typeof(CyroRoForm).GetMethod(button + "_ItemClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[2]);
    }

    /// <summary>
    /// Clicks a ribbon button that opens a dialog, and answers the dialog.
    /// </summary>
    private void Ribbon(string button, Action<Form> answer)
    {
      BuilderServices.WithModal<object>(() => { Ribbon(button); return null; }, answer);
    }

    private static T Find<T>(Control parent, string name) where T : Control
    {
      return (T)parent.Controls.Find(name, true).Single();
    }

    private static void Press(Form dialog, string text)
    {
      BuilderServices.Buttons(dialog).Single(b => b.Text == text).PerformClick();
    }

    /// <summary>
    /// Picks Work / Beta in the task chooser that the dialog's Change button opens.
    /// </summary>
    private static void ChooseBeta(Form dialog)
    {
      BuilderServices.WithModal<object>(() => { Press(dialog, "Change..."); return null; }, chooser =>
      {
        TreeNode root = Find<TreeView>(chooser, "tvTasks").Nodes[0];
        root.TreeView.SelectedNode = root.Nodes.Cast<TreeNode>().Single(n => n.Text == "Work").Nodes.Cast<TreeNode>().Single(n => n.Text == "Beta");
        Press(chooser, "OK");
      });
    }

    private string Description(ListViewItem row)
    {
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
      foreach (ListViewItem row in list.Items)
        row.Selected = descriptions.Contains(Description(row));
      Pump();
    }

    private static void Pump()
    {
      for (int i = 0; i < 12; i++)
      {
        Application.DoEvents();
        Thread.Sleep(50);
      }
    }

    private void Key(Keys keys)
    {
      typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { new KeyEventArgs(keys) });
      Pump();
    }

    private string[] Panel()
    {
      return new[] { "lblNumberTasks", "fldDurationExact", "fldValueExact" }.Select(name => Find<Control>(window, name).Text).ToArray();
    }

    private static IDtoTask[] Items(DbIntWn task)
    {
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
      Assert.Equal("Work items: 2   Duration: 3:00:00 (in quanta 3:00:00)   Value: 45.00 (in quanta 45.00)", statusBar.Caption);
      Select("b1");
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
        Find<NumericUpDown>(dialog, "tbDurHours").Value = 2;
        Find<TextBox>(dialog, "tbDescription").Text = "b2";
        Find<TextBox>(dialog, "tbRate").Text = "abc";
        Press(dialog, "OK");
        var errors = (ErrorProvider)dialog.GetType().GetField("activityErrorProvider", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
        Assert.Equal("Activity rate number out of 0 and 9999.99.", errors.GetError(Find<Control>(dialog, "lblPerHour")));
        Find<TextBox>(dialog, "tbRate").Text = "";
        Press(dialog, "OK");
      });
      IDtoTask created = Item(beta, "b2");
      Assert.Equal(DateTime.Today, created.Started.ValueNative.Date);
      Assert.Equal(TimeSpan.FromHours(2), created.Finished - created.Started);
    }

    [Fact]
    public void NewWorkItemOnTheDateOfTheSelectedItem()
    {
      Select("b1");
      Ribbon("barBtnWiNewByDate", dialog =>
      {
        ChooseBeta(dialog);
        Find<NumericUpDown>(dialog, "tbDurMinutes").Value = 10;
        Find<TextBox>(dialog, "tbDescription").Text = "b2";
        Press(dialog, "OK");
      });
      IDtoTask created = Item(beta, "b2");
      Assert.Equal(Fifth, created.Started.ValueNative.Date);
      Assert.Contains("b2", Rows());
    }

    [Fact]
    public void NewContinuousWorkItemStartsWhereTheSelectedOneEnds()
    {
      Select("b1");
      Ribbon("barBtnWiNewCont", dialog =>
      {
        ChooseBeta(dialog);
        Find<NumericUpDown>(dialog, "tbDurMinutes").Value = 30;
        Press(dialog, "OK");
      });
      IDtoTask created = Items(beta).Last();
      Assert.Equal(new[] { Fifth.AddHours(10.5), Fifth.AddHours(11) }, new[] { created.Started.ValueNative, created.Finished.ValueNative });
    }

    [Fact]
    public void DuplicateCopiesTheSelectedItem()
    {
      Select("a2");
      Ribbon("barBtnWiDuplicate", dialog => Press(dialog, "OK"));
      IDtoTask[] copies = Items(alpha).Where(wi => wi.Description.ValueNative == "a2").ToArray();
      Assert.Equal(2, copies.Length);
      Assert.NotEqual(copies[0].Id, copies[1].Id);
      Assert.Single(copies.Select(wi => Tuple.Create(wi.Started.ValueNative, wi.Finished.ValueNative, wi.Rate.ValueNative, wi.Invoiced.ValueNative, wi.Evidence.ValueNative)).Distinct());
    }

    [Fact]
    public void DuplicateForTodayCopiesTheSelectedItemToToday()
    {
      Select("a2");
      Ribbon("barBtnWiDuplicateToday", dialog => Press(dialog, "OK"));
      IDtoTask copy = Items(alpha).Last();
      Assert.Equal(new object[] { "a2", DateTime.Today.AddHours(9), DateTime.Today.AddHours(10.5), 10m, true, "E2" },
        new object[] { copy.Description.ValueNative, copy.Started.ValueNative, copy.Finished.ValueNative, copy.Rate.ValueNative, copy.Invoiced.ValueNative, copy.Evidence.ValueNative });
    }

    [Fact]
    public void ModifyChangesOneItemInTheFullDialogAndSeveralInTheBulkDialog()
    {
      Select("a2");
      Ribbon("barBtnWiModify", dialog =>
      {
        Find<NumericUpDown>(dialog, "tbDurHours").Value = 2;
        Find<TextBox>(dialog, "tbDescription").Text = "a2 longer";
        Press(dialog, "OK");
      });
      IDtoTask changed = Item(alpha, "a2 longer");
      Assert.Equal(TimeSpan.FromHours(2.5), changed.Finished - changed.Started);

      Select("a2 longer", "b1");
      Ribbon("barBtnWiModify", dialog =>
      {
        Assert.Equal("2", Find<TextBox>(dialog, "tbInfoNumber").Text);
        Find<CheckBox>(dialog, "chkChangeDesc").Checked = true;
        Find<TextBox>(dialog, "tbDescription").Text = "bulk";
        Find<RadioButton>(dialog, "radioSet").Checked = true;
        Find<TextBox>(dialog, "tbRate").Text = "5";
        Press(dialog, "Save");
      });
      Assert.Equal(new[] { "bulk", "bulk" }, Rows());
      Assert.Equal(new object[] { 5m, 5m, true, false }, new object[] { Item(alpha, "bulk").Rate.ValueNative, Item(beta, "bulk").Rate.ValueNative,
        Item(alpha, "bulk").Invoiced.ValueNative, Item(beta, "bulk").Invoiced.ValueNative });
    }

    [Fact]
    public void DeleteAsksAsTheSettingsSayAndTheTotalsFollow()
    {
      Select("b1");
      Ribbon("barBtnWiDelete", dialog => Press(dialog, "Don't delete"));
      Assert.Single(Items(beta));
      Ribbon("barBtnWiDelete", dialog => Press(dialog, "Delete"));
      Assert.Empty(Items(beta));
      Pump();
      Assert.Equal(new[] { "a2" }, Rows());
      Assert.Equal(new[] { "0", "0:00:00", "" }, Panel());

      ConfigProxy.Confirmations.DeleteWorkItem = PolicyDeleteWorkItem.NeverAsk;
      Select("a2");
      Ribbon("barBtnWiDelete");
      Assert.Equal(new[] { "a1" }, Items(alpha).Select(wi => wi.Description.ValueNative));
      Assert.Empty(Rows());
    }

    [Fact]
    public void StartTheSameTaskCopiesWhatThePoliciesSay()
    {
      Select("a2");
      Ribbon("barBtnWiStartSameTask");
      IDtoRunning job = ClientCtx.VJob.QrJob;
      Assert.True(job.IsRunning());
      Assert.Equal(new object[] { alpha, "a2", true, 10m, true },
        new object[] { job.ProjectId, job.Description.ValueNative, job.Evidence.IsNull, job.Rate.ValueNative, job.Invoiced.IsNull });
      Assert.True(DateTime.Now - job.Started.ValueNative < TimeSpan.FromMinutes(1));
    }

    [Fact]
    public void StartTheSameTaskContinuouslyStartsWhereTheLastItemEnds()
    {
      Select("b1");
      Ribbon("barBtnWiStartSameTaskCont");
      IDtoRunning job = ClientCtx.VJob.QrJob;
      Assert.Equal(new object[] { beta, Fifth.AddHours(10.5) }, new object[] { job.ProjectId, job.Started.ValueNative });
    }

    [Fact]
    public void FiltersPeriodKeysAndResetChooseTheListedItems()
    {
      Key(Keys.Control | Keys.Left);
      Assert.Equal(new[] { "a1", "h1" }, Rows().OrderBy(d => d));
      Find<ComboBox>(window, "cmbFilterHidden").SelectedIndex = (int)FilterByHidden.Visible;
      Assert.Equal(new[] { "a1" }, Rows());
      Find<ComboBox>(window, "cmbFilterHidden").SelectedIndex = (int)FilterByHidden.Hidden;
      Assert.Equal(new[] { "h1" }, Rows());
      Key(Keys.Control | Keys.Right);
      Assert.Empty(Rows());

      Key(Keys.Control | Keys.R);
      Assert.Empty(Rows());
      Key(Keys.Control | Keys.Shift | Keys.R);
      Assert.Equal(4, Rows().Length);
      Find<ComboBox>(window, "cmbFilterInvoiced").SelectedIndex = (int)FilterByInvoiced.Invoiced;
      Assert.Equal(new[] { "a1", "a2" }, Rows().OrderBy(d => d));
      Find<TextBox>(window, "tbFilterByEvidence").Text = "e2";
      Pump();
      Assert.Equal(new[] { "a2" }, Rows());

      Key(Keys.Control | Keys.Shift | Keys.R);
      Find<CheckBox>(window, "chkSortByName").Checked = true;
      Assert.Equal(new[] { "h1", "a1", "a2", "b1" }, Rows());
    }
  }
}
