/*
 * Tests the core context from the outside: settings written, shut down and read back, damaged
 * settings files and their reports, change events held by a lock, culture and duration formatting,
 * rounding of duration values, and the info and restart centers with their change counts. The
 * constructor and Dispose form each test's fixture. Dispose undoes the constructor's steps in
 * reverse, and many asserts count events or messages from zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Belsavo.Apps.Defs.UI;
using CyroRo.Apps;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.Db.Types;
using Xunit;
using Fmt = CyroRo.Apps.FormattingCenter;

namespace ObvaVia.Tests
{
  /// <summary>
  /// CoreCtx is static: each test builds a fresh one, with no settings files, on its own ServiceHub
  /// (the program's entry assembly, which the update center reads, is given by RunningVersion). It
  /// shares the "WinForms" collection with the other tests that set ServiceHub, so they take turns.
  /// </summary>
  [Collection("WinForms")]
  public class AppCoreTests : IDisposable
  {
    private readonly IServiceManager manager;

    public AppCoreTests()
    {
      // Removes the folder and everything in it before anything is initialized, so LoadSettings
      // below finds no files.
      if (Directory.Exists(LocationManager.UserAppFolder))
        Directory.Delete(LocationManager.UserAppFolder, true);

      var monitor = UnitFactory.GetMonitor();
      var register = UnitFactory.GetServiceRegister(monitor);
      register.Register<IEntryAssemblyInfo>(new RunningVersion());
      register.Register<IOnIdle>(UnitFactory.GetOnIdle());
      manager = UnitFactory.GetServiceManager(register, monitor);
      // Clears the statics left by the previous test before they are bound to this test's service
      // manager.
      UnitInitializer.UninitializeStatics();
      UnitInitializer.InitializeStatics(manager);
      CoreCtx.Initialize();
    }

    public void Dispose()
    {
      CoreCtx.Uninitialize();
      UnitInitializer.UninitializeStatics();
      manager.Dispose();
      Directory.Delete(LocationManager.UserAppFolder, true);
    }

    [Fact]
    public void UserVirtualAndDatabaseSettingsAreWrittenAndReadBack()
    {
      CoreCtx.LoadSettings(null);
      ConfigProxy.General.Regional.DateTimeFormatter = "de-DE";
      ConfigProxy.General.Fmt.FmtDurationTasks = new CvDurationFmt(false, true, 7.5m);
      ConfigProxy.Database.RecentDbsClassic.AddPath("/data/a.sdf");
      ConfigProxy.Window.WorkItemsClmWidth.UpdateColumnWidths(new[] { Tuple.Create(WiColumnId.Rate, (ushort)77) });
      var tasks = new CvWindowTasks(new DateTime(2024, 1, 2), DbDateWn.Null, FilterByHidden.Hidden, FilterByInvoiced.Invoiceable, 2);
      tasks.TreeMap.Deserialize(5, new List<DbIntWn> { 1, 2 });
      ConfigProxy.Window.TasksPrv = tasks;
      // The quotes, parentheses, comma and brackets check that the filter text survives
      // serialization unchanged.
      ConfigProxy.Window.WorkItemsPrv = new CvWindowWorkItems(true) { FilterComment = "a \"b\" (c), [d]" };
      var databaseXml = new StringBuilder();
      // A null result is success; the XML goes into the StringBuilder, not to a file.
      Assert.Null(ConfigProxy.Methods.SaveDatabaseConfiguration(databaseXml));
      Assert.False(ConfigProxy.Methods.DatabaseConfigurationNeedsSave());
      // Nothing saves the user or window settings before this, so the values read back below
      // depend on what this shutdown writes to the settings files.
      CoreCtx.Uninitialize();

      CoreCtx.Initialize();
      CoreCtx.LoadSettings(null);
      Assert.Null(ConfigProxy.Methods.LoadDatabaseConfiguration(databaseXml.ToString()));
      // Now that the files exist, loading reports nothing, unlike the two warnings a load with no
      // files gives in the next test.
      Assert.Equal(0, CoreCtx.Infos.TotalMessages);
      Assert.Equal("de-DE", ConfigProxy.General.Regional.DateTimeFormatter);
      Assert.Equal(new CvDurationFmt(false, true, 7.5m), ConfigProxy.General.Fmt.FmtDurationTasks);
      Assert.Equal("/data/a.sdf", ConfigProxy.Database.RecentDbsClassic[0]);
      Assert.Equal(77, ConfigProxy.Window.WorkItemsClmWidth.GetWidth(WiColumnId.Rate));
      // A column whose width was never set reads back as ushort.MaxValue, not 0.
      Assert.Equal(ushort.MaxValue, ConfigProxy.Window.WorkItemsClmWidth.GetWidth(WiColumnId.Project));
      Assert.True(ConfigProxy.Window.TasksPrv.Equals(tasks));
      // The expanded nodes are the list given to Deserialize above; the first argument, 5, is not
      // among them.
      Assert.Equal(new DbIntWn[] { 1, 2 }, ConfigProxy.Window.TasksPrv.TreeMap.ExpandedNodes);
      Assert.Equal("a \"b\" (c), [d]", ConfigProxy.Window.WorkItemsPrv.FilterComment);
      // The job pad window was never set, so it does not come back as valid.
      Assert.False(ConfigProxy.Window.JobPad.IsValid);
    }

    [Fact]
    public void MissingOrDamagedSettingsKeepTheirDefaultsAndAreReported()
    {
      CoreCtx.LoadSettings(null);
      // With no settings files, loading adds two warnings and keeps every default.
      Assert.Equal(2, CoreCtx.Infos.TotalMessages);
      Assert.All(CoreCtx.Infos.Items, item => Assert.Equal(InfoCenterItemType.Warning, item.Type));
      CoreCtx.Uninitialize();

      // Both values in the user file are damaged; the asserts below expect the defaults in their
      // place, Q2m and an empty currency formatter.
      File.WriteAllText(LocationManager.FileSettingsUser,
        "<qtt-settings><policiestimequantum><![CDATA[7]]></policiestimequantum>" +
        "<generalregionalcurrencyformatter><![CDATA[(x]]></generalregionalcurrencyformatter></qtt-settings>");
      // The auto settings file is cut off inside an unclosed element, so it cannot be parsed.
      File.WriteAllText(LocationManager.FileSettingsAuto, "<qtt-settings><windowmain>");
      CoreCtx.Initialize();
      CoreCtx.LoadSettings(null);
      Assert.Equal(PolicyTimeQuantum.Q2m, ConfigProxy.Policies.TimeQuantum);
      Assert.Equal("", ConfigProxy.General.Regional.CurrencyFormatter);
      Assert.False(ConfigProxy.Window.Main.IsValid);
      // Exactly two reports, sorted so their order does not matter: one whose long text names User
      // and one that does not.
      Assert.Equal(new[] { "User", "Virtual" }, CoreCtx.Infos.Items.Select(item => item.LongInfo.Contains("User") ? "User" : "Virtual").OrderBy(s => s));
      // An unfinished XML string gives a non-null result, which is an error.
      Assert.NotNull(ConfigProxy.Methods.LoadDatabaseConfiguration("<qtt-settings><windowjobpad>"));
    }

    [Fact]
    public void ChangedSettingsRaiseTheirEventsAndLockedOnesOnceAtUnlock()
    {
      var raised = new List<string>();
      Action onDuration = () => raised.Add("duration");
      Action onDates = () => raised.Add("dates");
      Action onColumns = () => raised.Add("columns");
      CoreEvents.Settings.DurFmtWorkItems += onDuration;
      CoreEvents.Settings.LanguageCultureForDates2 += onDates;
      CoreEvents.Settings.WorkItemColumns += onColumns;
      try
      {
        ConfigProxy.General.Fmt.FmtDurationWorkItems = new CvDurationFmt(false, false, 8m);
        // Setting the same value a second time raises no event.
        ConfigProxy.General.Fmt.FmtDurationWorkItems = new CvDurationFmt(false, false, 8m);
        Assert.Equal(new[] { "duration" }, raised);

        ConfigProxy.Methods.Lock();
        ConfigProxy.General.Regional.DateTimeFormatter = "de-DE";
        ConfigProxy.General.Fmt.FmtDurationWorkItems = CvDurationFmt.Default;
        ConfigProxy.General.Regional.DateTimeFormatter = "fr-FR";
        // While locked, changes are held back, so the list still holds only the first event.
        Assert.Single(raised);
        ConfigProxy.Methods.Unlock();
        // On unlock each changed setting raises once: the date formatter changed twice but gives
        // one "dates", after the held duration change.
        Assert.Equal(new[] { "duration", "duration", "dates" }, raised);

        var columns = ConfigProxy.Window.WorkItemsClmVisCls.GetColumns();
        columns[0] = new WiColumnInfoVis(columns[0].Id, false);
        ConfigProxy.Window.WorkItemsClmVisCls.SetColumns(columns);
        // The second identical SetColumns raises nothing, so the count becomes 4, that is, three
        // earlier events plus one "columns".
        ConfigProxy.Window.WorkItemsClmVisCls.SetColumns(columns);
        Assert.Equal("columns", raised.Last());
        Assert.Equal(4, raised.Count);
        Assert.DoesNotContain(ConfigProxy.Window.WorkItemsClmVisCls.EnumerateVisibleColumns(), column => column.Id == columns[0].Id);
      }
      finally
      {
        // The handlers are taken off in finally because the events outlive the test and would
        // otherwise fire into later tests.
        CoreEvents.Settings.DurFmtWorkItems -= onDuration;
        CoreEvents.Settings.LanguageCultureForDates2 -= onDates;
        CoreEvents.Settings.WorkItemColumns -= onColumns;
      }
    }

    [Fact]
    public void FormattingFollowsTheChosenCulturesAndDurationFormats()
    {
      var time = new DateTime(2024, 3, 5, 14, 7, 9);
      ConfigProxy.General.Regional.DateTimeFormatter = "de-DE";
      Assert.Equal("05.03.2024 14:07:09", Fmt.Date.Format(time));
      ConfigProxy.General.Regional.DateTimeFormatter = "en-US";
      Assert.Equal("3/5/2024 2:07:09 PM", Fmt.Date.Format(time));
      // A null time formats as an empty string.
      Assert.Equal("", Fmt.Date.Format(DbTimeWn.Null));

      ConfigProxy.General.Regional.CurrencyFormatter = "de-DE";
      Assert.Equal("1.234,50", Fmt.Currency.ToString(1234.5m));
      DbDecimalWn amount;
      Assert.True(Fmt.Currency.Parse("1.234,5", out amount));
      Assert.Equal(1234.5m, amount.ValueNative);
      // Blank input counts as a successful parse that gives a null amount, while "12x" below
      // fails.
      Assert.True(Fmt.Currency.Parse(" ", out amount));
      Assert.True(amount.IsNull);
      Assert.False(Fmt.Currency.Parse("12x", out amount));
      ConfigProxy.General.Regional.CurrencyFormatter = "en-US";
      Assert.Equal("1,234.50", Fmt.Currency.ToString(1234.5m));

      var duration = new TimeSpan(1, 2, 3, 4);
      ConfigProxy.General.Fmt.FmtDurationTasks = new CvDurationFmt(true, false, 8m);
      // With the first flag set, 1 day 2:03:04 is shown as total hours: 24 + 2 = 26, so
      // "26:03:04".
      Assert.Equal("26:03:04", Fmt.Duration.FormatForTasksAndStatistics(duration));
      ConfigProxy.General.Fmt.FmtDurationTasks = new CvDurationFmt(false, true, 8m);
      // With the second flag and 8 hours a day, 26:03 makes 3 days of 8 hours (24 h) with 2:03
      // left over, so "3d 2:03"; the seconds are dropped.
      Assert.Equal("3d 2:03", Fmt.Duration.FormatForTasksAndStatistics(duration));
      Assert.Equal("-0:01:30", Fmt.Duration.FormatDefault(TimeSpan.FromSeconds(-90)));

      var durationValue = new DurationValue { Duration = TimeSpan.FromMinutes(90), Value = 12.5m };
      // With true the value follows the duration after " / " with two decimals; with false only
      // "1:30" (90 minutes) is shown.
      Assert.Equal("1:30 / 12.50", Fmt.DurationAndValue.Format(durationValue, new CvDurationFmt(false, false, 8m), true));
      Assert.Equal("1:30", Fmt.DurationAndValue.Format(durationValue, new CvDurationFmt(false, false, 8m), false));
    }

    [Fact]
    public void DurationValueIsRoundedToCentsAndNullWithoutRate()
    {
      // At 10 per hour, 1 minute is 10/60 = 0.1666..., which rounds to 0.17; 20 minutes is
      // 3.333..., which gives 3.33.
      Assert.Equal(0.17m, DurationValue.CalculateValue(TimeSpan.FromMinutes(1), 10m).ValueNative);
      Assert.Equal(3.33m, DurationValue.CalculateValue(TimeSpan.FromMinutes(20), 10m).ValueNative);
      Assert.True(DurationValue.CalculateValue(TimeSpan.FromHours(1), DbDecimalWn.Null).IsNull);
    }

    [Fact]
    public void InfoCenterAddsAcknowledgesAndDismisses()
    {
      int changes = 0;
      Action onChange = () => changes++;
      CoreEvents.InfoCenter.InfoChanged += onChange;
      try
      {
        InfoCenterAdder.Register_TaskCont_Gap("Task A", TimeSpan.FromMinutes(5));
        InfoCenterAdder.Register_SaveConfig_Database(new IOException("disk full"), "Main");
        var items = CoreCtx.Infos.Items.ToArray();
        // items[0] is the database warning, although it was registered after the gap notice.
        Assert.Equal(InfoCenterItemType.Warning, items[0].Type);
        Assert.Contains("Main", items[0].LongInfo);
        Assert.Equal("disk full", items[0].ExceptionCaught.Message);
        Assert.Equal(InfoCenterItemType.Notice, items[1].Type);
        Assert.Contains("0:05:00", items[1].LongInfo);
        // The text is the count of open items, here 2.
        Assert.Equal("2", CoreCtx.Infos.GetText());
        int serial = CoreCtx.Infos.Serial;

        Assert.True(CoreCtx.Infos.Acknowledge(items[1]));
        Assert.False(CoreCtx.Infos.Acknowledge(items[1]));
        // An acknowledged item no longer counts in the text, but it stays in TotalMessages (1
        // after the dismissal below).
        Assert.Equal("1", CoreCtx.Infos.GetText());
        // The tooltip is the ShortInfo of the one remaining unacknowledged item.
        Assert.Equal(items[0].ShortInfo, CoreCtx.Infos.GetTooltip());
        Assert.True(CoreCtx.Infos.Dismiss(items[0]));
        Assert.False(CoreCtx.Infos.Dismiss(items[0]));
        Assert.Equal(1, CoreCtx.Infos.TotalMessages);
        Assert.True(CoreCtx.Infos.DismissAll());
        Assert.False(CoreCtx.Infos.DismissAll());
        // Only the three successful calls (acknowledge, dismiss, dismiss all) move the serial; the
        // three that return false do not.
        Assert.Equal(serial + 3, CoreCtx.Infos.Serial);
        // The two registrations and the three successful changes each raise InfoChanged once, 5 in
        // all.
        Assert.Equal(5, changes);
      }
      finally
      {
        CoreEvents.InfoCenter.InfoChanged -= onChange;
      }
    }

    [Fact]
    public void RestartReasonsAreSetAndClearedOneByOne()
    {
      int changes = 0;
      Action onChange = () => changes++;
      CoreEvents.Updates.RestartChanged += onChange;
      try
      {
        CoreCtx.Restart.UpdateReason(RestartManagerReason.Settings, true);
        CoreCtx.Restart.UpdateReason(RestartManagerReason.NewVersion, true);
        // Setting a reason that is already set raises no event.
        CoreCtx.Restart.UpdateReason(RestartManagerReason.NewVersion, true);
        Assert.True(CoreCtx.Restart.RestartRequired);
        // The tooltip has one line for each reason that is set.
        Assert.Equal(2, CoreCtx.Restart.GetToolTip().Split('\n').Length);
        CoreCtx.Restart.UpdateReason(RestartManagerReason.Settings, false);
        Assert.Equal(RestartManagerReason.NewVersion, CoreCtx.Restart.RestartReason);
        CoreCtx.Restart.UpdateReason(RestartManagerReason.NewVersion, false);
        Assert.False(CoreCtx.Restart.RestartRequired);
        // Two reasons set and two cleared give 4 events; the repeated NewVersion gives none.
        Assert.Equal(4, changes);
      }
      finally
      {
        CoreEvents.Updates.RestartChanged -= onChange;
      }
    }

    /// <summary>
    /// Fixed values stand for the entry assembly, so nothing depends on the process that runs the
    /// tests.
    /// </summary>
    internal sealed class RunningVersion : IEntryAssemblyInfo
    {
      public string ExePath => "obvavia.exe";
      public string ExeName => "obvavia.exe";
      public string ExeFolder => ".";
      public string Identity => "obvavia";
      public Version Version => new Version(3, 6, 10, 0);
    }
  }
}
