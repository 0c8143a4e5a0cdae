using Soldetix.Auriga.Bs.Core;
using System;
using System.Windows.Forms;

namespace Soldetix.Builder.Framework
{
	/// <summary>
	/// Extender per i controlli Winforms
	/// </summary>
	public static class ControlExtension
	{
		/// <summary>
		/// Ricerca un controllo padre di tipo <typeparamref name="T1"/> nella gerarchia del <paramref name="control"/>
		/// </summary>
		public static Control FindParent<T1>(this Control control)
			where T1 : Control
		{
			return FindParent(control, IsControlOfType<T1>);
		}

		/// <summary>
		/// Predicate che accerta che il controllo <paramref name="control"/> sia di tipo <typeparamref name="T1"/>
		/// </summary>
		public static bool IsControlOfType<T1>(Control control)
			where T1 : Control
		{
			return (control is T1);
		}

		/// <summary>
		/// Cerca nel relazione padre-figlio ascendente partendo dal <paramref name="control"/> il primo genitore che soddisfa a <paramref name="predicate"/>.
		/// </summary>
		public static Control FindParent(this Control control, Func<Control, bool> predicate)
		{
		// ricerco nel parent
			while (control != null)
			{
				// The starting control is tested first, so a control that already matches is
				// returned as itself.
				if (predicate(control))
					break;
				// Moving up through Parent only; if nothing matches, the loop runs off the top of
				// the chain and null is returned.
				control = control.Parent;
			}

			return control;
		}

		/// <summary>
		/// Verifica se le istruzioni sul controllo devono essere eseguite in maniera marshalled
		/// Nel caso richiama la funzione nel thread Gui.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="fnAction"></param>
		/// <exception cref="ObjectDisposedException">The control's handle is in an invalid state. </exception>
		public static void InvokeIfRequired(this Control control, Action fnAction)
		{
			if (control.InvokeRequired)
			{
				// Invoke is synchronous: the caller blocks until the UI thread has run fnAction,
				// and exceptions from fnAction surface here.
				control.Invoke(fnAction);
			}
			else
			{
				fnAction();
			}
		}
	}
}
