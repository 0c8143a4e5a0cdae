/*
 * Edits one task in a modal dialog. EditOneTask creates the form and copies the main form's font.
 * SetupData loads the task's fields into the editors and keeps the task in taskInEdition, and then
 * the form is shown centred. Save runs every validator, builds a favourite value and a rate
 * policy, and passes everything to StandardOperations.Project.UpdateCls, closing only when that
 * returns true. The check-box handlers keep container, pinned and favourite exclusive.
 */
using System.Drawing;
using System.Windows.Forms;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework.DvExpress;
using DevExpress.XtraEditors.Repository;
using CyroRo.Apps.Adapters;
using Belsavo.Help;
using Soldetix.Builder.Framework.Forms;

namespace CyroRo.Apps.OldAssembly {
	public partial class FrmTaskInfo : DialogBox {
		/// <summary>
		/// Assigned only in SetupData; Save, Delete and CanChangeHidden all read its Id, so
		/// SetupData must run before the dialog is shown.
		/// </summary>
		private Server.IDtoProject taskInEdition;

		public FrmTaskInfo() {
			InitializeComponent();

			ComboFilterHiddenInvoiced.SetupInv(cmbInvoiced);

			// Task-only is the default, so an untouched dialog maps to ProjectOnly in
			// getRatePolicy.
			rbTaskOnly.Checked = true;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void SetupData(Server.IDtoProject taskData) {
			if (taskData == null) {
				// Rejects a null task before any field or editor is touched.
				throw CheckPoint.ParameterIsNull("taskData");
			}

			taskInEdition = taskData;
			
			this.tbName.Text = taskInEdition.Name.ValueNative;
			this.tbNickname.Text = taskInEdition.Nickname.ValueNative;
			this.tbDescription.Text = taskInEdition.Description.ValueNative;
			this.tbCreated.Text = FormattingCenter.Date.Format(taskInEdition.DateCreated);
            
            // Favourite holds a single value, so at most one of these two boxes is checked;
            // Regular leaves both unchecked.
            chkPinned.Checked = (taskInEdition.Favourite == CyroRo.Server.ProjectFavourite.Pinned);
            chkFavourite.Checked = (taskInEdition.Favourite == CyroRo.Server.ProjectFavourite.Favourite);
									
			chkContainer.Checked = taskInEdition.IsContainer.ValueNative;
			chkHidden.Checked = taskInEdition.IsHidden.ValueNative;
			// Locks the hidden box when the task's visibility status is DeepHidden.
			this.chkHidden.Enabled = CanChangeHidden();

			cmbInvoiced.SelectedIndex = ComboFilterHiddenInvoiced.BoolTriToInv(taskInEdition.InitInvoiced);

			tbRate.Text = FormattingCenter.Currency.ToString(taskInEdition.Rate);

			// Applied explicitly because CheckedChanged fires only on a real change. An unchanged
			// container box would otherwise leave pinned and favourite in their designer state.
			OnContainerChanged();
		}

		private bool CanChangeHidden() {
            return ClientCtx.VTasks.GetTaskVisibilityStatus(taskInEdition.Id) != TaskVisibilityStatus.DeepHidden;
        }

		public static void EditOneTask( Server.IDtoProject taskData ) {
			using (var frm = new FrmTaskInfo()) {
				frm.Font = Soldetix.Auriga.App.Services.ServiceHub.Ptr.Get<Soldetix.Auriga.App.WinForms.IFormManager>(false).Form.Font;
				frm.SetupData(taskData);
				Soldetix.Builder.ServicesUI.WinTools.DialogBoxUI.CenteredDialog(frm);
			}
		}

		private void btnSave_Click( object sender, System.EventArgs e ) {
			// Each validator is a separate statement, so all four run and mark their fields before
			// the combined check, instead of stopping at the first failure.
			bool nameOk = UiValidator.TaskName(taskErrorProvider, tbName);

            DbDecimalWn rateout;

            bool nicknameOk = UiValidator.TaskNickame(taskErrorProvider, tbNickname);

            bool descriptionOk = UiValidator.TaskDescription(taskErrorProvider, (DevExpress.XtraEditors.TextEdit)tbDescription);

            // rateout is used only after rateOk is true.
            bool rateOk = UiValidator.TaskRate(taskErrorProvider, tbRate, lblPerHour, out rateout);

            if (!nameOk || !nicknameOk || !descriptionOk || !rateOk) {
				return;
			}

			bool hideOwn = chkHidden.Checked;
            CyroRo.Server.PolicyChangeProjectRate policy = getRatePolicy();

            CyroRo.Server.ProjectFavourite favValue = CyroRo.Server.ProjectFavourite.Regular;

            // If both boxes were somehow checked, Favourite wins because it is tested last; with
            // neither checked the value stays Regular.
            if (chkPinned.Checked)
                favValue = CyroRo.Server.ProjectFavourite.Pinned;

            if (chkFavourite.Checked)
                favValue = CyroRo.Server.ProjectFavourite.Favourite;

            if (!StandardOperations.Project.UpdateCls(taskInEdition.Id
													, tbName.Text
													, tbNickname.Text
													, tbDescription.Text
													, chkContainer.Checked
                                                    , favValue
													, hideOwn
													, rateout
													, policy
													, ComboFilterHiddenInvoiced.InvoicedToBoolTri(cmbInvoiced)
													)) {
				// When the update fails, the dialog stays open with the user's edits intact.
				return;
			}
			this.Close();
		}

        /// <summary>
        /// Tests AllItems first and then rbNonInvoiced, which maps to InvoicedOnly; otherwise it
        /// falls back to ProjectOnly.
        /// </summary>
        CyroRo.Server.PolicyChangeProjectRate getRatePolicy() {
            if (rbAllItems.Checked) {
                return CyroRo.Server.PolicyChangeProjectRate.AllItems;
            }

            if (rbNonInvoiced.Checked) {
                return CyroRo.Server.PolicyChangeProjectRate.InvoicedOnly;
            }

            return CyroRo.Server.PolicyChangeProjectRate.ProjectOnly;
        }

		private void btnDelete_Click( object sender, System.EventArgs e ) {
			// The dialog closes only when Delete reports success.
			if (StandardOperations.Project.Delete(taskInEdition.Id)) {
				this.Close();
			}
		}

		private void tbRate_Leave( object sender, System.EventArgs e ) {
			// Runs on focus loss, so the rate is formatted and checked before Save is pressed.
			UiValidator.TaskRateFormatter(taskErrorProvider, tbRate, lblPerHour);
		}

		protected override BelsavoHelpId HelpContextId() {
			return BelsavoHelpId.FrmTaskInfo;
		}

		private void chkContainer_CheckedChanged( object sender, System.EventArgs e ) {
			OnContainerChanged();
		}

		/// <summary>
		/// Container wins: checking it clears and disables pinned and favourite, and unchecking it
		/// only re-enables them.
		/// </summary>
		private void OnContainerChanged() {
			if (chkContainer.Checked) {
				chkPinned.Checked = false;
                chkPinned.Enabled = false;
                chkFavourite.Checked = false;
                chkFavourite.Enabled = false;
				return;
			}
            chkPinned.Enabled = true;
            chkFavourite.Enabled = true;
		}

		private void chkPinned_CheckedChanged(object sender, System.EventArgs e) {
			// Clearing the container box fires its handler, which re-enables this box and the
			// favourite box; unchecking pinned changes nothing else.
			if (chkPinned.Checked) {
				this.chkContainer.Checked = false;
                this.chkFavourite.Checked = false;
			}
		}

        /// <summary>
        /// All three (Favourite, Pinned, Container) are mutually exclusive groups
        /// </summary>
        private void chkFavourite_CheckedChanged(object sender, System.EventArgs e) {
			if (chkFavourite.Checked) {
				this.chkContainer.Checked = false;
                this.chkPinned.Checked = false;
			}
        }
	}
}
