/*
 * Dialog that edits a PasteStructureParams in place. Execute fills the controls from the params,
 * shows the form centred, writes the choices back and returns whether OK was chosen. The first
 * radio pair chooses between copying the source project under a new name and copying only its
 * subprojects. In the second case a second pair chooses between renaming duplicates with a suffix
 * and skipping them. The three outcomes map to Root, SubRename and SubSkip.
 */
using System;
using System.Windows.Forms;
using Belsavo.Apps.Defs.UI;
using Belsavo.Help;
using Soldetix.Builder.Framework.DvExpress;
using Soldetix.Builder.Framework.Forms;
using Soldetix.Builder.ServicesUI.WinTools;

namespace CyroRo.Apps.OldAssembly
{
	public partial class PasteStructureParamsForm : DialogBoxEx
	{
		public PasteStructureParamsForm()
		{
			InitializeComponent();
		}

        public static bool Execute(PasteStructureParams prms)
        {
            using (var form = new PasteStructureParamsForm())
            {
                form.InitParams(prms);
                var dialogResult = DialogBoxUI.CenteredDialog(form);
                // Values are written back whatever the dialog result, so callers rely on the
                // return value to know whether to use them.
                form.ReturnParams(prms);

                return dialogResult == DialogResult.OK;
            }
        }

        private void ReturnParams(PasteStructureParams prms)
        {
            prms.OutRootName = tbSourceRename.Text;
            prms.OutSuffix = tbDuplicateSuffix.Text;
            prms.Policy = getPolicy();
        }

        private PolicyPasteStructure getPolicy()
        {
            // Copying the source wins; the duplicate radios matter only when just subprojects are
            // copied.
            if (radioSourceCopy.Checked)
                return PolicyPasteStructure.Root;
            return radioDuplicatesRename.Checked ? PolicyPasteStructure.SubRename
                    : PolicyPasteStructure.SubSkip;
        }

        private void InitParams(PasteStructureParams prms)
        {
            var fullName = ClientCtx.VTasks.GetTaskFullName(prms.SourceTaskId);

            tbSourceTask.Text = fullName.Path;
            tbSourceRename.Text = fullName.Name;
            tbTargetTask.Text = prms.TargetTaskId.IsNotNull ? ClientCtx.VTasks.GetTaskPath(
                prms.TargetTaskId) : ttRootName.ResText;
            tbDuplicateSuffix.Text = prms.OutSuffix;

            // With Root the duplicate pair falls to the rename branch below.
            if (prms.Policy == PolicyPasteStructure.Root)
                radioSourceCopy.Checked = true;
            else
                radioSourceSkip.Checked = true;

            if (prms.Policy == PolicyPasteStructure.SubSkip)
                radioDuplicatesSkip.Checked = true;
            else
                radioDuplicatesRename.Checked = true;

            // Applies the enabled state for the initial selection.
            onRadioChanged();
        }

        private void radioChanged_CheckedChanged(object sender, EventArgs e)
        {
            onRadioChanged();
        }

        protected override BelsavoHelpId HelpContextId()
        {
            return BelsavoHelpId.PasteStructureParamsForm;
        }

        private void onRadioChanged()
        {
            tbSourceRename.Enabled = radioSourceCopy.Checked;
            tbDuplicateSuffix.Enabled = radioDuplicatesRename.Checked;
            // The duplicate policy only applies when subprojects alone are copied.
            gbPolicyDuplicate.Enabled = radioSourceSkip.Checked;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!VerifyControls())
                return;

            DialogResult = DialogResult.OK;
            Close();
        }

        private bool VerifyControls()
        {
            var policy = getPolicy();
            // The non-short-circuit & runs both validators, so both fields get their error
            // indicators in one pass.
            return UiValidator.PasteStructTaskName(errorProvider, tbSourceRename, 
                policy == PolicyPasteStructure.Root)
                & UiValidator.PasteStructSuffix(errorProvider, tbDuplicateSuffix, 
                    policy == PolicyPasteStructure.SubRename);
        }
    }
}
