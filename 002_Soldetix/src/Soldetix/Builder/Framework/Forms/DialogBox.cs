using System.Windows.Forms;

namespace Soldetix.Builder.Framework.Forms
{
	/// <summary>
	/// Base of the program's dialogs: a fixed frame without minimize and maximize boxes, kept out of
	/// the taskbar and centred on its parent, with the help button of XtraFormEx.
	/// </summary>
	public class DialogBox : XtraFormEx
	{
		public DialogBox()
		{
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.HelpButton = true;
		}
	}
}
