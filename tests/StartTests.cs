using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Belsavo.Apps.Defs;
using Belsavo.Help;
using CyroRo;
using CyroRo.Apps;
using Soldetix.Auriga.App.Services;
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

    [Fact]
    public void TheStartOpensTheMainFormOnTheDatabaseOfTheCommandLine()
    {
      string location = DataLayer.Create();
      using (var window = new MainWindow("/db:" + location))
      {
        Assert.IsType<CyroRoForm>(window.Form);
        Assert.True(window.Form.Visible);
        Assert.True(ClientCtx.SLink.IsOpen);
        Assert.Equal(location, ClientCtx.SLink.DbLocation);
        Assert.Equal(location, ServiceHub.Ptr.Get<IApkParams>().GetDatabaseName());
        Assert.NotNull(ServiceHub.Ptr.Get<IHelpProvider>(true));
        Assert.NotNull(ServiceHub.Ptr.Get<IApkHelpConfigurator>(true));
        Assert.NotNull(ServiceHub.Ptr.Get<IBelsavoHelpController>(true));
      }
      File.Delete(location);
    }
  }
}
