/*
 * Shows the updates log read-only in a docked text box, and on Reinitialize replaces the text only
 * when the log's serial differs from the last one loaded.
 */
using Belsavo.Help;
using Soldetix.Auriga.Db.Types;
using System.Windows.Forms;

namespace CyroRo.Apps.BackStage
{
	public partial class UpdatesLogPart : PartBase, Belsavo.Apps.Defs.IHelpContextProvider
	{
		public UpdatesLogPart()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Starts at -1 so the first Reinitialize loads the log unless its serial is also -1.
		/// </summary>
		int _serial = -1;

		public override void Reinitialize()
		{
			var log = CoreCtx.Updates.Log;

			if (log.Serial == _serial)
				return;

			_serial = log.Serial;

			logText.Text = log.GetValue();
			base.Reinitialize();
		}

		public BelsavoHelpId HelpContextId()
			=> BelsavoHelpId.CyroRo_BackStage_UpdatesLogPart;
	}
}
