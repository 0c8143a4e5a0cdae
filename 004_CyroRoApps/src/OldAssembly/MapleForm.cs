using System;
using System.ComponentModel;

using DevExpress.XtraEditors;
using Belsavo.Help;
using Soldetix.Auriga.Db.Types;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;

namespace CyroRo.Apps.OldAssembly
{
	/// <summary>
	/// Base for the app's forms: settings are saved on closing, status-bar text is pushed on
	/// activation and cleared on deactivation, and the default help id is None.
	/// </summary>
	internal class MapleForm : XtraForm, IFormHelpIdProvider
	{
		protected virtual void RememberSettings() {
		}
		public virtual MapleFormType FormType 
		{ 
			get { 
				return MapleFormType.None; }
		}
		/// <summary>
		/// Hidden until shown explicitly, so construction never flashes the form.
		/// </summary>
		protected internal MapleForm() {
			Visible = false;
		}
		/// <summary>
		/// Forces the display of any secondary text of the form in the 
		/// StatusBar.
		/// </summary>
		protected override void OnActivated(EventArgs e) {
			ForceStatusBarText();
			base.OnActivated(e);
		}
		protected virtual void ForceStatusBarText() {
		}
		protected override void OnDeactivate(EventArgs e) {
			IFormManager form = ServiceHub.Ptr.Get<IFormManager>();
			// Assumes the form manager's main form is a CyroRoForm; any other main form makes
			// this cast throw.
			CyroRoForm mxf = (CyroRoForm)form.Form;
			mxf.ClearStatusBarText();
			base.OnDeactivate(e);
		}
		/// <summary>
		/// Creating the handle can resize the form, so the height set before creation is put back
		/// afterwards.
		/// </summary>
		protected override void OnCreateControl() {
			int wantedHeight = Height;
			base.OnCreateControl();
			Height = wantedHeight;
		}
		protected override void OnClosing(CancelEventArgs e) {
			RememberSettings();
			base.OnClosing(e);
		}
		public virtual BelsavoHelpId HelpContextId() {
			return BelsavoHelpId.None;
		}
	}
}
