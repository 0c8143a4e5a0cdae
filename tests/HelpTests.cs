/*
 * Tests of the program's help: its content as a tree of titled pages, and the help window that
 * help requests open. The constructor registers the entry assembly info, the WinForms services and
 * the program help, then builds the manager. The help invoker is registered only after that, since
 * GetHelpInvoker takes the manager. Next the static hub is pointed at the manager and CoreCtx is
 * initialized. Dispose closes any help window left open and clears the statics before disposing
 * the manager, so the next test in the WinForms collection starts afresh.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Belsavo.Apps.Defs;
using Belsavo.Help;
using CyroRo.Apps;
using CyroRo.Apps.Config;
using Soldetix.Auriga.App.Services;
using TheArtOfDev.HtmlRenderer.WinForms;
using Xunit;

namespace ObvaVia.Tests
{
  /// <summary>
  /// The help as the program registers it (Belsavo.Help.UI.UnitInitializer.InitializeProgramHelp),
  /// with the help invoker and the WinForms services, on a ServiceHub of its own. CoreCtx is built
  /// for the help window's place; no settings file is read or written.
  /// </summary>
  [Collection("WinForms")]
  public class HelpTests : IDisposable
  {
    private readonly IServiceManager manager;

    public HelpTests()
    {
      var monitor = UnitFactory.GetMonitor();
      var register = UnitFactory.GetServiceRegister(monitor);
      register.Register<IEntryAssemblyInfo>(new AppCoreTests.RunningVersion());
      Soldetix.Auriga.App.WinForms.UnitInitializer.Initialize(register);
      Belsavo.Help.UI.UnitInitializer.InitializeProgramHelp(register);
      manager = UnitFactory.GetServiceManager(register, monitor);
      register.Register<IHelpInvoker>(UnitFactory.GetHelpInvoker(manager, monitor));
      // The statics are cleared first, so InitializeStatics starts from an uninitialized state
      // whatever an earlier test left behind.
      Soldetix.Auriga.App.Services.UnitInitializer.UninitializeStatics();
      Soldetix.Auriga.App.Services.UnitInitializer.InitializeStatics(manager);
      CoreCtx.Initialize();
    }

    public void Dispose()
    {
      // ToList takes a snapshot, because disposing a form removes it from OpenForms while that
      // collection is being enumerated.
      foreach (Form window in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "HelpWindow").ToList())
        window.Dispose();
      Soldetix.Auriga.App.Services.UnitInitializer.UninitializeStatics();
      manager.Dispose();
    }

    private static Form HelpWindow()
    {
      // Single fails the test when no visible help window is open, or when more than one is.
      return Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "HelpWindow" && f.Visible);
    }

    private static string SelectedTopic()
    {
      // The selected node's text is the topic the window shows; it is null when no node is
      // selected.
      return Dialogs.Walk(HelpWindow()).OfType<TreeView>().Single().SelectedNode?.Text;
    }

    [Fact]
    public void HelpContentHasATitledPageForEveryHelpIdWithItsStyleSheetLinksAndImages()
    {
      var help = manager.Get<IBelsavoHelp>(false);
      Assert.Equal(new[] { "en" }, help.GetLanguages());
      IBelsavoHelpItem[] roots = help.GetRoots();
      // The Root help id maps to the first root's ident.
      Assert.Equal(roots[0].Ident, help.GetPageFromCode(BelsavoHelpId.Root));
      var idents = new List<string>();
      // Collects every item's ident depth first, so that help ids and links can be checked against
      // the full set of pages.
      void Walk(IEnumerable<IBelsavoHelpItem> items)
      {
        foreach (IBelsavoHelpItem item in items)
        {
          idents.Add(item.Ident);
          Walk(item.Items);
        }
      }
      Walk(roots);

      // Each help id other than None must name a page in the tree, and None has no page at all.
      foreach (BelsavoHelpId id in Enum.GetValues(typeof(BelsavoHelpId)).Cast<BelsavoHelpId>().Where(id => id != BelsavoHelpId.None))
        Assert.Contains(help.GetPageFromCode(id), idents);
      Assert.Null(help.GetPageFromCode(BelsavoHelpId.None));
      Assert.Equal("Time quantum", help.GetPageTitle("en", help.GetPageFromCode(BelsavoHelpId.SettingsQuantum)));

      int images = 0;
      foreach (string ident in idents)
      {
        // Each page is parsed as XML, so it must be well formed. Its single h1 must match the page
        // title, its single stylesheet link must resolve to non-empty content, and each anchor
        // must target a known ident.
        XElement page = XElement.Parse(help.GetPage("en", ident));
        Assert.Equal(help.GetPageTitle("en", ident), page.Descendants("h1").Single().Value);
        Assert.NotEmpty(help.GetStyleSheet((string)page.Descendants("link").Single().Attribute("href")));
        Assert.All(page.Descendants("a"), a => Assert.Contains((string)a.Attribute("href"), idents));
        foreach (XElement img in page.Descendants("img"))
          using (Image.FromStream(new MemoryStream(help.GetImage("en", (string)img.Attribute("src")))))
            images++;
      }
      Assert.NotEqual(0, images);
      // An unknown language or an unknown image name throws.
      Assert.ThrowsAny<Exception>(() => help.GetPage("de", roots[0].Ident));
      Assert.ThrowsAny<Exception>(() => help.GetImage("en", "missing"));
    }

    [Fact]
    public void HelpRequestsOpenTheWindowOnTheirTopicAndItOpensAgainWhereItWas()
    {
      IHelpInvoker invoker = ServiceHub.Ptr.Get<IHelpInvoker>(false);
      // Requesting None opens the window on Welcome. A later request reuses the same window and
      // moves to its own topic, while a further None leaves the current topic as it is.
      invoker.RequestHelp(BelsavoHelpId.None);
      Form window = HelpWindow();
      Assert.Equal("Welcome", SelectedTopic());
      invoker.RequestHelp(BelsavoHelpId.SettingsQuantum);
      Assert.Same(window, HelpWindow());
      Assert.Equal("Time quantum", SelectedTopic());
      HtmlPanel page = Dialogs.Walk(window).OfType<HtmlPanel>().Single();
      Assert.Contains("<h1>Time quantum</h1>", page.Text);
      invoker.RequestHelp(BelsavoHelpId.None);
      Assert.Equal("Time quantum", SelectedTopic());
      // A link of the page, as the renderer reports its click, opens its topic.
      typeof(HtmlPanel).GetMethod("FollowLink", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { "settings" });
      Assert.Equal("Settings", SelectedTopic());

      // Bounds set before closing are kept in the configuration. The reopened window, a new form,
      // comes back at 130, 90 with size 700 by 500, and a request without an id shows Welcome.
      window.Location = new Point(130, 90);
      window.Size = new Size(700, 500);
      window.Close();
      Assert.True(ConfigProxy.Window.HelpWindow.IsValid);
      invoker.RequestHelp();
      Form reopened = HelpWindow();
      Assert.NotSame(window, reopened);
      Assert.Equal(new Rectangle(130, 90, 700, 500), reopened.Bounds);
      Assert.Equal("Welcome", SelectedTopic());

      // Only the English help file is reported as installed.
      Assert.Equal(new[] { "en" }, ServiceHub.Ptr.Get<IApkHelpConfigurator>(false).GetLanguageCodesOfInstalledHelpFiles());
    }

    [Fact]
    public void F1InADialogOpensTheHelpOnTheDialogsPage()
    {
      string topic = null;
      bool deleted = Dialogs.Answer(() => UserResponseDialogs.DeleteTaskWithActivitiesOrSubTasks("Write tests"), dialog =>
      {
        // Builds a message carrying F1 as its key for the dialog and passes it to
        // PreProcessMessage on the focused control, or on the dialog when nothing has focus; it
        // must be reported as handled. The topic is read while the dialog is still open, and the
        // dialog is then answered with Don't delete.
        Message key = Message.Create(dialog.Handle, 0x100, (IntPtr)Keys.F1, IntPtr.Zero);
        Assert.True((dialog.ActiveControl ?? dialog).PreProcessMessage(ref key));
        topic = SelectedTopic();
        Dialogs.Press(dialog, "Don't delete");
      });
      // Declining returns false, and the page opened was the one for deleting a task with its
      // work.
      Assert.False(deleted);
      Assert.Equal("Delete a task with its work", topic);
    }
  }
}
