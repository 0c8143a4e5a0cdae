using System;
using System.Windows.Forms;

using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.Bs.Tools;

namespace Soldetix.Builder.ServicesUI.WinTools
{
	/// <summary>
	/// Shows forms and message boxes modally, centred on the window that the form manager gives as
	/// the dialog parent, and runs them through IDialogNesting so that other dialogs are held off
	/// meanwhile.
	/// </summary>
	public static class DialogBoxUI
	{
		public static DialogResult CenteredDialog(Form dialog)
		{
			return CenteredDialog(dialog, GetDialogBoxParent());
		}

		/// <summary>
		/// A null owner centres the dialog on the screen.
		/// </summary>
		public static DialogResult CenteredDialog(Form dialog, IWin32Window owner)
		{
			dialog.StartPosition = owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
			return ServiceHub.Ptr.Get<IDialogNesting>().Execute(() => dialog.ShowDialog(owner));
		}

		public static void TextInfo(string text)
		{
			Show(GetDialogBoxParent(), text, AppInfo.Ptr.Name, MessageBoxIcon.Information);
		}

		public static void TextWarning(string text)
		{
			Show(GetDialogBoxParent(), text, AppInfo.Ptr.Name, MessageBoxIcon.Warning);
		}

		public static void TextError(string text)
		{
			Show(GetDialogBoxParent(), text, AppInfo.Ptr.Name, MessageBoxIcon.Error);
		}

		public static void Show(IWin32Window owner, string text, string caption)
		{
			Show(owner, text, caption, MessageBoxIcon.None);
		}

		private static void Show(IWin32Window owner, string text, string caption, MessageBoxIcon icon)
		{
			ServiceHub.Ptr.Get<IDialogNesting>().Execute(() => MessageBox.Show(owner, text, caption, MessageBoxButtons.OK, icon));
		}

		private static IWin32Window GetDialogBoxParent()
		{
			return ServiceHub.Ptr.Get<IFormManager>().GetDialogBoxParent();
		}
	}
}
