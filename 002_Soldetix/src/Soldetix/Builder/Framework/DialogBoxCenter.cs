/*
 * Routes exceptions to error dialogs and shows the standard open and save file dialogs, each
 * parented by the window that the registered IFormManager returns. The three Exception overloads
 * all end in the first one, which chooses the dialog by the kind of exception. The file-dialog
 * methods copy their settings from a spec object, run ShowDialog through the IDialogNesting
 * service and report the chosen path through an out parameter.
 */
using DevExpress.XtraEditors;
using CyroRo.Apps.Framework;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Win32;
using Soldetix.Builder.Framework;
using Soldetix.Builder.Framework.Components;
using Soldetix.Builder.Framework.Forms;
using Soldetix.Builder.ServicesUI.WinTools;
using System;
using System.Windows.Forms;

namespace Soldetix.Builder.Framework
{
	/// <summary>
	/// Classe parcellizzata per gestire le finetre di dialogo base in MDI
	/// </summary>
	public static class DialogBoxCenter
	{
		/// <summary>
		/// Aggiorna la mdi parent in modo da mostrare l'errore avvenuto
		/// </summary>
		public static void Exception(Exception exc, string notStandardMessage, bool preOpenWindow)
		{
			// A BusinessException carries its own message for the user, so notStandardMessage is
			// ignored on this branch.
			if (exc is BusinessException)
			{
				// With an inner exception, the detailed notify dialog shows that inner cause.
				// Without one, only the message text is shown and preOpenWindow has no effect.
				if (exc.InnerException != null)
					ExceptionDialog.Notify(exc.Message, exc.InnerException, preOpenWindow);
				else
					DialogBoxUI.TextError(exc.Message);
			}
			else
			{
				// Any other exception uses notStandardMessage only when IsRegular accepts it, and
				// otherwise uses the generic ErrorOperation resource text.
				ExceptionDialog.Notify
				(
					(!notStandardMessage.IsRegular() ? DialogBoxCenterResx.ErrorOperation : notStandardMessage)
					, exc
					, preOpenWindow !=  false
				);
			}
		}

		/// <summary>
		/// Same as the full overload with preOpenWindow false.
		/// </summary>
		public static void Exception(Exception exc, string notStandardMessage)
		{
			Exception(exc, notStandardMessage, false);
		}

		/// <summary>
		/// Passes a null message, so the choice of text is left to the IsRegular check in the full
		/// overload.
		/// </summary>
		public static void Exception(Exception exc)
		{
			Exception(exc, null, false);
		}

		/// <summary>
		/// Always reports with the ErrorQuit resource text and returns true whatever happens in the
		/// dialog.
		/// </summary>
		public static bool ExceptionQuit(Exception exc)
		{
			ExceptionDialog.Notify(DialogBoxCenterResx.ErrorQuit, exc, false);
			return true;
		}

		/// <summary>
		/// Apri (Show) la modulistica standard
		/// </summary>
		public static bool StandardDialog(OpenFileSpec description, out string filePathChosen)
		{
			// Set before anything else, so the out parameter holds an empty string on every path
			// that returns false.
			filePathChosen = string.Empty;

			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.DefaultExt = description.DefaultExt;
				dlg.CheckFileExists = description.CheckFileExists;
				dlg.Filter = description.Filter;
				dlg.Title = description.Title;
				dlg.AutoUpgradeEnabled = true;
					
				// The dialog runs inside IDialogNesting.Execute and is parented by
				// GetDialogBoxParent. Any result other than OK, such as Cancel, returns false and
				// leaves the path empty.
				if (ServiceHub.Ptr
					.Get<IDialogNesting>()
					.Execute(() => dlg.ShowDialog(GetDialogBoxParent()))
					!= DialogResult.OK
					)
					return false;

				filePathChosen = dlg.FileName;
				return true;
			}
		}

		/// <summary>
		/// Trova il parent per mostrare una qualsiasi dialog, di default la MDI parent come da partenza
		/// </summary>
		private static IWin32Window GetDialogBoxParent()
		{
			// The parent is looked up through ServiceHub on each call rather than cached.
			return ServiceHub.Ptr.Get<IFormManager>().GetDialogBoxParent();
		}

		/// <summary>
		/// Apri (Show) la modulistica standard
		/// </summary>
		public static bool StandardDialog(SaveFileSpec description, out string filePathChosen)
		{
			filePathChosen = string.Empty;

			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.DefaultExt = description.DefaultExt;
				// Unlike the open dialog, this one checks only that the target path exists, since
				// the file is expected to be new or overwritten.
				dlg.CheckPathExists = description.CheckPathExists;
				dlg.Filter = description.Filter;
				dlg.Title = description.Title;
				dlg.AutoUpgradeEnabled = true;

				// Same nesting and parent handling as the open dialog. Anything but OK leaves
				// filePathChosen empty.
				if (ServiceHub.Ptr
					.Get<IDialogNesting>()
					.Execute(() => dlg.ShowDialog(GetDialogBoxParent()))
					!= DialogResult.OK
					)
					return false;

				filePathChosen = dlg.FileName;
				return true;
			}
		}
	}
}
