using Soldetix.Builder.Framework.Components;

namespace CyroRo.Apps.Adapters
{
  partial class PinnedMenuItem
  {
    private System.ComponentModel.IContainer components;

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
      this.txtNoPinned = new TextTranslator();

      // 
      // txtNoPinned
      // 
      this.txtNoPinned.ResText = "no pinned projects available";
    }

    private TextTranslator txtNoPinned;
  }
}
