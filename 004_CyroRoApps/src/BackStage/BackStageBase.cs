/*
 * Shows a backstage page as a title, a separator line and a fill panel that holds the page's
 * contents. The constructor builds these controls, so a derived page's constructor can call
 * SetContents, which runs after the base constructor. SendRaiseNotification passes activation on
 * to the single ContentsBase in the panel. HelpContextId answers None unless a page overrides it.
 */
using System.Drawing;
using System.Windows.Forms;
using Belsavo.Help;
using Soldetix.Builder.Framework.Controls;

namespace CyroRo.Apps.BackStage
{
    /// <summary>
    /// A backstage page: its title, a separator line and a panel that holds the page's single
    /// ContentsBase control, which receives the activation notifications.
    /// </summary>
    public class BackStageBase : UserControl
    {
        private SoldetixSepLine soldetixLine;
        protected Panel contentsPanel;
        protected Label backStageTitle;

        public BackStageBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Places the page's contents under its title; pages without a designer call this once.
        /// </summary>
        protected void SetContents(string title, ContentsBase contents)
        {
            backStageTitle.Text = title;
            contents.BackColor = Color.Transparent;
            contents.Dock = DockStyle.Fill;
            // A second call adds a second control, after which SendRaiseNotification throws.
            contentsPanel.Controls.Add(contents);
        }

        /// <summary>
        /// Pages without a help topic of their own answer None.
        /// </summary>
        public virtual BelsavoHelpId HelpContextId()
        {
            return BelsavoHelpId.None;
        }

        /// <summary>
        /// Tells the contents control that the page was activated or left. The panel must hold
        /// exactly one control, and it must be a ContentsBase.
        /// </summary>
        public void SendRaiseNotification(bool activate)
        {
            // An empty panel also throws here, for a page that never called SetContents.
            if (contentsPanel.Controls.Count != 1)
            {
                throw ExceptionFactory.BackStageContentsNoSingleControl();
            }

            ContentsBase contents = contentsPanel.Controls[0] as ContentsBase;
            if (contents == null)
            {
                throw ExceptionFactory.BackStageContentsNotContentsBase(contentsPanel.Controls[0].GetType().Name);
            }

            contents.SendRaiseNotification(activate);
        }

        /// <summary>
        /// The panel is added first and the title last, so the title docks at the very top, the
        /// line under it, and the panel fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.backStageTitle = new System.Windows.Forms.Label();
            this.soldetixLine = new Soldetix.Builder.Framework.Controls.SoldetixSepLine();
            this.contentsPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // backStageTitle
            // 
            this.backStageTitle.BackColor = System.Drawing.Color.Transparent;
            this.backStageTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.backStageTitle.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.backStageTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.backStageTitle.Location = new System.Drawing.Point(0, 20);
            this.backStageTitle.Name = "backStageTitle";
            this.backStageTitle.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.backStageTitle.Size = new System.Drawing.Size(690, 30);
            this.backStageTitle.TabIndex = 0;
            // 
            // soldetixLine
            // 
            this.soldetixLine.BackColor = System.Drawing.Color.Transparent;
            this.soldetixLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.soldetixLine.Location = new System.Drawing.Point(0, 50);
            this.soldetixLine.Name = "soldetixLine";
            this.soldetixLine.Size = new System.Drawing.Size(690, 5);
            this.soldetixLine.TabIndex = 1;
            // 
            // contentsPanel
            // 
            this.contentsPanel.BackColor = System.Drawing.Color.Transparent;
            this.contentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentsPanel.Location = new System.Drawing.Point(0, 55);
            this.contentsPanel.Name = "contentsPanel";
            this.contentsPanel.Size = new System.Drawing.Size(690, 231);
            this.contentsPanel.TabIndex = 2;
            // 
            // BackStageBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.contentsPanel);
            this.Controls.Add(this.soldetixLine);
            this.Controls.Add(this.backStageTitle);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "BackStageBase";
            this.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.Size = new System.Drawing.Size(690, 306);
            this.ResumeLayout(false);
        }
    }
}
