using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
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
      Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "obvavia-tests"));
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
}
