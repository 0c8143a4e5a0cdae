/*
 * A Windows Forms dialog for a time record booked against a project (IDtoProject). The record
 * holds start and end moments, a duration, a description, evidence text, a rate and an invoiced
 * state. A static Start* method builds the form in one WorkMode and fills it through one LoadData*
 * method, then Execute shows it and disposes it. The start/end pickers and the three duration
 * boxes are kept in step: a change to a date or time recomputes the duration, and a change to the
 * duration recomputes the end. mbHandlingCalculation stops these updates from triggering each
 * other. OK validates the fields and creates or updates the record through
 * StandardOperations.WorkItem.
 */
using System;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;

using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Db.Types;

using Soldetix.Builder.Framework;
using Soldetix.Builder.Framework.Components;
using Soldetix.Builder.Framework.DvExpress;
using Soldetix.Builder.Framework.Forms;

using Belsavo.Help;
using Soldetix.Builder.ServicesUI.WinTools;
using CyroRo.Server;

namespace CyroRo.Apps.OldAssembly
{
    public class FrmCreateChangeActivity : DialogBox
    {
        #region Fields

        /// <summary>
        /// Owns the three TextTranslator components, the error provider and the button panel
        /// created in InitializeComponent, so Dispose releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private GroupBox groupBox1;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        /// <summary>
        /// Supplies the dialog title for new records; txtChgRecord and txtRevRecord do the same for
        /// Modify and Review.
        /// </summary>
        private TextTranslator txtAddRecord;
        private LabelControl label2;
        private LabelControl label3;
        private LabelControl label4;
        private LabelControl label5;
        private TextEdit tbTaskName;
        private MemoEdit tbDescription;
        private DateTimePicker dtStartDate;
        private DateTimePicker dtStartTime;
        private DateTimePicker dtEndDate;
        private DateTimePicker dtEndTime;
        private LabelControl label6;
        /// <summary>
        /// Target for UiValidator, which marks the rate, description and evidence fields when they
        /// fail validation.
        /// </summary>
        private ErrorProvider activityErrorProvider;
        private LabelControl lab1;
        private LabelControl label7;
        private LabelControl label8;
        /// <summary>
        /// Duration boxes: hours go up to 100000, and minutes and seconds up to 59, so whole days
        /// are carried as hours.
        /// </summary>
        private NumericUpDown tbDurHours;
        private NumericUpDown tbDurMinutes;
        private NumericUpDown tbDurSeconds;
        private SimpleButton btnChangeTask;
        private TextTranslator txtChgRecord;
        private ButtonPanel panelGridOk;
        private SimpleButton btnDelete;
        private LabelControl label1;
        private TextEdit tbRate;
        private LabelControl lblPerHour;
        private LabelControl labelControl1;
        private TextEdit tbEvidence;
        private LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit cmbInvoiced;
        private TextTranslator txtRevRecord;

        #endregion

        #region Mode

        /// <summary>
        /// The mode is fixed per dialog. It decides whether Create or Update runs, whether Delete
        /// is shown, which help topic applies and where focus starts.
        /// </summary>
        enum WorkMode
        {
            Modify,
            New,
            Review
        }

        readonly WorkMode workMode;

        #endregion

        #region State

        /// <summary>
        /// Id of the loaded record. It is Null for every New-mode entry, duplicates included, and
        /// is passed to Update and Delete. CanBeSaved requires it outside New mode.
        /// </summary>
        DbIntWn _initialTaskId;  // valid only for Modify and Review modes

        /// <summary>
        /// Project the record is booked to; null only when a new record was opened without one, and
        /// CanBeSaved then keeps OK disabled.
        /// </summary>
        IDtoProject chosenTask;

        /// <summary>
        /// Rate and invoiced values last filled in automatically, from a project or a loaded
        /// record. Under the NotModified policy they tell whether the user has since changed the
        /// fields.
        /// </summary>
        DbDecimalWn _automaticTaskRate;
        DbBoolWn _automaticTaskInvoiced;

        #endregion

        /// <summary>
        /// Re-entrancy guard shared by CalculateEnd and CalculateDuration; each writes controls
        /// whose ValueChanged handlers call the other.
        /// </summary>
        bool mbHandlingCalculation = false;

        #region Constructors and Statics

