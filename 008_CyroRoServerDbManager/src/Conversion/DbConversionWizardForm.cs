/*
 * The wizard object moves the pages along by calling the Step methods, and each page sets the
 * title and the action that the Next button runs. A page without an action leaves Next disabled,
 * so only Cancel remains. The list holds check and step lines, each with an icon chosen by its
 * CheckResult, and OpenStep and CloseStep track the single line of the step in progress. Finishing
 * after success sets ReOpenDatabase on the wizard before closing, while finishing after failure
 * only closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CyroRo.Server.DbManager.Properties;

namespace CyroRo.Server.DbManager.Conversion {
  /// <summary>
  /// The wizard's window: welcome, prerequisites, conversion and summary pages in turn. The
  /// default button moves on; Finish after a successful conversion asks for the database to be
  /// reopened.
  /// </summary>
  internal sealed class DbConversionWizardForm : Form, IDbConversionWizardForm {

    private readonly DbConversionWizard _wizard;
    private readonly Label _title = new Label { Dock = DockStyle.Top, Height = 36, Font = new Font(SystemFonts.DialogFont.FontFamily, 12f, FontStyle.Bold) };
    private readonly ListView _list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None };
    private readonly Button _next = new Button { Text = "Next >", Width = 90 };
    private readonly Button _cancel = new Button { Text = "Cancel", Width = 90, DialogResult = DialogResult.Cancel };
    /// <summary>
    /// This is what Next runs on the current page; null keeps Next disabled, also after
    /// LockInterface unlocks the form.
    /// </summary>
    private Action _nextAction;
    /// <summary>
    /// This is the list row of the step in progress, or null when no step is open.
    /// </summary>
    private ListViewItem _step;

    internal DbConversionWizardForm(DbConversionWizard wizard) {
      _wizard = wizard;
      Text = DbWizardResx.TitleConversion;
      Icon = Resources.gear;
      ClientSize = new Size(760, 400);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = MinimizeBox = false;
      StartPosition = FormStartPosition.CenterParent;
      AcceptButton = _next;
      CancelButton = _cancel;

      _list.SmallImageList = new ImageList();
      // Indexed by DbConversionWizard.CheckResult: Info, Warning, Error.
      _list.SmallImageList.Images.AddRange(new Image[] { Resources.Info16, Resources.Warning16, Resources.Error16 });
      _list.Columns.Add(string.Empty, 250);
      _list.Columns.Add(string.Empty, 380);

      FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
      buttons.Controls.AddRange(new Control[] { _cancel, _next });
      PictureBox picture = new PictureBox { Dock = DockStyle.Left, Width = 120, Image = Resources.wizard_large, SizeMode = PictureBoxSizeMode.Zoom };
      // Docking takes the controls from the last added back, so the buttons take the bottom strip,
      // the picture the left side above it, the title the top of the rest, and the list fills what
      // remains.
      Controls.AddRange(new Control[] { _list, _title, picture, buttons });

      _next.Click += delegate { _nextAction(); };
    }

    private void ShowPage(string title, Action nextAction) {
      _title.Text = title;
      _nextAction = nextAction;
      _next.Enabled = nextAction != null;
    }

    private void AddLine(DbConversionWizard.CheckResult resultIcon, string text, string result) {
      _list.Items.Add(new ListViewItem(new[] { text, result }, (int)resultIcon));
    }

    public void StepWelcome() {
      ShowPage(DbWizardResx.TitleWelcome, _wizard.CheckPrerequisites);
    }

    public void StepPrerequisites() {
      _list.Items.Clear();
      ShowPage(DbWizardResx.TitlePrerequisites, null);
    }

    public void AddPrerequisiteCheck(DbConversionWizard.CheckResult resultIcon, string checkName, string result) {
      AddLine(resultIcon, checkName, result);
    }

    public void StepPostPrerequisites(bool conversionPossible) {
      if (conversionPossible) {
        // Only a possible conversion gives Next the ConvertDatabase action.
        ShowPage(DbWizardResx.TitleReadyForConversion, _wizard.ConvertDatabase);
      } else {
        ShowPage(DbWizardResx.TitlePrerequisitesFailed, null);
      }
    }

    public void StepConversion() {
      _list.Items.Clear();
      ShowPage(DbWizardResx.TitleConversion, null);
    }

    /// <summary>
    /// A step that is still open when the next one starts has succeeded.
    /// </summary>
    public void OpenStep(string stepName) {
      CloseStep(true);
      AddLine(DbConversionWizard.CheckResult.Info, stepName, DbWizardResx.OpResProgress);
      // The line just added is the last one, and it stays the open step until CloseStep or the
      // next OpenStep.
      _step = _list.Items[_list.Items.Count - 1];
      // Refresh repaints at once, so the new line is drawn without waiting for the window's next
      // paint.
      Refresh();
    }

    public void CloseStep(bool successful) {
      if (_step != null) {
        _step.SubItems[1].Text = successful ? DbWizardResx.OpResOk : DbWizardResx.OpResFailure;
        // Success turns the icon back to Info and failure to Error, and the step is then cleared
        // so that a second call changes nothing.
        _step.ImageIndex = (int)(successful ? DbConversionWizard.CheckResult.Info : DbConversionWizard.CheckResult.Error);
        _step = null;
      }
    }

    public void LockInterface(bool fLock) {
      _next.Enabled = !fLock && _nextAction != null;
      _cancel.Enabled = !fLock;
      UseWaitCursor = fLock;
    }

    public void StepPostConversion(bool conversionSuccessful) {
      ShowPage(conversionSuccessful ? DbWizardResx.ConversionAccomplished : DbWizardResx.ConversionFailed, _wizard.GotoSummary);
    }

    public void StepSummarySuccess() {
      _next.Text = "Finish";
      ShowPage(DbWizardResx.ConversionAccomplished, () => {
        // ReOpenDatabase is set before Close, so it already holds once the form has closed.
        _wizard.ReOpenDatabase = true;
        Close();
      });
    }

    public void StepSummaryFailure(Exception conversionException, string backupCopyName) {
      _list.Items.Clear();
      AddLine(DbConversionWizard.CheckResult.Error, conversionException.Message, string.Empty);
      // The backup line is added only when a copy name is given.
      if (backupCopyName != null) {
        AddLine(DbConversionWizard.CheckResult.Info, string.Format(DbWizardResx.CopySavedAs, backupCopyName), string.Empty);
      }
      _next.Text = "Finish";
      // Here Finish only closes, without setting ReOpenDatabase.
      ShowPage(DbWizardResx.ConversionFailed, Close);
    }
  }
}
