/*
 * Tests the CSV export on a database that the constructor seeds through the data layer directly,
 * before the services, CoreCtx and ClientCtx are set up and the link opened, as in the client test
 * class. Export stores the settings in ConfigProxy.Export.LastCls and builds the non-public
 * ExportDataOpCls by reflection with a temporary file and the chosen columns. It then runs Execute
 * and returns the file's lines, deleting the file afterwards. The regional formatters are set to
 * en-US, so the dates and amounts in the expected lines come out in a fixed form.
 */
using System;
using System.IO;
using System.Reflection;
using Belsavo.Apps.Defs.UI;
using CyroRo.Apps;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Export;
using CyroRo.Apps.OldAssembly.Export;
using CyroRo.Server;
using Soldetix.Auriga.App.Services;
using UnitInitializer = Soldetix.Auriga.App.Services.UnitInitializer;
using Soldetix.Auriga.Db.Types;
using Xunit;

namespace ObvaVia.Tests
{
  /// <summary>
  /// 004's jobs on a database made by the data layer and opened through ClientCtx's server link,
  /// with CoreCtx holding the settings, as the program joins them.
  /// </summary>
  [Collection("WinForms")]
  public class Apps004Tests : IDisposable
  {
    private readonly IServiceManager manager;
    private readonly string location;
    /// <summary>
    /// Ids of the two Work tasks that the first export selects.
    /// </summary>
    private readonly DbIntWn alpha, beta;

    public Apps004Tests()
    {
      // Work (container) / Alpha (rate 10, "al"), Work / Beta (rate 20), Home; work items of
      // 1.5 hours at 9:00 in March 2024.
      location = DataLayer.Create();
      // The seeding host is disposed before ClientCtx opens the same file; a database held open
      // elsewhere is refused.
      using (ILogicLayerHost host = DataLayer.Open(location))
      {
        ILogicLayer logic = host.Logic;
        DbIntWn work = DataLayer.AddTask(logic, DbIntWn.Null, "Work", container: true);
        alpha = DataLayer.AddTask(logic, work, "Alpha", "al", 10m);
        beta = DataLayer.AddTask(logic, work, "Beta", rate: 20m);
        DbIntWn home = DataLayer.AddTask(logic, DbIntWn.Null, "Home");
        // Days 4, 5 and 20 at Alpha's rate; the 20th lies outside the 4–5 March period. The first
        // item is invoiced, has a quoted description and has evidence.
        DataLayer.AddWorkItem(logic, alpha, 4, "a \"1\"", 10m, true, "E1");
        DataLayer.AddWorkItem(logic, alpha, 5, "a2", 10m);
        DataLayer.AddWorkItem(logic, alpha, 20, "a3", 10m);
        // Beta's item is marked not invoiced; Home's item has no rate.
        DataLayer.AddWorkItem(logic, beta, 5, "b1", 20m, false);
        DataLayer.AddWorkItem(logic, home, 4, "h1");
      }

      Soldetix.Auriga.Bs.Tools.AppInfo.Ptr.Init("ObvaVia", new string[0]);
      var monitor = UnitFactory.GetMonitor();
      var register = UnitFactory.GetServiceRegister(monitor);
      register.Register<IEntryAssemblyInfo>(new AppCoreTests.RunningVersion());
      register.Register<IOnIdle>(UnitFactory.GetOnIdle());
      Soldetix.Auriga.App.WinForms.UnitInitializer.Initialize(register);
      manager = UnitFactory.GetServiceManager(register, monitor);
      UnitInitializer.UninitializeStatics();
      UnitInitializer.InitializeStatics(manager);
      CoreCtx.Initialize();
      // en-US gives the M/d/yyyy h:mm:ss AM dates and dot decimals in the expected rows.
      ConfigProxy.General.Regional.DateTimeFormatter = "en-US";
      ConfigProxy.General.Regional.CurrencyFormatter = "en-US";
      ClientCtx.Initialize();
      ClientCtx.SLink.OpenLink(location, null);
    }

    public void Dispose()
    {
      ClientCtx.SLink.CloseLink();
      ClientCtx.Dispose();
      CoreCtx.Uninitialize();
      UnitInitializer.UninitializeStatics();
      manager.Dispose();
      Directory.Delete(LocationManager.UserAppFolder, true);
      File.Delete(location);
    }

