/*
 * Shows a recovery dialog offering to delete both settings files, open the settings folder in the
 * shell, or switch the interface language. The language combo is filled and set to its first item
 * before its change handler is attached, so the initial selection does not reload any text. Each
 * language change sets the runtime language, rereads every caption from this form's resources,
 * then rebuilds the combo. The caller reads the outcome from DialogResult: Yes from btnRegular, No
 * from btnQuit.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Builder.ServicesUI.WinTools;
using Soldetix.Auriga.Bs.Tools;

namespace CyroRo.Apps {
	/// <summary>
	/// Safe mode connection dialog.
	/// </summary>
	public class DlgSafeMode : Soldetix.Builder.Framework.Forms.DialogBox {
		public DlgSafeMode() {
			this.InitializeComponent();

			InstallerCenter.Adapter.InitializeGuiLanguageCombo(this.cmbUiLangCombo);
			this.cmbUiLangCombo.SelectedIndex = 0;
			// Subscribing only after SelectedIndex is set keeps that initial assignment from
			// running ChangeDialogLanguage.
			this.cmbUiLangCombo.SelectedIndexChanged += this.cmbUiLangCombo_SelectedIndexChanged;
		}

		#region Event Handling

		private void btnDeleteConfiguration_Click(Object sender, EventArgs e) {
			//Note: attempt to delete both configuration files.
			FileExtender.DeleteWithoutException(LocationManager.FileSettingsAuto);
			FileExtender.DeleteWithoutException(LocationManager.FileSettingsUser);
			// The success text is shown after both delete calls, without checking whether either
			// file existed.
			DialogBoxUI.Show(this, this.txtSuccess.ResText, AppInfo.Ptr.Name);
		}

		private void btnOpenConfigFolder_Click(Object sender, EventArgs e) {
			LocationManager.OpenShellFolder();
		}

		/// <summary>
		/// Set while a language change runs, because ChangeDialogLanguage clears, refills and
		/// reselects the combo, which raises SelectedIndexChanged again; that nested call returns
		/// at once.
		/// </summary>
		private Boolean isReloadingCultures = false;
		private void cmbUiLangCombo_SelectedIndexChanged(Object sender, EventArgs e) {
			if (this.isReloadingCultures) {
				return;
			}
			try {
				this.isReloadingCultures = true;
				String selectedLang = InstallerCenter.Adapter.GetSelectedGuiLanguage(this.cmbUiLangCombo);
				this.ChangeDialogLanguage(selectedLang);
			} finally {
				// Reset in finally so a failed reload does not block all later language changes.
				this.isReloadingCultures = false;
			}
		}

		private void ChangeDialogLanguage(String langCode) {
			// Runs before the lookups below, which pass no culture and so resolve against the
			// thread's current UI culture.
			CoreCtx.Language.SetupRuntimeLc(langCode, null);
			ResourceManager resources = new ResourceManager(this.GetType());

			this.Text = resources.GetString("$this.Text");
			this.btnDeleteSettings.Text = resources.GetString("btnDeleteSettings.Text");
			this.btnRegular.Text = resources.GetString("btnRegular.Text");
			this.btnQuit.Text = resources.GetString("btnQuit.Text");
			this.lblGuide.Text = resources.GetString("lblGuide.Text");
			this.gbSafeMode.Text = resources.GetString("gbSafeMode.Text");
			this.txtError.ResText = resources.GetString("txtError.ResText");
			this.txtSuccess.ResText = resources.GetString("txtSuccess.ResText");

			// Clearing first keeps the refill from duplicating entries; the selection is then
			// restored to langCode.
			this.cmbUiLangCombo.Properties.Items.Clear();
			InstallerCenter.Adapter.InitializeGuiLanguageCombo(this.cmbUiLangCombo);
			InstallerCenter.Adapter.SetSelectedGuiLanguage(this.cmbUiLangCombo, langCode);
		}

		#endregion

		#region Boilerplate

		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// ControlBox is off, so the dialog has no title-bar close button.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CyroRo.Apps.DlgSafeMode));
			this.txtError = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
			this.txtSuccess = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
			this.lblGuide = new DevExpress.XtraEditors.LabelControl();
			this.cmbUiLangCombo = new DevExpress.XtraEditors.ComboBoxEdit();
			this.gbSafeMode = new System.Windows.Forms.GroupBox();
			this.btnOpenConfigFolder = new DevExpress.XtraEditors.SimpleButton();
			this.btnDeleteSettings = new DevExpress.XtraEditors.SimpleButton();
			this.btnQuit = new DevExpress.XtraEditors.SimpleButton();
			this.btnRegular = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.cmbUiLangCombo.Properties)).BeginInit();
			this.gbSafeMode.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtError
			// 
			resources.ApplyResources(this.txtError, "txtError");
			// 
			// txtSuccess
			// 
			resources.ApplyResources(this.txtSuccess, "txtSuccess");
			// 
			// lblGuide
			// 
			this.lblGuide.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources(this.lblGuide, "lblGuide");
			this.lblGuide.Name = "lblGuide";
			// 
			// cmbUiLangCombo
			// 
			resources.ApplyResources(this.cmbUiLangCombo, "cmbUiLangCombo");
			this.cmbUiLangCombo.Name = "cmbUiLangCombo";
			this.cmbUiLangCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
						new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbUiLangCombo.Properties.Buttons"))))});
			this.cmbUiLangCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// gbSafeMode
			// 
			this.gbSafeMode.Controls.Add(this.btnOpenConfigFolder);
			this.gbSafeMode.Controls.Add(this.lblGuide);
			this.gbSafeMode.Controls.Add(this.btnDeleteSettings);
			this.gbSafeMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.gbSafeMode, "gbSafeMode");
			this.gbSafeMode.Name = "gbSafeMode";
			this.gbSafeMode.TabStop = false;
			// 
			// btnOpenConfigFolder
			// 
			resources.ApplyResources(this.btnOpenConfigFolder, "btnOpenConfigFolder");
			this.btnOpenConfigFolder.Name = "btnOpenConfigFolder";
			this.btnOpenConfigFolder.Click += new System.EventHandler(this.btnOpenConfigFolder_Click);
			// 
			// btnDeleteSettings
			// 
			resources.ApplyResources(this.btnDeleteSettings, "btnDeleteSettings");
			this.btnDeleteSettings.Name = "btnDeleteSettings";
			this.btnDeleteSettings.Click += new System.EventHandler(this.btnDeleteConfiguration_Click);
			// 
			// btnQuit
			// 
			this.btnQuit.DialogResult = System.Windows.Forms.DialogResult.No;
			resources.ApplyResources(this.btnQuit, "btnQuit");
			this.btnQuit.Name = "btnQuit";
			// 
			// btnRegular
			// 
			this.btnRegular.DialogResult = System.Windows.Forms.DialogResult.Yes;
			resources.ApplyResources(this.btnRegular, "btnRegular");
			this.btnRegular.Name = "btnRegular";
			// 
			// DlgSafeMode
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.cmbUiLangCombo);
			this.Controls.Add(this.gbSafeMode);
			this.Controls.Add(this.btnQuit);
			this.Controls.Add(this.btnRegular);
			this.Name = "DlgSafeMode";
			((System.ComponentModel.ISupportInitialize)(this.cmbUiLangCombo.Properties)).EndInit();
			this.gbSafeMode.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		private Soldetix.Builder.Framework.Components.TextTranslator txtError;

		private Soldetix.Builder.Framework.Components.TextTranslator txtSuccess;
		private DevExpress.XtraEditors.LabelControl lblGuide;
		private DevExpress.XtraEditors.ComboBoxEdit cmbUiLangCombo;
		private System.Windows.Forms.GroupBox gbSafeMode;
		private DevExpress.XtraEditors.SimpleButton btnDeleteSettings;
		private DevExpress.XtraEditors.SimpleButton btnQuit;
		private DevExpress.XtraEditors.SimpleButton btnRegular;
		private DevExpress.XtraEditors.SimpleButton btnOpenConfigFolder;
		#endregion
	}
}
