using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace Soldetix.Builder.Framework.Components
{
  #region snippet_OpenFileDialogSpec
  /// <summary>
  /// Open File Dialog Specifications
  /// </summary>
  public class OpenFileSpec : LocalizableComponent
  {
    private IContainer components;

    /// <summary>
    /// Default constructor
    /// </summary>
    public OpenFileSpec()
    {
      this.InitializeComponent();
      this.SetDefaultValues();
    }

    /// <summary>
    /// Constructor overload
    /// </summary>
    /// <param name="container">Container the component is added to</param>
    public OpenFileSpec(IContainer container)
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
      this.Filter = string.Empty;
      this.Title = string.Empty;
      // On by default, so a path that doesn't exist can't be chosen for opening.
      this.CheckFileExists = true;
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
    /// File search mask. Example: "Excel files|*.xlsx;*.xlsm"
    /// Keep in mind that the last file extension in the list is used
    /// when user did'nt specify an extension!
    /// </summary>
    [Browsable(true)]
    [Localizable(true)]
    [Description("Open file dialog box file filter")]
    public string Filter { get; set; }

    /// <summary>
    /// The sheets title
    /// </summary>
    [Browsable(true)]
    [Localizable(true)]
    [Description("Open File dialog box title")]
    public string Title { get; set; }

    /// <summary>
    /// Whether the dialog accepts only files that already exist.
    /// </summary>
    [Browsable(true)]
    [Localizable(false)]
    [Description("Flag whether the chosen file must exists")]
    [DefaultValue(true)]
    public bool CheckFileExists { get; set; }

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
