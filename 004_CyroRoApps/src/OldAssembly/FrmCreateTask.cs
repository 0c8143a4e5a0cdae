/*
 * Shows a modal dialog that collects a new task's name, nickname, description, hourly rate,
 * invoiced state and one of container, pinned or favourite, then passes them to the project create
 * call. CreateOneTask builds the form, copies the main form's font, stores the parent task id
 * through SetupData and shows it centred, disposing it once the dialog returns. Saving validates
 * every field first and closes only when creation succeeds. The checkbox handlers keep container,
 * pinned and favourite mutually exclusive.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Belsavo.Help;
using DevExpress.XtraEditors;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework.Forms;
using Soldetix.Builder.ServicesUI.WinTools;
using CyroRo.Apps.Adapters;
using Soldetix.Builder.Framework.DvExpress;

namespace CyroRo.Apps.OldAssembly
{
  public class FrmCreateTask : DialogBox
  {
    private LabelControl label1;
    private LabelControl label2;
    private SimpleButton btnSave;
    private SimpleButton btnCancel;
    private GroupBox gbInfo;
    private TextEdit tbName;
    private MemoEdit tbDescription;
    private IContainer components;
    private CheckEdit chkPinned;
    private ErrorProvider taskErrorProvider;
    private CheckEdit chkContainer;
    private TextEdit tbRate;
    private LabelControl label3;
    private LabelControl lblPerHour;
    private LabelControl labelControl1;
    private ComboBoxEdit cmbInvoiced;
    private TextEdit tbNickName;
    private LabelControl labelControl2;
    private CheckEdit chkFavourite;

    /// <summary>
    /// Parent of the task to be created; set only by SetupData and passed unchanged to the create
    /// call on save.
    /// </summary>
    DbIntWn parentTaskId;

    public FrmCreateTask()
    {
      InitializeComponent();
      // Runs after InitializeComponent because the combo must already exist before its items are
      // set up.
      ComboFilterHiddenInvoiced.SetupInv( cmbInvoiced );
    }
    protected override void Dispose(bool disposing)
    {
      if (disposing)
        components?.Dispose();
      base.Dispose(disposing);
    }

    private void SetupData(DbIntWn ptId)
    {
      this.parentTaskId = ptId;
      this.tbRate.Text = string.Empty;
      // Starts the invoiced combo at its first entry whatever the designer left selected.
      this.cmbInvoiced.SelectedIndex = 0;
    }

    public static void CreateOneTask(DbIntWn parentTaskId)
    {
      using ( var frm = new FrmCreateTask() ) {
        frm.Font =
          Soldetix.Auriga.App.Services.ServiceHub
            .Ptr.Get<IFormManager>( false ).Form.Font;
        frm.SetupData( parentTaskId );
        DialogBoxUI.CenteredDialog( frm );
      }
    }
    private void InitializeComponent()
    {
      components = new Container();
      System.ComponentModel.ComponentResourceManager resources = 
        new System.ComponentModel.ComponentResourceManager(
          typeof(FrmCreateTask) );
      label1 = new DevExpress.XtraEditors.LabelControl();
      label2 = new DevExpress.XtraEditors.LabelControl();
      tbName = new DevExpress.XtraEditors.TextEdit();
      tbDescription = new DevExpress.XtraEditors.MemoEdit();
      chkPinned = new DevExpress.XtraEditors.CheckEdit();
      btnSave = new DevExpress.XtraEditors.SimpleButton();
      btnCancel = new DevExpress.XtraEditors.SimpleButton();
      gbInfo = new System.Windows.Forms.GroupBox();
      chkFavourite = new DevExpress.XtraEditors.CheckEdit();
      tbNickName = new DevExpress.XtraEditors.TextEdit();
      labelControl2 = new DevExpress.XtraEditors.LabelControl();
      labelControl1 = new DevExpress.XtraEditors.LabelControl();
      lblPerHour = new DevExpress.XtraEditors.LabelControl();
      cmbInvoiced = new DevExpress.XtraEditors.ComboBoxEdit();
      tbRate = new DevExpress.XtraEditors.TextEdit();
      label3 = new DevExpress.XtraEditors.LabelControl();
      chkContainer = new DevExpress.XtraEditors.CheckEdit();
      taskErrorProvider = new System.Windows.Forms.ErrorProvider(components);
      ((System.ComponentModel.ISupportInitialize)(tbName.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(tbDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(chkPinned.Properties)).BeginInit();
      gbInfo.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(chkFavourite.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(tbNickName.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(cmbInvoiced.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(tbRate.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(chkContainer.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(taskErrorProvider)).BeginInit();
      SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(label1, "label1");
      label1.Name = "label1";
      // 
      // label2
      // 
      resources.ApplyResources(label2, "label2");
      label2.Name = "label2";
      // 
      // tbName
      // 
      resources.ApplyResources(tbName, "tbName");
      tbName.Name = "tbName";
      tbName.Leave += new EventHandler(tbName_Leave);
      // 
      // tbDescription
      // 
      resources.ApplyResources(tbDescription, "tbDescription");
      tbDescription.Name = "tbDescription";
      // 
      // chkPinned
      // 
      resources.ApplyResources(chkPinned, "chkPinned");
      chkPinned.Name = "chkPinned";
      chkPinned.Properties.AutoWidth = true;
      chkPinned.Properties.Caption = resources.GetString("chkPinned.Properties.Caption");
      chkPinned.CheckedChanged += new EventHandler(chkPinned_CheckedChanged);
      // 
      // btnSave
      // 
      resources.ApplyResources(btnSave, "btnSave");
      btnSave.Name = "btnSave";
      btnSave.Click += new EventHandler(btnSave_Click);
      // 
      // btnCancel
      // 
      resources.ApplyResources(btnCancel, "btnCancel");
      btnCancel.DialogResult = DialogResult.Cancel;
      btnCancel.Name = "btnCancel";
      // 
      // gbInfo
      // 
      resources.ApplyResources(gbInfo, "gbInfo");
      gbInfo.Controls.Add(chkFavourite);
      gbInfo.Controls.Add(tbNickName);
      gbInfo.Controls.Add(labelControl2);
      gbInfo.Controls.Add(labelControl1);
      gbInfo.Controls.Add(lblPerHour);
      gbInfo.Controls.Add(cmbInvoiced);
      gbInfo.Controls.Add(tbRate);
      gbInfo.Controls.Add(label3);
      gbInfo.Controls.Add(chkContainer);
      gbInfo.Controls.Add(tbName);
      gbInfo.Controls.Add(label1);
      gbInfo.Controls.Add(label2);
      gbInfo.Controls.Add(tbDescription);
      gbInfo.Controls.Add(chkPinned);
      gbInfo.FlatStyle = FlatStyle.System;
      gbInfo.Name = "gbInfo";
      gbInfo.TabStop = false;
      // 
      // chkFavourite
      // 
      resources.ApplyResources(chkFavourite, "chkFavourite");
      chkFavourite.Name = "chkFavourite";
      chkFavourite.Properties.AutoWidth = true;
      chkFavourite.Properties.Caption = resources.GetString("chkFavourite.Properties.Caption");
      chkFavourite.CheckedChanged += new EventHandler(chkFavourite_CheckedChanged);
      // 
      // tbNickName
      // 
      resources.ApplyResources(tbNickName, "tbNickName");
      tbNickName.Name = "tbNickName";
      // 
      // labelControl2
      // 
      resources.ApplyResources(labelControl2, "labelControl2");
      labelControl2.Name = "labelControl2";
      // 
      // labelControl1
      // 
      resources.ApplyResources(labelControl1, "labelControl1");
      labelControl1.Name = "labelControl1";
      // 
      // lblPerHour
      // 
      resources.ApplyResources(lblPerHour, "lblPerHour");
      lblPerHour.Name = "lblPerHour";
      // 
      // cmbInvoiced
      // 
      resources.ApplyResources(cmbInvoiced, "cmbInvoiced");
      cmbInvoiced.Name = "cmbInvoiced";
      cmbInvoiced.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbInvoiced.Properties.Buttons"))))});
      cmbInvoiced.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F6);
      // 
      // tbRate
      // 
      resources.ApplyResources(tbRate, "tbRate");
      tbRate.Name = "tbRate";
      tbRate.Properties.Appearance.Options.UseTextOptions = true;
      tbRate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      tbRate.Leave += new EventHandler(tbRate_Leave);
      // 
      // label3
      // 
      resources.ApplyResources(label3, "label3");
      label3.Name = "label3";
      // 
      // chkContainer
      // 
      resources.ApplyResources(chkContainer, "chkContainer");
      chkContainer.Name = "chkContainer";
      chkContainer.Properties.AutoWidth = true;
      chkContainer.Properties.Caption = resources.GetString("chkContainer.Properties.Caption");
      chkContainer.CheckedChanged += new EventHandler(chkContainer_CheckedChanged);
      // 
      // taskErrorProvider
      // 
      this.taskErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
      this.taskErrorProvider.ContainerControl = this;
      resources.ApplyResources(taskErrorProvider, "taskErrorProvider");
      // 
      // FrmCreateTask
      // 
      AcceptButton = btnSave;
      resources.ApplyResources(this, "$this");
      this.CancelButton = btnCancel;
      Controls.Add(gbInfo);
      Controls.Add(btnCancel);
      Controls.Add(btnSave);
      HelpButton = true;
      Name = "FrmCreateTask";

      ((System.ComponentModel.ISupportInitialize)(tbName.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(tbDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(chkPinned.Properties)).EndInit();
      gbInfo.ResumeLayout(false);
      gbInfo.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(chkFavourite.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(tbNickName.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(cmbInvoiced.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(tbRate.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(chkContainer.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(taskErrorProvider)).EndInit();
      ResumeLayout(false);
    }

    private void btnSave_Click(object sender, EventArgs e)
    {
      // All four validators run before any result is tested, so every invalid field gets its own
      // error marker at once instead of stopping at the first.
      bool nameOk = UiValidator.TaskName(taskErrorProvider, (TextBoxWrapper)this.tbName);
      bool nicknameOk = UiValidator.TaskNickame(taskErrorProvider, (TextBoxWrapper)this.tbNickName);
      bool descriptionOk = UiValidator.TaskDescription(taskErrorProvider, (TextBoxWrapper)(TextEdit)tbDescription);
      bool rateOk = UiValidator.TaskRate(taskErrorProvider, (TextBoxWrapper)this.tbRate,
                  this.lblPerHour, out DbDecimalWn preparedRate);
      if ( !nameOk || !nicknameOk || !descriptionOk || !rateOk )
        return;
      // If both were checked, favourite would win, but the checkbox handlers keep them exclusive.
      CyroRo.Server.ProjectFavourite favourite = CyroRo.Server.ProjectFavourite.Regular;
      if ( this.chkPinned.Checked )
        favourite = CyroRo.Server.ProjectFavourite.Pinned;
      if ( this.chkFavourite.Checked )
        favourite = CyroRo.Server.ProjectFavourite.Favourite;
      // A false result leaves the dialog open with the entered values so the user can correct them
      // and save again.
      if ( StandardOperations.Project.CreateCls( parentTaskId, this.tbName.Text, this.tbNickName.Text,
                          this.tbDescription.Text, this.chkContainer.Checked,
                          favourite, preparedRate, 
                          ComboFilterHiddenInvoiced.InvoicedToBoolTri( cmbInvoiced ) ) )
        Close();
    }

    protected override BelsavoHelpId HelpContextId()
      => BelsavoHelpId.TasksCreate;

    private void tbRate_Leave(object sender, EventArgs e)
    {
      UiValidator.TaskRateFormatter( taskErrorProvider, (TextBoxWrapper)this.tbRate,
        this.lblPerHour );
    }

    private void tbName_Leave(object sender, EventArgs e)
    {
      // Fills an empty description from the name, e.g. name "Report" with a blank description
      // yields "Report"; a description already typed is never overwritten.
      if ( String.IsNullOrEmpty( this.tbDescription.Text ) )
        this.tbDescription.Text = this.tbName.Text;
    }

    private void chkContainer_CheckedChanged(object sender, EventArgs e)
    {
      // Unchecking pinned and favourite fires their handlers, but those act only when checked, so
      // the changes do not loop back here.
      if ( this.chkContainer.Checked ) {
        this.chkPinned.Checked = false;
        chkPinned.Enabled = false;
        this.chkFavourite.Checked = false;
        chkFavourite.Enabled = false;
      } else {
        chkPinned.Enabled = true;
        chkFavourite.Enabled = true;
      }
    }

    /// <summary>
    /// Clearing container here fires its unchecked branch, which re-enables pinned and favourite.
    /// </summary>
    private void chkPinned_CheckedChanged(object sender, EventArgs e)
    {
      if ( this.chkPinned.Checked ) {
        this.chkContainer.Checked = false;
        this.chkFavourite.Checked = false;
      }
    }

    private void chkFavourite_CheckedChanged(object sender, EventArgs e)
    {
      if ( this.chkFavourite.Checked ) {
        this.chkContainer.Checked = false;
        this.chkPinned.Checked = false;
      }
    }
  }
}
