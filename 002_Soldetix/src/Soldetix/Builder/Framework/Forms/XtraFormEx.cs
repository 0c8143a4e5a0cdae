/*
 * Extends XtraForm so that both the title-bar help button and the help key open help for the id
 * returned by HelpContextId, which subclasses override and which defaults to None.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Soldetix.Auriga.App.Services;

using Belsavo.Help;

using DevExpress.XtraEditors;

namespace Soldetix.Builder.Framework.Forms
{
	/// <summary>
	/// Überladung der XtraForm mit der Möglichkeit, auf Knopfdruck die Hilfe aufzurufen.
	/// </summary>
	public class XtraFormEx : XtraForm
	{
		#region BelsavoHelp

		protected virtual BelsavoHelpId HelpContextId()
		{
			return BelsavoHelpId.None;
		}

		#endregion

		#region Eventhandlers

		protected override void OnHelpButtonClicked( CancelEventArgs e )
		{
			// Cancelling stops Windows Forms from entering its context-help mode, so the help
			// service opens instead.
			e.Cancel = true;
			this.RequestHelp();

			base.OnHelpButtonClicked(e);
		}

		protected override void OnHelpRequested( HelpEventArgs hevent )
		{
			// Marking the event handled keeps the help request from travelling up to parent
			// controls.
			hevent.Handled = true;
			this.RequestHelp();

			base.OnHelpRequested(hevent);
		}

		private void RequestHelp()
		{
			IHelpInvoker helpInvoker = ServiceHub.Ptr.Get < IHelpInvoker >( false );
			helpInvoker.RequestHelp<BelsavoHelpId>(this.HelpContextId());
		}

		#endregion
	}
}
