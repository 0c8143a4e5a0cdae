using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.IO;

namespace Soldetix.Builder.Framework.Components
{
  #region snippet_SaveFileDialogSpec
  /// <summary>
  /// Save File Dialog Specifications
  /// </summary>
  public class SaveFileSpec : LocalizableComponent
  {
    private IContainer components;

    /// <summary>
    /// Default constructor
    /// </summary>
    public SaveFileSpec()
    {
      this.InitializeComponent();
      this.SetDefaultValues();
    }

    /// <summary>
    /// Constructor overload
    /// </summary>
    /// <param name="container">Container the component is added to</param>
    public SaveFileSpec(IContainer container)
    {
      container.Add(this);
      this.InitializeComponent();
      this.SetDefaultValues();
    }

    /// <summary>
    /// Empty strings instead of null, so the dialog settings can be passed on without null checks.
    /// </summary>
    private void SetDefaultValues()
    {
      this.DefaultExt = string.Empty;
      this.Title = string.Empty;
      this.Filter = string.Empty;
      // On by default, so the folder chosen for saving must already exist.
      this.CheckPathExists = true;
    }

    /// <summary>
    /// Default extension. Example: "xlsx" is added when user did'nt specify any.
    /// if ".xlsx" is chosen then "$(File).xlsx.xlsx" will be the result! 
    /// Specify default extensions without "."!
    /// </summary>
    [Browsable(true)]
    [Localizable(false)]
    [Description("Default file extenstion")]
    public string DefaultExt { get; set; }

    /// <summary>
    /// File save specification. For example "Excel-Files|*.xlsx;*.xlsm|Alle Dateien (*.*)|*.*"
    /// </summary>
    [Browsable(true)]
    [Localizable(true)]
    [Description("Save file dialog box file filter")]
    public string Filter { get; set; }

    /// <summary>
    /// The sheets title
    /// </summary>
    [Browsable(true)]
    [Localizable(true)]
    [Description("Save File dialog box title")]
    public string Title { get; set; }

    /// <summary>
    /// Whether the dialog accepts only a folder that already exists.
    /// </summary>
    [Browsable(true)]
    [Localizable(false)]
    [Description("Flag whether the chosen path must exists")]
    [DefaultValue(true)]
    public bool CheckPathExists { get; set; }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
  }
  #endregion
}
