/*
 * A user control with a tool strip of three buttons, each tagged with one TaskTreeVisibility
 * value. Clicking a button assigns its value to TreeVisibility. The setter ignores an unchanged
 * value; otherwise it stores the value, re-checks the buttons so that only the matching one is
 * checked, and raises VisibilityChanged. The constructor builds the button array before calling
 * UpdateButtons, because that method walks the array.
 */
using System;
using System.Windows.Forms;

namespace CyroRo.Apps.Adapters
{
    /// <summary>
    /// Three buttons choosing which tasks a task tree shows: the regular ones, also the first
    /// hidden task of each hidden branch, or all of them.
    /// </summary>
    public class TreeVisibilityMenu : UserControl
    {
        private readonly ToolStrip toolStrip;
        private readonly ToolStripButton[] buttons;
        /// <summary>
        /// Starts at the enum's default value; setting that same value later raises no event.
        /// </summary>
        private TaskTreeVisibility treeVisibility;

        public event Action VisibilityChanged;

        public TreeVisibilityMenu()
        {
            buttons = new[]
            {
                MakeButton(TaskTreeVisibility.Regular, Properties.Resources.tv_01_regular, "Regular", "Regular tasks"),
                MakeButton(TaskTreeVisibility.FirstHidden, Properties.Resources.tv_02_firsthidden, "Hidden", "Regular tasks and the first hidden ones"),
                MakeButton(TaskTreeVisibility.All, Properties.Resources.tv_03_all, "All", "All tasks"),
            };

            toolStrip = new ToolStrip
            {
                Dock = DockStyle.Fill,
                GripStyle = ToolStripGripStyle.Hidden,
                BackColor = System.Drawing.Color.Transparent,
            };
            toolStrip.Items.AddRange(buttons);
            Controls.Add(toolStrip);
            Size = new System.Drawing.Size(200, 25);

            UpdateButtons();
        }

        public TaskTreeVisibility TreeVisibility
        {
            get { return treeVisibility; }
            set
            {
                // Returning here keeps a click on the already checked button from raising
                // VisibilityChanged again.
                if (treeVisibility == value)
                    return;

                treeVisibility = value;
                UpdateButtons();
                VisibilityChanged?.Invoke();
            }
        }

        private ToolStripButton MakeButton(TaskTreeVisibility visibility, System.Drawing.Image image, string text, string toolTip)
        {
            // The lambda captures this button's own visibility value. Tag holds the same value so
            // that UpdateButtons can compare against it.
            return new ToolStripButton(text, image, (sender, e) => TreeVisibility = visibility)
            {
                ToolTipText = toolTip,
                Tag = visibility,
            };
        }

        private void UpdateButtons()
        {
            // The cast unboxes the value that MakeButton stored in Tag.
            foreach (var button in buttons)
                button.Checked = (TaskTreeVisibility)button.Tag == treeVisibility;
        }
    }
}
