using System.Windows.Forms;
using Soldetix.Builder.Framework.Controls;

namespace CyroRo.Apps.BackStage
{
    /// <summary>
    /// Lists the loaded libraries with their paths and versions, read again at each activation
    /// since libraries are loaded as the program goes.
    /// </summary>
    public class DiagnosticsContents : ContentsBase
    {
        private readonly AssemblyListView assemblyList;

        public DiagnosticsContents()
        {
            assemblyList = new AssemblyListView { Dock = DockStyle.Fill, Name = "assemblyList" };
            Controls.Add(assemblyList);
        }

        protected internal override void SendRaiseNotification(bool activate)
        {
            base.SendRaiseNotification(activate);
            if (activate)
            {
                assemblyList.PopulateAssemblyList();
            }
        }
    }
}
