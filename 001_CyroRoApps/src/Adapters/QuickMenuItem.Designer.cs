using System.ComponentModel;

namespace CyroRo.Apps.Adapters
{
  partial class QuickMenuItem
  {
    private IContainer components;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new Container();
    }
  }
}
