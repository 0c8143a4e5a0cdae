/*
 * Tests builder framework pieces that need no database: the Qs serializer's text form, the
 * information and exception dialogs, and the report list view's column widths. The dialog classes
 * call BuilderServices.Ensure in their constructors, which registers the services and AppInfo on
 * the first call and does nothing afterwards. They use the Dialogs helpers to act on a modal form
 * and close it by clicking its buttons. Classes in the WinForms collection run one after another,
 * not in parallel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belsavo.Help;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Win32.Enum;
using Soldetix.Builder.Framework;
using Soldetix.Builder.Framework.Components;
using Soldetix.Builder.Framework.DvExpress;
using Soldetix.Builder.Framework.Forms;
using Soldetix.Builder.Framework.Serial;
using Soldetix.Builder.Serialization;
using Xunit;

namespace ObvaVia.Tests
{
  public class QsSerializerTests
  {
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test gets its own serializer.
    /// </summary>
    readonly IQsSerializer serializer = SerializerFactory.MakeInstance();

    [Fact]
    public void RoundTripsListsArraysStructsAndQuotedStrings()
    {
      var sizes = new List<Size> { new Size(3, 4), new Size(0, -1) };
      string text = serializer.Serialize(sizes);
      // Lists appear in square brackets and structs in parentheses, as Name: value pairs separated
      // by commas.
      Assert.Equal("[(Width: 3, Height: 4), (Width: 0, Height: -1)]", text);
      Assert.Equal(sizes, serializer.Deserialize<List<Size>>(text));

      // Strings with spaces, embedded quotes and the empty string come back unchanged, as do
      // nested and empty arrays.
      var words = new[] { "plain", "with space", "quo\"te", "" };
      Assert.Equal(words, serializer.Deserialize<string[]>(serializer.Serialize(words)));
      var nested = new List<int[]> { new[] { 1, 2 }, new int[0] };
      Assert.Equal(nested, serializer.Deserialize<List<int[]>>(serializer.Serialize(nested)));
      Assert.Equal(new Point(-5, 7), serializer.Deserialize<Point>(serializer.Serialize(new Point(-5, 7))));
      // An empty text is no object at all: a value type gets its default.
      Assert.Equal(Size.Empty, serializer.Deserialize<Size>(""));
    }

    [Fact]
    public void RejectsMalformedTextAndValuesOfTheWrongShape()
    {
      // An unclosed bracket, a missing or doubled comma, an unclosed struct and loose words all
      // throw ApplicationException.
      foreach (string bad in new[] { "[1, 2", "[1 2]", "[1,,2]", "(Width: 1", "x y" })
      {
        Assert.Throws<ApplicationException>(() => serializer.Deserialize<int[]>(bad));
      }
      // A quoted string where an int is wanted, and a struct where an int or an array is wanted,
      // are refused.
      Assert.Throws<ApplicationException>(() => serializer.Deserialize<int>("\"5\""));
      Assert.Throws<ApplicationException>(() => serializer.Deserialize<int>("(Width: 1, Height: 2)"));
      Assert.Throws<ApplicationException>(() => serializer.Deserialize<int[]>("(Width: 1, Height: 2)"));
      // A struct lacking a member names it in the message, here Height.
      var missing = Assert.Throws<ApplicationException>(() => serializer.Deserialize<Size>("(Width: 1, Depth: 2)"));
      Assert.Contains("Height", missing.Message);
      // A plain object cannot be serialized and throws.
      Assert.Throws<ApplicationException>(() => serializer.Serialize(new object()));
    }
  }

  /// <summary>
  /// The services that the dialogs reach through ServiceHub, registered as the program does.
  /// </summary>
  internal static class BuilderServices
  {
    /// <summary>
    /// Lock that keeps two test classes from registering the services at the same time.
    /// </summary>
    static readonly object Gate = new object();

    internal static void Ensure()
    {
      lock (Gate)
      {
        // Get throws when no service manager is set up yet, which leads to the registration below;
        // when it succeeds, the method returns at once, so later calls register nothing.
        try
        {
          ServiceHub.Ptr.Get<IServiceManager>(false);
          return;
        }
        catch (Exception)
        {
          // Not set up yet.
        }
        IMonitor monitor = UnitFactory.GetMonitor();
        IServiceRegister register = UnitFactory.GetServiceRegister(monitor);
        Soldetix.Auriga.App.Services.UnitInitializer.Initialize(register);
        Soldetix.Auriga.App.WinForms.UnitInitializer.Initialize(register);
        Soldetix.Auriga.App.Services.UnitInitializer.InitializeStatics(UnitFactory.GetServiceManager(register, monitor));
        AppInfo.Ptr.Init("ObvaVia", new string[0]);
      }
    }
  }

  [Collection("WinForms")]
  public class InformationDialogTests
  {
    public InformationDialogTests() { BuilderServices.Ensure(); }

    [Fact]
    public void TakesOneButtonSetOneHelpIdAndNeedsBothDetailsAndButtons()
    {
      // An empty caption or a zero icon is refused when the dialog is made.
      Assert.ThrowsAny<AurigaException>(() => InformationDialog.MakeInstance("", "message", ICON_IDI.QUESTION));
      Assert.ThrowsAny<AurigaException>(() => InformationDialog.MakeInstance("caption", "message", 0));

      using (var dialog = InformationDialog.MakeInstance("caption", "message", ICON_IDI.QUESTION))
      {
        // ExecuteDialog refuses a dialog with no details, and then one with details but no
        // buttons.
        Assert.Throws<ApplicationException>(() => dialog.ExecuteDialog());
        dialog.AddDetailsPair("Task", "Write tests");
        Assert.Throws<ApplicationException>(() => dialog.ExecuteDialog());

        // Once the Yes/No buttons are added, another button set is refused.
        dialog.AddYesNoButtons("Yes", "No");
        Assert.Throws<ApplicationException>(() => dialog.AddOkButton());
        Assert.Throws<ApplicationException>(() => dialog.AddButtons("a", "b"));

        // None is refused as a help id, and a second help button is refused after the first.
        Assert.ThrowsAny<AurigaException>(() => dialog.AddHelpButton(BelsavoHelpId.None));
        dialog.AddHelpButton(BelsavoHelpId.WiDeleteTaskDialog);
        Assert.Throws<ApplicationException>(() => dialog.AddHelpButton(BelsavoHelpId.Feedback));
      }
    }

    [Fact]
    public void InformationAndQuestionDialogsShowTheirButtonsAndReturnThePressedOne()
    {
      var info = InformationDialog.MakeInstance("Saved", "The settings were saved.", ICON_IDI.QUESTION);
      info.AddDetailsPair("File", "settings.xml");
      info.AddOkButton();
      List<string> seen = null;
      // Dialogs.Answer runs ExecuteDialog and lets the callback act on the shown form; this dialog
      // has a single OK button and no help button.
      var pressed = Dialogs.Answer(info.ExecuteDialog, form =>
      {
        seen = Dialogs.Buttons(form).Select(b => b.Text).ToList();
        Assert.False(form.HelpButton);
        Dialogs.Buttons(form).Single().PerformClick();
      });
      Assert.Equal(new[] { "OK" }, seen);
      Assert.Equal(InformationDialog.ResButton.ResButtonOk, pressed);

      var question = InformationDialog.MakeInstance("Delete", "Delete the task?", ICON_IDI.QUESTION);
      question.AddDetailsPair("Task", "Write tests");
      question.AddDetailsPair("Duration", "2:30");
      question.AddYesNoButtons("Delete", "Keep");
      question.AddHelpButton(BelsavoHelpId.WiDeleteTaskDialog);
      // The added help button sets form.HelpButton, and pressing the second button, Keep, returns
      // ResButtonNo.
      pressed = Dialogs.Answer(question.ExecuteDialog, form =>
      {
        seen = Dialogs.Buttons(form).Select(b => b.Text).ToList();
        Assert.True(form.HelpButton);
        Dialogs.Press(form, "Keep");
      });
      Assert.Equal(new[] { "Delete", "Keep" }, seen);
      Assert.Equal(InformationDialog.ResButton.ResButtonNo, pressed);
    }
  }

  [Collection("WinForms")]
  public class DialogBoxCenterTests
  {
    public DialogBoxCenterTests() { BuilderServices.Ensure(); }

    /// <summary>
    /// Shows DialogBoxCenter.Exception and runs act on the form, then closes it with its cancel
    /// button, or its first button when it has none. Returns the form so it can be checked after
    /// closing.
    /// </summary>
    static Form ShowException(Exception exc, Action<Form> act)
    {
      Form shown = null;
      Dialogs.Answer(() => DialogBoxCenter.Exception(exc), form =>
      {
        shown = form;
        act(form);
        ((IButtonControl)form.CancelButton ?? Dialogs.Buttons(form).First()).PerformClick();
      });
      return shown;
    }

    [Fact]
    public void ExceptionDialogShowsTheStandardMessageItsButtonsAndTogglesTheDetails()
    {
      string body = null;
      List<string> buttons = null;
      int collapsed = 0, expanded = 0;
      Form shown = ShowException(new InvalidOperationException("disk full"), form =>
      {
        body = form.Controls.Find("lblBody", true).Single().Text;
        buttons = Dialogs.Buttons(form).Select(b => b.Text).ToList();
        collapsed = form.Height;
        ((Button)form.Controls.Find("btnShowHideDetails", true).Single()).PerformClick();
        expanded = form.Height;
      });
      Assert.Equal("The operation could not be completed because of an error.", body);
      // The test does not fix the button order on the form: sorting puts "Copy to clipboard" first
      // and "Close" last before comparing.
      Assert.Equal(new[] { "Copy to clipboard", "Show details >>", "Close" }, buttons.OrderBy(t => t != "Copy to clipboard").ThenBy(t => t == "Close"));
      // Pressing the details button makes the form taller.
      Assert.True(expanded > collapsed);
      // The caption is the program name that BuilderServices.Ensure gave to AppInfo.
      Assert.Equal(AppInfo.Ptr.Name, shown.Text);
    }

    [Fact]
    public void BusinessExceptionShowsItsOwnMessageAndADialogOnlyWithAnInnerException()
    {
      string body = null;
      Form shown = ShowException(BusinessException.Make(new System.IO.IOException("no space"), "The backup failed."),
        form => body = form.Controls.Find("lblBody", true).Single().Text);
      // With an inner exception, the business message appears in a DialogBox; without one, another
      // kind of form is shown, still captioned with the program name.
      Assert.IsAssignableFrom<DialogBox>(shown);
      Assert.Equal("The backup failed.", body);

      shown = ShowException(BusinessException.Make("The task is locked."), form => { });
      Assert.False(shown is DialogBox);
      Assert.Equal(AppInfo.Ptr.Name, shown.Text);
    }
  }

  [Collection("WinForms")]
  public class DvExpressTests
  {
    [Fact]
    public void ReportListViewSharesOutItsWidthAndFillsUnderAnUpdateLock()
    {
      // An update lock can begin on a null list or tree, and disposing it throws nothing.
      using (UpdateLock.Begin((ListView)null)) { }
      using (UpdateLock.Begin((DevExpress.XtraTreeList.TreeList)null)) { }
      using (var list = new ReportListView { Width = 500 })
      {
        var columns = new[] { new DevExpress.XtraTreeList.Columns.TreeListColumn(), new DevExpress.XtraTreeList.Columns.TreeListColumn(), new DevExpress.XtraTreeList.Columns.TreeListColumn() };
        list.Columns.AddRange(columns);
        // 500 less the 40 kept for the scroll bar and the fixed 24 leaves 436, shared 1:2.
        list.SetColumnWidths(new[] { 24, -1, -2 });
        Assert.Equal(new[] { 24, 145, 290 }, columns.Select(c => c.Width));
        list.Width = 150;
        // At width 150, the 86 left over would split into about 29 and 57; the last column gets
        // 57, while the middle one gets 45.
        Assert.Equal(new[] { 24, 45, 57 }, columns.Select(c => c.Width));
        // A width array shorter than the column count is refused.
        Assert.Throws<ApplicationException>(() => list.SetColumnWidths(new[] { 24, -1 }));

        // Disposing the lock twice is accepted, and the node added under it stays in the list.
        IDisposable updateLock = UpdateLock.Begin(list);
        list.Nodes.Add(null, null, "first");
        updateLock.Dispose();
        updateLock.Dispose();
        Assert.Single(list.Nodes.Cast<object>());
      }
    }
  }
}
