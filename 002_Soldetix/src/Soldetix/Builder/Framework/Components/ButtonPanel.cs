/*
 * Lays out the visible button children of a bottom-docked panel as one horizontally centred row of
 * equal-sized buttons. Any change that can affect the row calls Relayout: a new button size, the
 * auto-expand flag, panel size or visibility, a button being added or removed, or a button's own
 * visibility. Relayout returns at once until EndInit has set panelInitialized. With auto-expand
 * on, every button is widened to fit the widest measured caption.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Soldetix.Builder.Framework.Components
{
  /// <summary>
  /// Standard button panel for the dialogs with auto sizing for the buttons and horizontally lined up
  /// </summary>
  public class ButtonPanel : PanelControl
  {
    /// <summary>
    /// The default of 75 by 23 matches the DefaultValue attribute on ButtonSize, so the designer
    /// serializes only sizes that differ from it.
    /// </summary>
    private Size btnSize = new Size(75, 23);
    /// <summary>
    /// Added to the button height to get the panel height, so 23 + 25 gives a panel 48 high.
    /// </summary>
    private const int extraMarginInHorzAutoLayout = 25;
    /// <summary>
    /// Padding added to each measured caption width when AutoExpandButtons is on.
    /// </summary>
    private const int extraMarginInButtonAutoSize = 15;
    private const int btnHorizontalSpace = 10;

    private bool autoExpandButtons;
    /// <summary>
    /// Stays false until EndInit; while false, Relayout does nothing.
    /// </summary>
    private bool panelInitialized;

    [Browsable(true)]
    [Description("Buttons Size")]
    [DefaultValue(typeof(Size), "75,23")]
    public Size ButtonSize
    {
      get
      {
        return this.btnSize;
      }

      set
      {
        if (this.btnSize != value)
        {
          this.btnSize = value;
          this.Relayout();
        }
      }
    }

    [Browsable(true)]
    [Description("Button Autoexpansion Flag")]
    [DefaultValue(false)]
    public bool AutoExpandButtons
    {
      get
      {
        return this.autoExpandButtons;
      }

      set
      {
        if (this.autoExpandButtons != value)
        {
          this.autoExpandButtons = value;
          this.Relayout();
        }
      }
    }

    public ButtonPanel()
    {
      this.InitializeComponent();
      this.Relayout();
    }

    public ButtonPanel(IContainer container)
    {
      // Registering with the container first means the container disposes this panel along with
      // its other components.
      container.Add(this);
      this.InitializeComponent();
      this.Relayout();
    }

    public override void EndInit()
    {
      base.EndInit();
      this.panelInitialized = true;
      this.Relayout();
    }

    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      this.Relayout();
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      this.Relayout();
    }

    protected override void OnControlAdded(ControlEventArgs e)
    {
      // Only IButtonControl children are tracked, so showing or hiding them lays the panel out again.
      if (e.Control is IButtonControl)
      {
        // Subscribing here and unsubscribing in OnControlRemoved keeps one handler per button, so
        // a removed button no longer triggers layout.
        e.Control.VisibleChanged += this.buttonVisibilityChanged;
        this.Relayout();
      }

      base.OnControlAdded(e);
    }

    protected override void OnControlRemoved(ControlEventArgs e)
    {
      if (e.Control is IButtonControl)
      {
        e.Control.VisibleChanged -= this.buttonVisibilityChanged;
        this.Relayout();
      }

      base.OnControlRemoved(e);
    }

    private void buttonVisibilityChanged(object sender, EventArgs e)
    {
      this.Relayout();
    }

    /// <summary>
    /// Works out one width for all visible buttons, sets the panel height, then places the buttons
    /// left to right from a centred start point.
    /// </summary>
    private void Relayout()
    {
      if (!this.panelInitialized)
      {
        return;
      }

      int controlWidth = this.ButtonSize.Width;
      // Buttons are taken in Controls order, which is their left-to-right order on screen; hidden
      // buttons take no space.
      var visibleButtons = new List<Control>(this.Controls
                                                 .Cast<Control>().Where(control =>
                                                                        (control is IButtonControl) &&
                                                                          control.Visible));
      int nrVisibleButtons = visibleButtons.Count;
      {
        // With no visible buttons nothing is moved and the panel height is left unchanged.
        if (nrVisibleButtons == 0)
        {
          return;
        }
      }

      if (this.autoExpandButtons)
      {
        // Reading Handle creates the window handle if it does not exist yet. Width never drops
        // below ButtonSize.Width: a caption measuring 90 gives max(15 + 90, 75) = 105 for every
        // button.
        using (Graphics gr = Graphics.FromHwnd(this.Handle))
        {
          foreach (Control control in visibleButtons)
          {
            controlWidth = Math.Max((extraMarginInButtonAutoSize +
                                     ((int)gr.MeasureString(control.Text, control.Font).Width)),
                                     controlWidth);
          }
        }
      }

      this.SuspendLayout();
      // The height is forced on every layout, so a height set elsewhere is overwritten.
      this.Height = this.ButtonSize.Height + extraMarginInHorzAutoLayout;
      // Example: client width 400 and 3 buttons of 75 give x = (400 - 225 - 20) / 2 = 77; a client
      // height of 48 and button height of 23 give y = (48 - 23) / 2 = 12. A row wider than the
      // panel gives a negative x.
      Point startPosition = new Point(
        ((this.ClientRectangle.Width - (nrVisibleButtons * controlWidth) -
          ((nrVisibleButtons - 1) * btnHorizontalSpace)) / 2),
        ((this.ClientRectangle.Height - this.ButtonSize.Height) / 2));

      foreach (Control control in visibleButtons)
      {
        control.Location = startPosition;
        control.Size = new Size(controlWidth, this.ButtonSize.Height);
        // The next button starts one width plus 10 further right.
        startPosition.Offset(controlWidth + btnHorizontalSpace, 0);
      }

      this.ResumeLayout();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Docks the panel to the bottom of its parent and removes its border.
    /// </summary>
    private void InitializeComponent()
    {
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // flowLayoutPanel1
      this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Size = new System.Drawing.Size(200, 100);
      this.flowLayoutPanel1.TabIndex = 0;
      // Appearance
      this.Appearance.Options.UseBackColor = true;
      this.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.Dock = System.Windows.Forms.DockStyle.Bottom;
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);

    }
    private IContainer components;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
  }
}
