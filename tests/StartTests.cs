using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Belsavo.Apps.Defs;
using Belsavo.Apps.Logic;
using Belsavo.Help;
using CyroRo;
using CyroRo.Apps;
using CyroRo.Apps.OldAssembly;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools;
using Xunit;

namespace ObvaVia.Tests
{
  /// <summary>
  /// The start as WinFormsApp.Run joins it, up to the main form: ObvaViaApk's hooks on the services
  /// Run registers first, with a database made by the data layer (whose helper has registered the
  /// driver, as InitializeBeforeServices does) named on the command line.
  /// </summary>
  [Collection("WinForms")]
  public class StartTests
  {
    [Fact]
    public void TheStartOpensTheMainFormOnTheDatabaseOfTheCommandLine()
    {
      string location = DataLayer.Create();
      using (var program = new StartedProgram("/db:" + location))
      {
        Assert.IsType<CyroRoForm>(program.Form);
        Assert.True(program.Form.Visible);
        Assert.True(ClientCtx.SLink.IsOpen);
        Assert.Equal(location, ClientCtx.SLink.DbLocation);
        Assert.Equal(location, program.Manager.Get<IApkParams>().GetDatabaseName());
        Assert.NotNull(program.Manager.Get<IHelpProvider>(true));
        Assert.NotNull(program.Manager.Get<IApkHelpConfigurator>(true));
        Assert.NotNull(program.Manager.Get<IBelsavoHelpController>(true));
      }
      File.Delete(location);
    }
  }

  /// <summary>
  /// The program started by ObvaViaApk's hooks on the services WinFormsApp.Run registers first, up
  /// to its main form, on the given command line. Disposing it ends the run and deletes the settings.
  /// </summary>
  internal sealed class StartedProgram : IDisposable
  {
    private readonly ObvaViaApk apk = new ObvaViaApk(AppInfo.Ptr);

    internal IServiceManager Manager { get; }
    internal Form Form { get; }

    static StartedProgram()
    {
      SupplyEntryAssembly();
    }

