/*
 * A read-only text box is filled, on the first activation that finds a registered change log, with
 * text built from that log. Each version gets a line, then each of its items gets an indented line
 * with its localized type label and title, and the item's description is indented further below it
 * when there is one. A blank line follows each version.
 */
using System.Text;
using System.Windows.Forms;
using Belsavo.Apps.Defs;
using Soldetix.Auriga.App.Services;

namespace CyroRo.Apps.BackStage
{
    /// <summary>
    /// Shows the change log the program registers as IApkChangeLog: each version with its items,
    /// labelled by their type. Without a registered change log the page stays empty.
    /// </summary>
    public class ChangelogContents : ContentsBase
    {
        private readonly TextBox logText;

        public ChangelogContents()
        {
            logText = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Name = "logText" };
            Controls.Add(logText);
        }

        protected internal override void SendRaiseNotification(bool activate)
        {
            base.SendRaiseNotification(activate);
            // The log does not change while the program runs, so it is written once.
            if (activate && logText.TextLength == 0 && ServiceHub.Ptr.Get<IApkChangeLog>(out var changeLog, true))
            {
                logText.Text = FormatLog(changeLog);
            }
        }

        internal static string FormatLog(IApkChangeLog changeLog)
        {
            var text = new StringBuilder();
            for (int index = 0; index < changeLog.GetCount(); index++)
            {
                var (version, items) = changeLog.GetItem(index);
                text.AppendLine(version.ToString());
                foreach (ChangeLogItem item in items)
                {
                    // For example, an item of type Fixed titled Crash on save gives four spaces,
                    // the ItemTypeBugFix text, a colon, a space and Crash on save.
                    text.AppendLine("    " + GetTypeLabel(item.Type) + ": " + item.Title);
                    if (!string.IsNullOrEmpty(item.Description))
                    {
                        text.AppendLine("        " + item.Description);
                    }
                }
                text.AppendLine();
            }
            return text.ToString();
        }

        private static string GetTypeLabel(ChangeLogItemType type)
        {
            switch (type)
            {
                case ChangeLogItemType.NewFeature: return ChangeLogResx.ItemTypeNewFeature;
                case ChangeLogItemType.Change: return ChangeLogResx.ItemTypeChange;
                case ChangeLogItemType.Improvement: return ChangeLogResx.ItemTypeImprovement;
                case ChangeLogItemType.Fixed: return ChangeLogResx.ItemTypeBugFix;
                case ChangeLogItemType.Technical: return ChangeLogResx.ItemTypeTechnical;
                // Any other value, including one not named above, is labelled with the
                // ItemTypeInfo text.
                default: return ChangeLogResx.ItemTypeInfo;
            }
        }
    }
}
