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
    static StartTests()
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

    private static object Hook(ObvaViaApk apk, string name, params object[] arguments)
    {
      return typeof(ObvaViaApk).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(apk, arguments);
    }

    [Fact]
    public void TheStartOpensTheMainFormOnTheDatabaseOfTheCommandLine()
    {
      string location = DataLayer.Create();
      string[] arguments = { "/db:" + location };
      AppInfo.Ptr.Init("ObvaVia", arguments);
      var monitor = UnitFactory.GetMonitor();
      var register = UnitFactory.GetServiceRegister(monitor);
      register.Register<IMonitor>(monitor);
      register.Register<IAppParameters>(UnitFactory.GetAppParameters(arguments));
      Soldetix.Auriga.App.Services.UnitInitializer.Initialize(register);
      Soldetix.Auriga.App.WinForms.UnitInitializer.Initialize(register);
      var apk = new ObvaViaApk(AppInfo.Ptr);
      Hook(apk, "InitializeOnServices", register);
      IServiceManager manager = UnitFactory.GetServiceManager(register, monitor);
      Soldetix.Auriga.App.Services.UnitInitializer.InitializeStatics(manager);
      try
      {
        Assert.True((bool)Hook(apk, "InitializeBeforeForm", manager));
        var form = (Form)Hook(apk, "InitializeForm");
        manager.Get<IFormManager>().Form = form;
        ((IStartup)form).StartUp();

        Assert.IsType<CyroRoForm>(form);
        Assert.True(form.Visible);
        Assert.True(ClientCtx.SLink.IsOpen);
        Assert.Equal(location, ClientCtx.SLink.DbLocation);
        Assert.Equal(location, manager.Get<IApkParams>().GetDatabaseName());
        Assert.NotNull(manager.Get<IHelpProvider>(true));
        Assert.NotNull(manager.Get<IApkHelpConfigurator>(true));
        Assert.NotNull(manager.Get<IBelsavoHelpController>(true));
        form.Dispose();
      }
      finally
      {
        apk.Dispose();
        manager.Dispose();
        if (Directory.Exists(LocationManager.UserAppFolder))
          Directory.Delete(LocationManager.UserAppFolder, true);
        File.Delete(location);
      }
    }
  }
}