    /// <summary>
    /// Runs the export processor as the wizard's Finish does, on the settings it saved.
    /// </summary>
    private static string[] Export(CvExportCls settings, ExportColumnsCls columns)
    {
      ConfigProxy.Export.LastCls = settings;
      string file = DataLayer.NewFile(".csv");
      // The processor type is looked up by name in the assembly of ExportColumnsCls and built
      // through its non-public instance constructor from a null first argument, the file and the
      // columns.
      Type type = typeof(ExportColumnsCls).Assembly.GetType("CyroRo.Apps.OldAssembly.Export.ExportDataOpCls");
      object op = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { null, file, columns }, null);
      try
      {
        // Execute is called through reflection, so any exception it throws reaches the caller
        // wrapped in TargetInvocationException.
        type.GetMethod("Execute").Invoke(op, null);
        return File.ReadAllLines(file);
      }
      finally
      {
        // The file is deleted whether Execute finished or threw.
        File.Delete(file);
      }
    }

    [Fact]
    public void ExportWritesTheRowsOfThePeriodForTheChosenTasks()
    {
      // The period covers 4 and 5 March, so Alpha's item of the 20th is left out, and Home is not
      // among the selected tasks.
      var settings = new CvExportCls
      {
        ExportedTasks = StxExportedTasks.Selected,
        TaskSelection = new[] { alpha, beta },
        ExportedWorkItems = StxExportedWorkItems.Individual,
        TimePeriodFromEx = new DateTime(2024, 3, 4),
        TimePeriodToEx = new DateTime(2024, 3, 5),
        ExportedDurationFmt = StxExportedDurationFormatting.Hours,
        ExportedOutputFmt = StxExportedOutputFormatting.SeparatorComma,
        FilterByInvoiced = FilterByInvoiced.NoFiltering,
        ExportHeaderRow = true,
      };
      ExportColumnsCls individual = ExportColumnsCls.TaskName | ExportColumnsCls.ProjectNickname | ExportColumnsCls.ActivityStart | ExportColumnsCls.ActivityEnd
        | ExportColumnsCls.ActivityDuration | ExportColumnsCls.ActivityValue | ExportColumnsCls.ActivityInvoiced | ExportColumnsCls.ActivityDescription;
      // Each 1.5-hour item gives a duration of 1.5 and a value of rate × 1.5: 10 × 1.5 = 15.00 for
      // Alpha and 20 × 1.5 = 30.00 for Beta. The quotes inside a "1" are doubled.
      Assert.Equal(new[]
      {
        "\"Task name\",\"Project nickname\",\"Activity start\",\"Activity end\",\"Activity duration\",\"Activity value\",\"Activity invoiced\",\"Activity description\"",
        "\"Work / Alpha\",\"al\",\"3/4/2024 9:00:00 AM\",\"3/4/2024 10:30:00 AM\",\"1.5\",\"15.00\",\"Invoiced yes\",\"a \"\"1\"\"\"",
        "\"Work / Alpha\",\"al\",\"3/5/2024 9:00:00 AM\",\"3/5/2024 10:30:00 AM\",\"1.5\",\"15.00\",\"Invoiced null\",\"a2\"",
        "\"Work / Beta\",\"\",\"3/5/2024 9:00:00 AM\",\"3/5/2024 10:30:00 AM\",\"1.5\",\"30.00\",\"Invoiced no\",\"b1\"",
      }, Export(settings, individual));

      // All tasks, one summary row for each task with work in the period, minutes, semicolons.
      settings.ExportedTasks = StxExportedTasks.All;
      settings.TaskSelection = null;
      settings.ExportedWorkItems = StxExportedWorkItems.Summary;
      settings.ExportedDurationFmt = StxExportedDurationFormatting.Minutes;
      settings.ExportedOutputFmt = StxExportedOutputFormatting.SeparatorSemicolon;
      settings.ExportHeaderRow = false;
      // Summary rows add up per task: Alpha's two items in the period give 2 sessions, 90 + 90 =
      // 180 minutes and 15 + 15 = 30.00; Home has no rate and gives 0.00.
      Assert.Equal(new[]
      {
        "\"Work / Alpha\";2;\"180\";\"30.00\"",
        "\"Work / Beta\";1;\"90\";\"30.00\"",
        "\"Home\";1;\"90\";\"0.00\"",
      }, Export(settings, ExportColumnsCls.TaskName | ExportColumnsCls.SessionCount | ExportColumnsCls.ActivityDuration | ExportColumnsCls.ActivityValue));

      // A column that a summary row cannot hold stops the export and leaves no file.
      Assert.IsType<InvalidOperationException>(Assert.Throws<TargetInvocationException>(() => Export(settings, ExportColumnsCls.TaskName | ExportColumnsCls.ActivityRate)).InnerException);
    }
  }
}
