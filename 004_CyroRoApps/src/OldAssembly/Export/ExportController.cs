/*
 * Shows the export wizard as a modal dialog owned by the given form, then disposes the wizard once
 * the dialog closes.
 */
#region

using System.Windows.Forms;

#endregion

namespace CyroRo.Apps.OldAssembly.Export {
public static class ExportController {
	#region Фасад

	public static void DoExport( Form form ) {
		using( ExportWizardCls wiz = new ExportWizardCls() ) {
			wiz.ShowDialog( form );
		}
	}
	#endregion
}
}