        /// <summary>
        /// Private; forms are built only through the static Start* methods, which load data right
        /// after construction.
        /// </summary>
        private FrmCreateChangeActivity(WorkMode workMode)
            : base()
        {
            this.workMode = workMode;

            InitializeComponent();

            // Delete only makes sense for a stored record, so it is hidden in New mode.
            btnDelete.Visible = (workMode != WorkMode.New);
            FormattingCenter.Adapter.InitializeDateTimePickers(dtStartDate, dtEndDate);
            Apps.Adapters.ComboFilterHiddenInvoiced.SetupInv(cmbInvoiced);

        }

        /// <summary>
        /// The components container is handed to Disposer only on explicit disposal, not from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Disposer.Dispose(ref components);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Focus is chosen once the form is shown, so the control picked by InitialSetFocus is the
        /// one that starts active.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            InitialSetFocus();
            base.OnShown(e);
        }

        /// <summary>
        /// Designer layout: text and positions come from the resource file, and the event handlers
        /// below are wired here. tbTaskName is read-only and not a tab stop, so the project changes
        /// only through btnChangeTask. Cancel carries DialogResult.Cancel, while OK has none and
        /// closes only through SaveWorkItem.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCreateChangeActivity));
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.tbEvidence = new DevExpress.XtraEditors.TextEdit();
            this.lblPerHour = new DevExpress.XtraEditors.LabelControl();
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.tbRate = new DevExpress.XtraEditors.TextEdit();
            this.btnChangeTask = new DevExpress.XtraEditors.SimpleButton();
            this.tbDurSeconds = new System.Windows.Forms.NumericUpDown();
            this.tbDurMinutes = new System.Windows.Forms.NumericUpDown();
            this.tbDurHours = new System.Windows.Forms.NumericUpDown();
            this.label8 = new DevExpress.XtraEditors.LabelControl();
            this.label7 = new DevExpress.XtraEditors.LabelControl();
            this.lab1 = new DevExpress.XtraEditors.LabelControl();
            this.label6 = new DevExpress.XtraEditors.LabelControl();
            this.tbDescription = new DevExpress.XtraEditors.MemoEdit();
            this.dtEndTime = new System.Windows.Forms.DateTimePicker();
            this.dtEndDate = new System.Windows.Forms.DateTimePicker();
            this.dtStartTime = new System.Windows.Forms.DateTimePicker();
            this.dtStartDate = new System.Windows.Forms.DateTimePicker();
            this.tbTaskName = new DevExpress.XtraEditors.TextEdit();
            this.label5 = new DevExpress.XtraEditors.LabelControl();
            this.label4 = new DevExpress.XtraEditors.LabelControl();
            this.label3 = new DevExpress.XtraEditors.LabelControl();
            this.label2 = new DevExpress.XtraEditors.LabelControl();
            this.txtAddRecord = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txtChgRecord = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.txtRevRecord = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.activityErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.panelGridOk = new Soldetix.Builder.Framework.Components.ButtonPanel(this.components);
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cmbInvoiced = new DevExpress.XtraEditors.ComboBoxEdit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbEvidence.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbRate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDurSeconds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDurMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDurHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTaskName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelGridOk)).BeginInit();
            this.panelGridOk.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbInvoiced.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.labelControl2);
            this.groupBox1.Controls.Add(this.cmbInvoiced);
            this.groupBox1.Controls.Add(this.labelControl1);
            this.groupBox1.Controls.Add(this.tbEvidence);
            this.groupBox1.Controls.Add(this.lblPerHour);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbRate);
            this.groupBox1.Controls.Add(this.btnChangeTask);
            this.groupBox1.Controls.Add(this.tbDurSeconds);
            this.groupBox1.Controls.Add(this.tbDurMinutes);
            this.groupBox1.Controls.Add(this.tbDurHours);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.lab1);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.tbDescription);
            this.groupBox1.Controls.Add(this.dtEndTime);
            this.groupBox1.Controls.Add(this.dtEndDate);
            this.groupBox1.Controls.Add(this.dtStartTime);
            this.groupBox1.Controls.Add(this.dtStartDate);
            this.groupBox1.Controls.Add(this.tbTaskName);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // tbEvidence
            // 
            resources.ApplyResources(this.tbEvidence, "tbEvidence");
            this.tbEvidence.Name = "tbEvidence";
            // 
            // lblPerHour
            // 
            resources.ApplyResources(this.lblPerHour, "lblPerHour");
            this.lblPerHour.Name = "lblPerHour";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbRate
            // 
            resources.ApplyResources(this.tbRate, "tbRate");
            this.tbRate.Name = "tbRate";
            this.tbRate.Properties.Appearance.Options.UseTextOptions = true;
            this.tbRate.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.tbRate.Leave += new System.EventHandler(this.tbRate_Leave);
            // 
            // btnChangeTask
            // 
            resources.ApplyResources(this.btnChangeTask, "btnChangeTask");
            this.btnChangeTask.Name = "btnChangeTask";
            this.btnChangeTask.Click += new System.EventHandler(this.btnChangeTask_Click);
            // 
            // tbDurSeconds
            // 
            resources.ApplyResources(this.tbDurSeconds, "tbDurSeconds");
            this.tbDurSeconds.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.tbDurSeconds.Name = "tbDurSeconds";
            this.tbDurSeconds.ValueChanged += new System.EventHandler(this.tbDurSeconds_ValueChanged);
            this.tbDurSeconds.Validated += new System.EventHandler(this.tbDurSeconds_Validated);
            // 
            // tbDurMinutes
            // 
            resources.ApplyResources(this.tbDurMinutes, "tbDurMinutes");
            this.tbDurMinutes.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.tbDurMinutes.Name = "tbDurMinutes";
            this.tbDurMinutes.ValueChanged += new System.EventHandler(this.tbDurMinutes_ValueChanged);
            this.tbDurMinutes.Validated += new System.EventHandler(this.tbDurMinutes_Validated);
            // 
            // tbDurHours
            // 
            resources.ApplyResources(this.tbDurHours, "tbDurHours");
            this.tbDurHours.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.tbDurHours.Name = "tbDurHours";
            this.tbDurHours.ValueChanged += new System.EventHandler(this.tbDurHours_ValueChanged);
            this.tbDurHours.Validated += new System.EventHandler(this.tbDurHours_Validated);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // lab1
            // 
            resources.ApplyResources(this.lab1, "lab1");
            this.lab1.Name = "lab1";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // tbDescription
            // 
            resources.ApplyResources(this.tbDescription, "tbDescription");
            this.tbDescription.Name = "tbDescription";
            // 
            // dtEndTime
            // 
            this.dtEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            resources.ApplyResources(this.dtEndTime, "dtEndTime");
            this.dtEndTime.Name = "dtEndTime";
            this.dtEndTime.ShowUpDown = true;
            this.dtEndTime.ValueChanged += new System.EventHandler(this.dtEndTime_ValueChanged);
            // 
            // dtEndDate
            // 
            resources.ApplyResources(this.dtEndDate, "dtEndDate");
            this.dtEndDate.Name = "dtEndDate";
            this.dtEndDate.ValueChanged += new System.EventHandler(this.dtEndDate_ValueChanged);
            // 
            // dtStartTime
            // 
            this.dtStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            resources.ApplyResources(this.dtStartTime, "dtStartTime");
            this.dtStartTime.Name = "dtStartTime";
            this.dtStartTime.ShowUpDown = true;
            this.dtStartTime.ValueChanged += new System.EventHandler(this.dtStartTime_ValueChanged);
            // 
            // dtStartDate
            // 
            resources.ApplyResources(this.dtStartDate, "dtStartDate");
            this.dtStartDate.Name = "dtStartDate";
            this.dtStartDate.ValueChanged += new System.EventHandler(this.dtStartDate_ValueChanged);
            // 
            // tbTaskName
            // 
            resources.ApplyResources(this.tbTaskName, "tbTaskName");
            this.tbTaskName.Name = "tbTaskName";
            this.tbTaskName.Properties.ReadOnly = true;
            this.tbTaskName.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtAddRecord
            // 
            resources.ApplyResources(this.txtAddRecord, "txtAddRecord");
            // 
            // txtChgRecord
            // 
            resources.ApplyResources(this.txtChgRecord, "txtChgRecord");
            // 
            // txtRevRecord
            // 
            resources.ApplyResources(this.txtRevRecord, "txtRevRecord");
            // 
            // activityErrorProvider
            // 
            this.activityErrorProvider.ContainerControl = this;
            resources.ApplyResources(this.activityErrorProvider, "activityErrorProvider");
            // 
            // panelGridOk
            // 
            this.panelGridOk.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("panelGridOk.Appearance.BackColor")));
            this.panelGridOk.Appearance.Options.UseBackColor = true;
            this.panelGridOk.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelGridOk.Controls.Add(this.btnOk);
            this.panelGridOk.Controls.Add(this.btnDelete);
            this.panelGridOk.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.panelGridOk, "panelGridOk");
            this.panelGridOk.Name = "panelGridOk";
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // cmbInvoiced
            // 
            resources.ApplyResources(this.cmbInvoiced, "cmbInvoiced");
            this.cmbInvoiced.Name = "cmbInvoiced";
            this.cmbInvoiced.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbInvoiced.Properties.Buttons"))))});
            this.cmbInvoiced.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F6);
            // 
            // FrmCreateChangeActivity
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panelGridOk);
            this.Controls.Add(this.groupBox1);
            this.HelpButton = true;
            this.Name = "FrmCreateChangeActivity";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbEvidence.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbRate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDurSeconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDurMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDurHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTaskName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelGridOk)).EndInit();
            this.panelGridOk.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbInvoiced.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Chooses the help topic by mode; a mode outside the three falls back to the base topic.
        /// </summary>
        protected override BelsavoHelpId HelpContextId()
        {
            switch (workMode)
            {
                case WorkMode.Modify:
                    return BelsavoHelpId.WorkItemModify;

                case WorkMode.New:
                    return BelsavoHelpId.WorkItemCreate;

                case WorkMode.Review:
                    return BelsavoHelpId.WorkItemReview;

                default:
                    return base.HelpContextId();

            }
        }

        #region Static methods

        /// <summary>
        /// New record with the given project preselected and its rate and invoiced state filled in;
        /// the start is the current moment.
        /// </summary>
        internal static void StartAsNew(IDtoProject refTask)
        {
            FrmCreateChangeActivity dlg = new FrmCreateChangeActivity(WorkMode.New);
            dlg.LoadDataNew(refTask, initialDate: DbDateWn.Null, initialDateTime: DbTimeWn.Null);
            Execute(dlg);
        }

        /// <summary>
        /// New record without a project, starting on the given day at the current time of day.
        /// </summary>
        public static void StartAsNew(DbDateWn initialDate)
        {
            FrmCreateChangeActivity dlg = new FrmCreateChangeActivity(WorkMode.New);
            dlg.LoadDataNew(refTask: null, initialDate: initialDate, initialDateTime: DbTimeWn.Null);
            Execute(dlg);
        }

        /// <summary>
        /// New record without a project, starting at the given moment.
        /// </summary>
        internal static void StartAsContinued(DbTimeWn initialDateTime)
        {
            FrmCreateChangeActivity dlg = new FrmCreateChangeActivity(WorkMode.New);
            dlg.LoadDataNew(refTask: null, initialDate: DbDateWn.Null, initialDateTime: initialDateTime);
            Execute(dlg);
        }

        /// <summary>
        /// New record copied from an existing one with the same times; a Null id throws before any
        /// form is built.
        /// </summary>
        internal static void StartAsDuplicate(DbIntWn workItemId)
        {
            if (workItemId.IsNull)
            {
                throw CheckPoint.ParameterDataTypeIsNull("workItemId");
            }

            FrmCreateChangeActivity dlg = new FrmCreateChangeActivity(WorkMode.New);
            dlg.LoadDataDuplicate(workItemId);
            Execute(dlg);
        }

        /// <summary>
        /// Like StartAsDuplicate, but the start and end keep their times of day and move to today.
        /// </summary>
        internal static void StartAsDuplicateToday(DbIntWn workItemId)
        {

            if (workItemId.IsNull)
            {
                throw CheckPoint.ParameterDataTypeIsNull("workItemId");
            }

            FrmCreateChangeActivity dlg = new FrmCreateChangeActivity(WorkMode.New);
            dlg.LoadDataDuplicateToday(workItemId);
            Execute(dlg);
        }

        /// <summary>
        /// Loads like Modify and saves through Update, but uses its own title and help topic and
        /// puts focus on the description.
        /// </summary>
        internal static void StartAsReview(DbIntWn refWorkItemId)
        {
            if (refWorkItemId.IsNull)
            {
                throw CheckPoint.ParameterDataTypeIsNull("refWorkItemId");
            }

            FrmCreateChangeActivity dlg = new FrmCreateChangeActivity(WorkMode.Review);
            dlg.LoadDataReview(refWorkItemId);
            Execute(dlg);

        }

        internal static void StartAsModify(DbIntWn workItemId)
        {

            FrmCreateChangeActivity dlg = new FrmCreateChangeActivity(WorkMode.Modify);
            dlg.LoadDataModify(workItemId);
            Execute(dlg);
        }

        /// <summary>
        /// The form is disposed as soon as CenteredDialog returns.
        /// </summary>
        private static void Execute(Form dialogBox)
        {
            DialogBoxUI.CenteredDialog(dialogBox);
            dialogBox.Dispose();
        }


        #endregion

        #endregion

        #region Private methods

        private void LoadDataReview(DbIntWn refWorkItemId)
        {
            IDtoTask w = ClientCtx.SLogic.WorkItem.Get(refWorkItemId);
            LoadRecordExisting(w, dialogTitle: txtRevRecord.ResText);
        }

        private void LoadDataModify(DbIntWn refWorkItemId)
        {
            IDtoTask w = ClientCtx.SLogic.WorkItem.Get(refWorkItemId);
            LoadRecordExisting(w, dialogTitle: txtChgRecord.ResText);
        }

        /// <summary>
        /// The start is chosen in this order: initialDateTime if set, else initialDate at the
        /// current clock time, else the current moment. Start and end are set equal, so the
        /// duration is zero and OK stays disabled until a duration or later end is entered.
        /// </summary>
        private void LoadDataNew(IDtoProject refTask, DbDateWn initialDate, DbTimeWn initialDateTime)
        {

            this.Text = txtAddRecord.ResText;

            _initialTaskId = DbIntWn.Null;

            chosenTask = refTask;

            tbDescription.Text = string.Empty;
            tbEvidence.Text = string.Empty;

            SetTaskInfo();

            if (chosenTask != null)
            {
                tbRate.Text = FormattingCenter.Currency.ToString(chosenTask.Rate);
                cmbInvoiced.SelectedIndex = Apps.Adapters.ComboFilterHiddenInvoiced.BoolTriToInv(chosenTask.InitInvoiced);


                _automaticTaskRate = chosenTask.Rate;
                _automaticTaskInvoiced = chosenTask.InitInvoiced;
            }
            else
            {
                // With no project, the combo gets its first entry and there are no automatic
                // values, so the first project chosen later fills both fields only under the
                // Always policy.
                cmbInvoiced.SelectedIndex = 0;
                _automaticTaskRate = DbDecimalWn.Null;
                _automaticTaskInvoiced = DbBoolWn.Null;
            }

            DateTime initialStart = DbTimeWn.Now.ValueNative;

            if (initialDate.IsNotNull)
            {
                initialStart = initialDate.ValueNative.Date + DateTime.Now.TimeOfDay;

            }

            if (initialDateTime.IsNotNull)
            {
                initialStart = initialDateTime.ValueNative;
            }

            // SetStart and SetStop fire picker events only when a value actually changes. The
            // final CalculateDuration makes sure the duration boxes and the OK state are set in
            // every case.
            SetStart(initialStart);
            SetStop(initialStart);
            CalculateDuration();
        }

        /// <summary>
        /// Same loading as LoadRecordExisting, but the id stays Null so saving creates a new
        /// record. Rate and invoiced come from the copied record, not from its project.
        /// </summary>
        private void LoadDataDuplicate(DbIntWn workItemId)
        {
            this.Text = txtAddRecord.ResText;
            IDtoTask original = ClientCtx.SLogic.WorkItem.Get(workItemId);
            _initialTaskId = DbIntWn.Null;
            _automaticTaskRate = original.Rate;
            _automaticTaskInvoiced = original.Invoiced;

            chosenTask = ClientCtx.SLogic.Project.Get(original.ProjectId);
            tbDescription.Text = original.Description.ValueNative;
            tbEvidence.Text = original.Evidence.ValueNative;

            SetTaskInfo();

            cmbInvoiced.SelectedIndex = Apps.Adapters.ComboFilterHiddenInvoiced.BoolTriToInv(original.Invoiced);
            tbRate.Text = FormattingCenter.Currency.ToString(original.Rate);
            SetStart(original.Started.ValueNative);
            SetStop(original.Finished.ValueNative);
            CalculateDuration();
        }

        /// <summary>
        /// Keeps each time of day and moves it to today. For example, 09:00–17:30 becomes
        /// 09:00–17:30 today. A record that crossed midnight, such as 22:00–01:00, gets an end
        /// before its start, which CalculateDuration clamps to a zero duration.
        /// </summary>
        private void LoadDataDuplicateToday(DbIntWn workItemId)
        {
            this.Text = txtAddRecord.ResText;
            IDtoTask original = ClientCtx.SLogic.WorkItem.Get(workItemId);
            _initialTaskId = DbIntWn.Null;
            _automaticTaskRate = original.Rate;
            _automaticTaskInvoiced = original.Invoiced;

            chosenTask = ClientCtx.SLogic.Project.Get(original.ProjectId);
            tbDescription.Text = original.Description.ValueNative;
            tbEvidence.Text = original.Evidence.ValueNative;

            SetTaskInfo();

            cmbInvoiced.SelectedIndex = Apps.Adapters.ComboFilterHiddenInvoiced.BoolTriToInv(original.Invoiced);
            tbRate.Text = FormattingCenter.Currency.ToString(original.Rate);
            SetStart(DateTime.Today + original.Started.TimeOfDay);
            SetStop(DateTime.Today + original.Finished.TimeOfDay);
            CalculateDuration();
        }



        /// <summary>
        /// Used by Modify and Review; keeping task.Id in _initialTaskId is what makes SaveWorkItem
        /// call Update.
        /// </summary>
        private void LoadRecordExisting(IDtoTask task, string dialogTitle)
        {
            this.Text = dialogTitle;
            _initialTaskId = task.Id;
            _automaticTaskRate = task.Rate;
            _automaticTaskInvoiced = task.Invoiced;

            chosenTask = ClientCtx.SLogic.Project.Get(task.ProjectId);
            tbDescription.Text = task.Description.ValueNative;
            tbEvidence.Text = task.Evidence.ValueNative;

            SetTaskInfo();

            cmbInvoiced.SelectedIndex = Apps.Adapters.ComboFilterHiddenInvoiced.BoolTriToInv(task.Invoiced);
            tbRate.Text = FormattingCenter.Currency.ToString(task.Rate);
            SetStart(task.Started.ValueNative);
            SetStop(task.Finished.ValueNative);
            CalculateDuration();
        }


        /// <summary>
        /// Shows the project's path from ClientCtx.VTasks, or an empty box when no project is
        /// chosen.
        /// </summary>
        private void SetTaskInfo()
        {
            tbTaskName.Text = (chosenTask != null) ? ClientCtx.VTasks.GetTaskPath(chosenTask.Id) : string.Empty;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SaveWorkItem();
        }

        /// <summary>
        /// If validation fails, the method returns with the dialog still open and the error marks
        /// showing. Otherwise it creates the record in New mode and updates it in Modify or Review
        /// mode, then closes. chosenTask is non-null here whenever OK is enabled, because
        /// CanBeSaved requires it.
        /// </summary>
        private void SaveWorkItem()
        {
            if (!ValidateSave(
                out DbTimeWn startedOn,
                out DbTimeWn finishedOn,
                out DbDecimalWn rate,
                out DbBoolWn invoiced))
                return;

            if (workMode == WorkMode.New)
            {
                StandardOperations.WorkItem.Create(
                    projectId: chosenTask.Id,
                    started: startedOn,
                    finished: finishedOn,
                    description: tbDescription.Text,
                    rate: rate,
                    invoiced: invoiced,
                    evidence: tbEvidence.Text);
            }
            else
            {
                StandardOperations.WorkItem.Update(
                    taskId: _initialTaskId,
                    projectId: chosenTask.Id,
                    started: startedOn,
                    finished: finishedOn,
                    description: tbDescription.Text,
                    rate: rate,
                    invoiced: invoiced,
                    evidence: tbEvidence.Text);
            }

            Close();
        }

        /// <summary>
        /// Start and end each combine the date picker's date with the time picker's time of day.
        /// The single &amp; runs all three validators, so every failing field is marked at once;
        /// rate is parsed by the rate validator.
        /// </summary>
        private bool ValidateSave(out DbTimeWn startedOn, out DbTimeWn finishedOn, out DbDecimalWn rate, out DbBoolWn invoiced)
        {
            startedOn = dtStartDate.Value.Date + dtStartTime.Value.TimeOfDay;
            finishedOn = dtEndDate.Value.Date + dtEndTime.Value.TimeOfDay;

            invoiced = Apps.Adapters.ComboFilterHiddenInvoiced.InvoicedToBoolTri(cmbInvoiced);

            bool okRate = UiValidator.WorkItemRate(activityErrorProvider, tbRate, lblPerHour, out rate);

            bool okDescr = UiValidator.ActivityDescription(activityErrorProvider, tbDescription);

            bool okEvidence = UiValidator.ActivityEvidence(activityErrorProvider, tbEvidence);

            return okRate & okDescr & okEvidence;
        }



        /// <summary>
        /// The chooser opens on the current project; a null result means nothing was picked and the
        /// form stays unchanged. The ShouldCopy checks compare against the previous automatic
        /// values, so they must run before those fields are overwritten.
        /// </summary>
        private void btnChangeTask_Click(object sender, EventArgs e)
        {
            IDtoProject newTask = TaskChooserCls.ChooseSelectTask((chosenTask != null) ? chosenTask.Id : DbIntWn.Null);

            if (newTask == null)
                return;

            chosenTask = newTask;

            if (ShouldCopyProjectRate())
            {
                _automaticTaskRate = newTask.Rate;
                tbRate.Text = FormattingCenter.Currency.ToString(chosenTask.Rate);
            }

            if (ShouldCopyProjectInvoiced())
            {
                _automaticTaskInvoiced = newTask.InitInvoiced;
                cmbInvoiced.SelectedIndex = Apps.Adapters.ComboFilterHiddenInvoiced.BoolTriToInv(newTask.InitInvoiced);
            }

            SetTaskInfo();
            ManageOkButton();
        }

        /// <summary>
        /// Under NotModified, the rate follows the new project only if the box still shows exactly
        /// the text the last automatic rate formats to. If the user typed a different rate, it is
        /// kept. Unknown policy values copy nothing.
        /// </summary>
        private bool ShouldCopyProjectRate()
        {
            switch (Apps.Config.ConfigProxy.Policies.TaskRateFollowProject)
            {
                case Apps.Config.Specific.PolicyTaskToFollowProject.Never:
                    return false;

                case Apps.Config.Specific.PolicyTaskToFollowProject.NotModified:
                    return (tbRate.Text == FormattingCenter.Currency.ToString(_automaticTaskRate));

                case Apps.Config.Specific.PolicyTaskToFollowProject.Always:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Same policy test as for the rate, comparing the combo index with the index the last
        /// automatic invoiced value maps to.
        /// </summary>
        private bool ShouldCopyProjectInvoiced()
        {
            switch (Apps.Config.ConfigProxy.Policies.TaskInvoicedFollowProject)
            {
                case Apps.Config.Specific.PolicyTaskToFollowProject.Never:
                    return false;

                case Apps.Config.Specific.PolicyTaskToFollowProject.NotModified:
                    return (cmbInvoiced.SelectedIndex == Apps.Adapters.ComboFilterHiddenInvoiced.BoolTriToInv(_automaticTaskInvoiced));

                case Apps.Config.Specific.PolicyTaskToFollowProject.Always:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// The dialog closes only when Delete reports true; otherwise it stays open.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (StandardOperations.WorkItem.Delete(_initialTaskId))
            {
                Close();
            }
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Any change to a duration box moves the end, keeping the start fixed.
        /// </summary>
        private void tbDurSeconds_ValueChanged(object sender, EventArgs e)
        {
            CalculateEnd();
        }

        private void tbDurMinutes_ValueChanged(object sender, EventArgs e)
        {
            CalculateEnd();
        }

        private void tbDurHours_ValueChanged(object sender, EventArgs e)
        {
            CalculateEnd();
        }

        /// <summary>
        /// TakeTypedValue may leave Value unchanged, for example when the box already took the
        /// number. In that case no ValueChanged fires, so the end is recomputed explicitly.
        /// </summary>
        private void tbDurHours_Validated(object sender, EventArgs e)
        {
            TakeTypedValue(tbDurHours);
            CalculateEnd();
        }

        private void tbDurMinutes_Validated(object sender, EventArgs e)
        {
            TakeTypedValue(tbDurMinutes);
            CalculateEnd();
        }

        private void tbDurSeconds_Validated(object sender, EventArgs e)
        {
            TakeTypedValue(tbDurSeconds);
            CalculateEnd();
        }

        /// <summary>
        /// Mono's NumericUpDown takes the first one-key edit after it wrote its own text (at its
        /// start, through Value, or after its own validation) as its own change, and keeps the old
        /// Value while it shows the typed number. The typed number is taken here, clamped to the
        /// box's range as Windows does; where the box already took it, nothing changes.
        /// </summary>
        private static void TakeTypedValue(NumericUpDown box)
        {
            // Text that does not parse leaves Value as it is; typing 75 in the minutes box is
            // clamped to 59.
            decimal typed;
            if (decimal.TryParse(box.Text, out typed))
                box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, typed));
        }

        /// <summary>
        /// Any change to a start or end picker recomputes the duration from the pickers.
        /// </summary>
        private void dtStartDate_ValueChanged(object sender, EventArgs e)
        {
            CalculateDuration();
        }

        private void dtEndDate_ValueChanged(object sender, EventArgs e)
        {
            CalculateDuration();
        }

        private void dtStartTime_ValueChanged(object sender, EventArgs e)
        {
            CalculateDuration();
        }

        private void dtEndTime_ValueChanged(object sender, EventArgs e)
        {
            CalculateDuration();
        }

        #endregion

        #region Duration and time computations

        /// <summary>
        /// Computes end date and time from begin date, time and duration.
        /// </summary>
        private void CalculateEnd()
        {

            // SetStop fires the end pickers' ValueChanged, which would call CalculateDuration and
            // rewrite the boxes being read. The guard makes that nested call return at once. For
            // example, a 10:00 start with 1 h 30 min gives an 11:30 end.
            if (mbHandlingCalculation)
                return;

            mbHandlingCalculation = true;

            try
            {

                TimeSpan duration = GetDuration();
                SetStop(GetStart() + duration);

                ManageOkButton();

            }
            finally
            {
                mbHandlingCalculation = false;
            }
        }

        /// <summary>
        /// Computes duration from begin and end dates and times.
        /// </summary>
        private void CalculateDuration()
        {

            // Writing the duration boxes below fires their ValueChanged; the guard keeps
            // CalculateEnd from moving the end while the duration is being derived.
            if (mbHandlingCalculation)
                return;

            mbHandlingCalculation = true;

            try
            {

                DateTime begin = GetStart();
                DateTime end = GetStop();

                // An end at or before the start is pulled up to the start, giving a zero duration
                // and a disabled OK button.
                if (end <= begin)
                {
                    end = begin;
                    SetStop(end);
                }

                // Truncated to whole seconds, matching the resolution of GetStart and GetStop.
                TimeSpan duration = TimeSpan.FromSeconds((int)(end - begin).TotalSeconds);

                ManageOkButton();

                // Written to Value: Mono's NumericUpDown, unlike Windows', does not always take a
                // Text set in code as its Value, and GetDuration reads Value.
                tbDurSeconds.Value = duration.Seconds;
                tbDurMinutes.Value = duration.Minutes;
                // For example, a span of 1 day 2 h 5 min becomes 26 h 5 min.
                tbDurHours.Value = duration.Hours + 24 * duration.Days; // whole days are shown as hours

            }
            finally
            {
                mbHandlingCalculation = false;
            }
        }

        /// <summary>
        /// Date from the date picker plus the time picker's time of day truncated to whole seconds,
        /// so 10:15:30.7 counts as 10:15:30.
        /// </summary>
        private DateTime GetStart()
        {
            return dtStartDate.Value.Date +
                TimeSpan.FromSeconds((int)dtStartTime.Value.TimeOfDay.TotalSeconds);
        }

        private DateTime GetStop()
        {
            return dtEndDate.Value.Date +
                TimeSpan.FromSeconds((int)dtEndTime.Value.TimeOfDay.TotalSeconds);
        }

        /// <summary>
        /// Reads the boxes' Values, not their text. For example, 2 h 5 min 10 s gives 7510 seconds,
        /// and the 100000-hour maximum still fits in int arithmetic.
        /// </summary>
        private TimeSpan GetDuration()
        {
            return TimeSpan.FromSeconds((3600 * (int)tbDurHours.Value
                + 60 * (int)tbDurMinutes.Value + (int)tbDurSeconds.Value));
        }

        /// <summary>
        /// Both pickers get the whole moment; one shows its date and the other its time, and each
        /// may raise ValueChanged.
        /// </summary>
        private void SetStart(DateTime dt)
        {
            dtStartDate.Value = dt;
            dtStartTime.Value = dt;
        }

        private void SetStop(DateTime dt)
        {
            dtEndDate.Value = dt;
            dtEndTime.Value = dt;
        }

        #endregion

        #region Validation control

        /// <summary>
        /// Saving needs at least one second between start and end, a chosen project, and a loaded
        /// record id unless the mode is New.
        /// </summary>
        private bool CanBeSaved()
        {
            TimeSpan duration = TimeSpan.FromSeconds((int)(GetStop() - GetStart()).TotalSeconds);

            return duration.TotalSeconds >= 1 &&
                chosenTask != null &&
                (_initialTaskId.IsNotNull || workMode == WorkMode.New);
        }

        private void ManageOkButton()
        {
            btnOk.Enabled = CanBeSaved();
        }

        #endregion

        /// <summary>
        /// Review goes to the description. Otherwise focus goes to the start date when a project is
        /// already chosen, and to the form's default control when none is.
        /// </summary>
        private void InitialSetFocus()
        {
            if (workMode == WorkMode.Review)
            {
                ActiveControl = tbDescription;
                return;
            }

            if (chosenTask != null)
            {
                ActiveControl = dtStartDate;
            }
        }

        /// <summary>
        /// On leaving the rate box, UiValidator reformats its text and updates the error mark.
        /// </summary>
        private void tbRate_Leave(object sender, EventArgs e)
        {
            UiValidator.WorkItemRateFormatter(activityErrorProvider, tbRate, lblPerHour);
        }


    }
}