    /// <summary>
    /// The test host has no entry assembly, which the main form's About page and the update
    /// center read: an empty program with the exe's copyright is run once, and stays the entry.
    /// </summary>
    private static void SupplyEntryAssembly()
    {
      var name = new AssemblyName("obvavia-entry");
      string folder = Path.GetTempPath();
      AssemblyBuilder builder = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, folder);
      builder.SetCustomAttribute(new CustomAttributeBuilder(typeof(AssemblyCopyrightAttribute).GetConstructor(new[] { typeof(string) }), new object[] { "Copyright" }));
      TypeBuilder type = builder.DefineDynamicModule(name.Name, name.Name + ".exe").DefineType("Entry");
      MethodBuilder main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
      main.GetILGenerator().Emit(OpCodes.Ret);
      type.CreateType();
      builder.SetEntryPoint(main);
      builder.Save(name.Name + ".exe");
      AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(folder, name.Name + ".exe"));
    }

    internal StartedProgram(params string[] arguments)
    {
      AppInfo.Ptr.Init("ObvaVia", arguments);
      var monitor = UnitFactory.GetMonitor();
      var register = UnitFactory.GetServiceRegister(monitor);
      register.Register<IMonitor>(monitor);
      register.Register<IAppParameters>(UnitFactory.GetAppParameters(arguments));
      Soldetix.Auriga.App.Services.UnitInitializer.Initialize(register);
      Soldetix.Auriga.App.WinForms.UnitInitializer.Initialize(register);
      Hook("InitializeOnServices", register);
      Manager = UnitFactory.GetServiceManager(register, monitor);
      Soldetix.Auriga.App.Services.UnitInitializer.InitializeStatics(Manager);
      try
      {
        Assert.True((bool)Hook("InitializeBeforeForm", Manager));
        Form = (Form)Hook("InitializeForm");
        Manager.Get<IFormManager>().Form = Form;
        ((IStartup)Form).StartUp();
      }
      catch
      {
        Dispose();
        throw;
      }
    }

    private object Hook(string name, params object[] arguments)
    {
      return typeof(ObvaViaApk).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(apk, arguments);
    }

    public void Dispose()
    {
      JobPad.CloseWnd();
      Form?.Dispose();
      apk.Dispose();
      Manager.Dispose();
      if (Directory.Exists(LocationManager.UserAppFolder))
        Directory.Delete(LocationManager.UserAppFolder, true);
    }
  }

  /// <summary>
  /// What every test runs in, set before any of them: the per-user settings folder
  /// (LocalApplicationData) in the run's temporary folder, and the program's web services asked
  /// on this machine, at a port where nothing answers. A test that wants their answers points
  /// OBVAVIA_SERVER at the stand-in server it starts, and back at NoServer when it ends.
  /// </summary>
  internal static class TestRun
  {
    internal const string NoServer = "http://127.0.0.1:1/";

    [ModuleInitializer]
    internal static void SetUp()
    {
      Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "obvavia-tests"));
      Environment.SetEnvironmentVariable("OBVAVIA_SERVER", NoServer);
    }
  }

  /// <summary>
  /// The user's side of the program's modal windows: answers to them, and their controls.
  /// </summary>
  internal static class Dialogs
  {
    private static int depth;

    /// <summary>
    /// Runs show, and hands each modal window that opens meanwhile to the next answer; an answer
    /// that fails, or a window beyond the answers (an error message), is closed and fails the
    /// test. A window may open while the answer to another one runs (Mono does not raise a timer's
    /// Tick again inside its own handler, so each answer gets a new timer); a call inside an
    /// answer answers the windows until it returns.
    /// </summary>
    internal static T Answer<T>(Func<T> show, params Action<Form>[] answers)
    {
      int level = ++depth;
      // The windows shown before are not the answers' (a call inside an answer sees its window).
      var seen = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
      int answered = 0;
      var timers = new List<Timer>();
      Exception failure = null;
      Action watch = null;
      watch = () =>
      {
        var timer = new Timer { Interval = 100 };
        timers.Add(timer);
        timer.Tick += (s, e) =>
        {
          Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !seen.Contains(f));
          if (modal == null || depth != level) return;
          timer.Stop();
          seen.Add(modal);
          answered++;
          watch();
          try
          {
            if (answered > answers.Length) throw new InvalidOperationException("Unexpected window: " + modal.Text);
            answers[answered - 1](modal);
          }
          catch (Exception ex)
          {
            failure = failure ?? ex;
            modal.Close();
          }
        };
        timer.Start();
      };
      watch();
      T result;
      try
      {
        result = show();
      }
      finally
      {
        depth--;
        timers.ForEach(t => t.Dispose());
      }
      if (failure != null) throw failure;
      Assert.Equal(answers.Length, answered);
      return result;
    }

    internal static void Answer(Action show, params Action<Form>[] answers) => Answer(() => { show(); return 0; }, answers);

    /// <summary>
    /// Dismisses a message box.
    /// </summary>
    internal static readonly Action<Form> Dismiss = dialog => dialog.Close();

    /// <summary>
    /// Answers Mono's file dialog: the file name typed in, then its accept button.
    /// </summary>
    internal static Action<Form> File(string path)
    {
      return dialog =>
      {
        Walk(dialog).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
        ((IButtonControl)dialog.AcceptButton).PerformClick();
      };
    }

    internal static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

    /// <summary>
    /// Clicks the shown button of this name or caption.
    /// </summary>
    internal static void Press(Form dialog, string nameOrText) => Buttons(dialog).Single(b => b.Name == nameOrText || b.Text == nameOrText).PerformClick();

    internal static List<Button> Buttons(Control parent) => Walk(parent).OfType<Button>().Where(b => b.Visible).ToList();

    internal static IEnumerable<Control> Walk(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Walk(c)));
  }
}

namespace System.Runtime.CompilerServices
{
  /// <summary>
  /// The compiler's mark of a module initializer, which net48 does not define.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  internal sealed class ModuleInitializerAttribute : Attribute { }
}
