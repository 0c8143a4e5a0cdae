/*
 * Shows a dialog that edits a batch of work items at once. It displays their count and date span,
 * lets the user choose which properties to overwrite (project, description, evidence, invoiced
 * state, rate), and sends all chosen changes in one call to
 * StandardOperations.WorkItem.UpdateMany2. Start checks the input, builds the form, fills it
 * through LoadForm and passes it to DialogBoxUI.CenteredDialog. LoadForm stores the collection in
 * wiCollection and seeds oldTaskId, newTaskId and the shared description. Every check box, radio,
 * invoiced combo change and rate leave calls setSaveState, which enables Save only while some
 * change is selected. btnOk_Click reruns isReadyToSave with full validation, turns the control
 * states into ModifyWorkItemsFlags, then closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Belsavo.Help;
using DevExpress.XtraEditors;
using Soldetix.Auriga.Bs.Core.Collections;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework.Components;
using Soldetix.Builder.Framework.Forms;
using Soldetix.Builder.ServicesUI.WinTools;
using Soldetix.Auriga.Bs.Core;
using CyroRo.Apps.Adapters;
using CyroRo.Server;
using Soldetix.Builder.Framework.DvExpress;
using Soldetix.Auriga.Bs.Core.Extensions;

namespace CyroRo.Apps.OldAssembly
{
    /*+class+ FrmModifyActivities */
    public class FrmModifyActivities : DialogBox
    {
        /*+attr+ IEnumerable<IDtoTask> wiCollection




        */
        private IEnumerable<IDtoTask> wiCollection;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbModified;
        private LabelControl label3;
        private LabelControl label2;
        private LabelControl label1;
        private TextEdit tbInfoLatest;
        private TextEdit tbInfoEarliest;
        private TextEdit tbInfoNumber;
        private GroupBox gbNewParams;
        private ButtonPanel panelGridOk;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        private SimpleButton btnChangeTask;
        private TextEdit tbTaskName;
        private LabelControl label4;
        private MemoEdit tbDescription;
        private LabelControl label5;
        private GroupBox groupBox1;
        private RadioButton radioNoAction;
        private RadioButton radioSet;
        private RadioButton radioTask;
        private CheckEdit chkChangeDesc;
        private CheckEdit chkChangeTaskName;
        private TextEdit tbRate;
        private LabelControl lblPerHour;
        private ErrorProvider dlgErrorProvider;
        /*+attr+ DbIntWn oldTaskId ~ DbIntWn.Null
         */
        /*+attr+ DbIntWn newTaskId ~ DbIntWn.Null
         */
        private DbIntWn oldTaskId = DbIntWn.Null;
        /// <summary>
        /// Project sent to UpdateMany2. It starts equal to oldTaskId in LoadForm and is replaced
        /// only by a successful pick in btnChangeTask_Click. It is always passed, but the server
        /// call gets the Task flag only when the project check box is checked and this is not Null.
        /// </summary>
        private DbIntWn newTaskId = DbIntWn.Null;
        /// <summary>
        /// Holds the error text placed on tbTaskName when a project change is requested with no
        /// project chosen.
        /// </summary>
        private TextTranslator ttNoTask;
        private LabelControl labelControl1;
        private CheckEdit chkChangeEvidence;
        private TextEdit tbEvidence;
        private LabelControl labelControl2;
        private ComboBoxEdit cmbInvoiced;

        
        /*+cons+ FrmModifyActivities */
        private FrmModifyActivities()
        {
            InitializeComponent();
            // The code below treats index 0 of this combo as leaving the invoiced state alone, and
            // indexes 2 and 3 as False and True.
            ComboFilterHiddenInvoiced.SetupInvMulti(this.cmbInvoiced);
        }

        
        /*+meth+ static Start */
        internal static void Start(IFrozenCollection<IDtoTask> workItems)
        {
            /*@[Loading] #Start invoked@*/
            if (workItems == null)
            {
                // A null collection throws before any form is created.
                throw CheckPoint.ParameterDataTypeIsNull("workItems");
            }
            // The using block disposes the form, and with it the components container, once the
            // dialog call returns.
            using (FrmModifyActivities dlg = new FrmModifyActivities())
            {
                dlg.LoadForm(workItems);
                /*@[Loading] #Start ShowDialog@*/
                DialogBoxUI.CenteredDialog(dlg);
            }
        }
        
        /*+meth+ LoadForm */
        private void LoadForm(IFrozenCollection<IDtoTask> workItems)
        {
            // Сохранение выбранной коллекции
            /*@[Loading] #LoadForm is the collection assigned@*/
            wiCollection = workItems;

            // Отображение количества записей и диапазона дат

            /*@[Loading] #LoadForm display information workItems.Count@*/
            tbInfoNumber.Text = workItems.Count.ToString();
            /*@[Loading] #LoadForm display information tbInfoEarliest@*/
            tbInfoEarliest.Text = FormattingCenter.Date.Format(Enumerable.Min(workItems,
                (IDtoTask wi) => { return wi.Started.ValueNative; }));
            /*@[Loading] #LoadForm display information tbInfoLatest@*/
            tbInfoLatest.Text = FormattingCenter.Date.Format(Enumerable.Max(workItems,
                (IDtoTask wi) => { return wi.Finished.ValueNative; }));

            // Определение одинаковости выделенных задач
            bool first = true;
            // Starts as the first item's description and is cleared as soon as any later item
            // differs. Once empty, it stays empty. Example: descriptions "A", "A", "B" keep "A"
            // after the second item and become empty at the third.
            string memoDescription = string.Empty;
            foreach (IDtoTask wi in workItems)
            {
                /*@[Loading] #LoadForm check first@*/
                if (first)
                {
                    this.oldTaskId = wi.ProjectId;
                    memoDescription = wi.Description.ValueNative;
                    first = false;
                }
                else
                {
                    /*@[Loading] #LoadForm this.oldTaskId!=TaskId@*/
                    if (oldTaskId.IsNotNull && oldTaskId != wi.ProjectId)
                    {
                        // Two different project ids make the common project Null. The IsNotNull
                        // guard keeps it Null for the remaining items. Example: projects 5, 5, 7
                        // give 5, 5, then Null.
                        oldTaskId = DbIntWn.Null;
                    }
                    /*@[Loading] #LoadForm check memoDesc exists@*/
                    if (!String.IsNullOrEmpty(memoDescription))
                    {
                        // Проверка совпадения записи с предыдущими
                        /*@[Loading] #LoadForm memoDesc!=record.Desc@*/
                        if (memoDescription != wi.Description.ValueNative)
                        {
                            // After this, the IsNullOrEmpty guard skips all further comparisons.
                            memoDescription = String.Empty;
                        }
                    }
                }
            }
            // Вывод резюмируемого описания
            /*@[Loading] #LoadForm MemoDescription.Text=memoDescription@*/
            tbDescription.Text = memoDescription;

            // Инициализация полей
            this.cmbInvoiced.SelectedIndex = 0;
            // The chosen project starts as the common one, so tbTaskName shows its path, or stays
            // empty when the items' projects differ.
            setTaskInfo(newTaskId = oldTaskId);
            // Nothing is checked yet, radioNoAction is checked by the designer and the combo is at
            // index 0, so Save starts disabled.
            setSaveState();
        }


        /*+event+ chkChangeDesc_CheckedChanged */
        private void chkChangeDesc_CheckedChanged(object sender, EventArgs e)
        {
            // The description can be typed only while its check box is checked. Its text is still
            // sent to UpdateMany2 either way, but without the Description flag.
            tbDescription.Enabled = chkChangeDesc.Checked;
            setSaveState();
        }
        /*+event+ chkChangeTaskName_CheckedChanged */
        private void chkChangeTaskName_CheckedChanged(object sender, EventArgs e)
        {
            // The project field and its chooser button both follow the check box.
            tbTaskName.Enabled = btnChangeTask.Enabled = chkChangeTaskName.Checked;
            setSaveState();
        }
        /*+meth+ setTaskInfo */
        private void setTaskInfo(DbIntWn taskId)
        {
            // A Null id shows an empty field instead of looking up a path.
            tbTaskName.Text = taskId.IsNotNull ? ClientCtx.VTasks.GetTaskPath(taskId) : string.Empty;
        }
        /*+event+ radioAction_CheckedChanged */
        private void radioAction_CheckedChanged(object sender, EventArgs e)
        {
            // All three rate radios share this handler. The rate box is enabled and writable only
            // while "Set rate to" is checked.
            tbRate.Properties.ReadOnly = !(tbRate.Enabled = this.radioSet.Checked); // Разрешила ли редактирование ставки
            setSaveState();
        }
        /*+event+ btnChangeTask_Click */
        private void btnChangeTask_Click(object sender, EventArgs e)
        {
            // The chooser opens on the current selection. A null result leaves newTaskId and the
            // display unchanged.
            IDtoProject task = TaskChooserCls.ChooseSelectTask(newTaskId);
            if (task == null)
            {
                return;
            }

            setTaskInfo(newTaskId = task.Id);
            setSaveState();
        }
        /*+event+ tbRate_Leave */
        private void tbRate_Leave(object sender, EventArgs e)
        {
            // With no error provider passed, leaving the box only reformats it and flags nothing.
            // Rate errors are shown during the save check.
            UiValidator.WorkItemRateFormatter(null, tbRate, lblPerHour);
            setSaveState();
        }
        
        /*+prot+ meth+ HelpContextId */
        protected override BelsavoHelpId HelpContextId()
        {
            return BelsavoHelpId.LbrItemsUpdate;
        }

        /*+meth+ setSaveState */
        private void setSaveState()
        {
            // The false argument makes this test only whether some change is selected, not whether
            // the entered values are valid.
            btnOk.Enabled = isReadyToSave(false);
        }
        
        /*+meth+ isReadyToSave */
        private bool isReadyToSave(bool reallySave)
        {
            // Both error icons are cleared on every state change, so marks from an earlier failed
            // save disappear.
            dlgErrorProvider.SetError(tbRate, String.Empty);
            dlgErrorProvider.SetError(tbTaskName, String.Empty);
            // Не одно действие пользователем выбрано
            if (!chkChangeTaskName.Checked && !chkChangeDesc.Checked && !chkChangeEvidence.Checked
                && radioNoAction.Checked && cmbInvoiced.SelectedIndex == 0)
            {
                // Nothing would change, so neither the enabled state nor the save check passes.
                return false;
            }
            // Full checks run only on save. Each check runs even after an earlier one fails, so
            // every bad field gets its error icon at once.
            if (reallySave)
            {
                bool isTaskGood = true;
                bool isRateGood = true;
                bool isDescGood = true;
                bool isEvidenceGood = true;

                // Не выбрана задача
                if (chkChangeTaskName.Checked && newTaskId.IsNull)
                {
                    dlgErrorProvider.SetError(tbTaskName, ttNoTask.ResText);
                    // A flag is recorded instead of returning, so the rate, description and
                    // evidence checks still run and mark their fields.
                    isTaskGood = false;
                }
                /*@[Saving] #IsReadyToSave check input verification, if no Error, data saved@*/
                // Проверка корректности ввода часовой ставки
                if (radioSet.Checked && !UiValidator.WorkItemRateFormatter(dlgErrorProvider, tbRate, lblPerHour))
                {
                    isRateGood = false;
                }
                // Описание задачи
                if (chkChangeDesc.Checked && !UiValidator.ActivityDescription(dlgErrorProvider, tbDescription))
                {
                    /*@[Saving] #IsReadyToSave check description verification, if no Error, data saved@*/
                    isDescGood = false;
                }
                // Проверка вещественных свидетельств
                if (chkChangeEvidence.Checked && !UiValidator.ActivityEvidence(dlgErrorProvider, tbEvidence))
                {
                    /*@[Saving] #IsReadyToSave check evidence verification, if no Error, data saved@*/
                    isEvidenceGood = false;
                }

                /*@[Saving] #IsReadyToSave valid=true@*/
                return isTaskGood && isRateGood && isDescGood && isEvidenceGood;
            }
            // Reached only when reallySave is false. Here true means that something is selected,
            // not that the input is valid.
            return true;
        }
        
        /*+event+ btnOk_Click */
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Save's enabled state ignores input validity, so validation is repeated here and
            // errors are marked on the fields.
            if (!isReadyToSave(true))
            {
                return;
            }

            // Подготовка параметров вызова службы
            /*@[Saving] #btnOk_Click prepare the data and call the function to save the changes@*/
            ModifyWorkItemsFlags flags = 0;
            // The flags combine as bits. For example, a checked description plus index 2 in the
            // invoiced combo gives Description | Invoiced.
            if (chkChangeTaskName.Checked && newTaskId.IsNotNull)
            {
                flags |= ModifyWorkItemsFlags.Task;
                /*@[Saving] #btnOk_Click Checked - ModifyFlags|=TaskName@*/
            }
            if (chkChangeDesc.Checked)
            {
                flags |= ModifyWorkItemsFlags.Description;
                /*@[Saving] #btnOk_Click Checked - ModifyFlags|=Description@*/
            }
            if (this.cmbInvoiced.SelectedIndex != 0)
            {
                flags |= ModifyWorkItemsFlags.Invoiced;
                /*@[Saving] #btnOk_Click Checked - ModifyFlags|=Invoiced@*/
            }
            if (this.chkChangeEvidence.Checked)
            {
                flags |= ModifyWorkItemsFlags.Evidence;
                /*@[Saving] #btnOk_Click Checked - ModifyFlags|=Evidence@*/
            }

            // With radioNoAction checked, neither rate flag is raised and the parsed rate is not
            // applied.
            if (radioTask.Checked)
            {
                flags |= ModifyWorkItemsFlags.RateDefault;
                /*@[Saving] #btnOk_Click Checked - ModifyFlags|=RateFromTask@*/
            }
            else if (radioSet.Checked)
            {
                flags |= ModifyWorkItemsFlags.RateSpecific;
                /*@[Saving] #btnOk_Click Checked - ModifyFlags|=NewRate@*/
            }

            // Filled by the parse below and passed to UpdateMany2 in every case. Only the
            // RateSpecific flag makes it matter.
            DbDecimalWn newRate;
            // This parse runs even when the rate is kept or copied. Text that cannot be parsed
            // stops the save only when "Set rate to" is selected, since otherwise the rate is
            // not used.
            if (!UiValidator.WorkItemRate(null, tbRate, null, out newRate) && radioSet.Checked)
            {
                return;
            }

            DbBoolWn invoiced = DbBoolWn.Null;
            // Only index 2 (False) and index 3 (True) carry a value. Index 0 raises no Invoiced
            // flag. Any other index leaves invoiced Null.
            switch (cmbInvoiced.SelectedIndex)
            {
                case 2: invoiced = DbBoolWn.False; break;
                case 3: invoiced = DbBoolWn.True; break;
            }
            // All values are passed whatever was selected, so the flags alone decide which ones
            // UpdateMany2 applies. The description and evidence text go through Norm first.
            StandardOperations.WorkItem.UpdateMany2(wiCollection, flags, newTaskId, tbDescription.Text.Norm(), newRate, invoiced, tbEvidence.Text.Norm());

            /*@[Saving] #btnOk_Click StandardOperations.WorkItem.UpdateMany2 called with necessary parameters@*/
            Close();
        }

        private void chkChangeEvidence_CheckedChanged(object sender, EventArgs e)
        {
            // The evidence box is switched with ReadOnly rather than Enabled, so it stays
            // focusable while locked.
            this.tbEvidence.Properties.ReadOnly = !this.chkChangeEvidence.Checked;
            setSaveState();
        }

        private void cmbInvoiced_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A change of the invoiced choice alone is enough to enable Save.
            setSaveState();
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbModified = new System.Windows.Forms.GroupBox();
            this.label3 = new DevExpress.XtraEditors.LabelControl();
            this.label2 = new DevExpress.XtraEditors.LabelControl();
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.tbInfoLatest = new DevExpress.XtraEditors.TextEdit();
            this.tbInfoEarliest = new DevExpress.XtraEditors.TextEdit();
            this.tbInfoNumber = new DevExpress.XtraEditors.TextEdit();
            this.gbNewParams = new System.Windows.Forms.GroupBox();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cmbInvoiced = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.chkChangeEvidence = new DevExpress.XtraEditors.CheckEdit();
            this.tbEvidence = new DevExpress.XtraEditors.TextEdit();
            this.chkChangeDesc = new DevExpress.XtraEditors.CheckEdit();
            this.chkChangeTaskName = new DevExpress.XtraEditors.CheckEdit();
            this.tbDescription = new DevExpress.XtraEditors.MemoEdit();
            this.label5 = new DevExpress.XtraEditors.LabelControl();
            this.btnChangeTask = new DevExpress.XtraEditors.SimpleButton();
            this.tbTaskName = new DevExpress.XtraEditors.TextEdit();
            this.label4 = new DevExpress.XtraEditors.LabelControl();
            this.panelGridOk = new Soldetix.Builder.Framework.Components.ButtonPanel(this.components);
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblPerHour = new DevExpress.XtraEditors.LabelControl();
            this.tbRate = new DevExpress.XtraEditors.TextEdit();
            this.radioNoAction = new System.Windows.Forms.RadioButton();
            this.radioSet = new System.Windows.Forms.RadioButton();
            this.radioTask = new System.Windows.Forms.RadioButton();
            this.dlgErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.ttNoTask = new Soldetix.Builder.Framework.Components.TextTranslator(this.components);
            this.gbModified.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbInfoLatest.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbInfoEarliest.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbInfoNumber.Properties)).BeginInit();
            this.gbNewParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbInvoiced.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkChangeEvidence.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbEvidence.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkChangeDesc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkChangeTaskName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTaskName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelGridOk)).BeginInit();
            this.panelGridOk.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbRate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dlgErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // gbModified
            // 
            this.gbModified.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbModified.Controls.Add(this.label3);
            this.gbModified.Controls.Add(this.label2);
            this.gbModified.Controls.Add(this.label1);
            this.gbModified.Controls.Add(this.tbInfoLatest);
            this.gbModified.Controls.Add(this.tbInfoEarliest);
            this.gbModified.Controls.Add(this.tbInfoNumber);
            this.gbModified.Location = new System.Drawing.Point(8, 8);
            this.gbModified.Name = "gbModified";
            this.gbModified.Size = new System.Drawing.Size(342, 111);
            this.gbModified.TabIndex = 0;
            this.gbModified.TabStop = false;
            this.gbModified.Text = "Tasks being modified";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(82, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Latest (finished):";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Earliest (started):";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Count:";
            // 
            // tbInfoLatest
            // 
            this.tbInfoLatest.Location = new System.Drawing.Point(136, 74);
            this.tbInfoLatest.Name = "tbInfoLatest";
            this.tbInfoLatest.Properties.ReadOnly = true;
            this.tbInfoLatest.Size = new System.Drawing.Size(163, 20);
            this.tbInfoLatest.TabIndex = 5;
            this.tbInfoLatest.TabStop = false;
            // 
            // tbInfoEarliest
            // 
            this.tbInfoEarliest.Location = new System.Drawing.Point(136, 47);
            this.tbInfoEarliest.Name = "tbInfoEarliest";
            this.tbInfoEarliest.Properties.ReadOnly = true;
            this.tbInfoEarliest.Size = new System.Drawing.Size(163, 20);
            this.tbInfoEarliest.TabIndex = 3;
            this.tbInfoEarliest.TabStop = false;
            // 
            // tbInfoNumber
            // 
            this.tbInfoNumber.Location = new System.Drawing.Point(136, 20);
            this.tbInfoNumber.Name = "tbInfoNumber";
            this.tbInfoNumber.Properties.Appearance.Options.UseTextOptions = true;
            this.tbInfoNumber.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tbInfoNumber.Properties.ReadOnly = true;
            this.tbInfoNumber.Size = new System.Drawing.Size(73, 20);
            this.tbInfoNumber.TabIndex = 1;
            this.tbInfoNumber.TabStop = false;
            // 
            // gbNewParams
            // 
            this.gbNewParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbNewParams.Controls.Add(this.labelControl2);
            this.gbNewParams.Controls.Add(this.cmbInvoiced);
            this.gbNewParams.Controls.Add(this.labelControl1);
            this.gbNewParams.Controls.Add(this.chkChangeEvidence);
            this.gbNewParams.Controls.Add(this.tbEvidence);
            this.gbNewParams.Controls.Add(this.chkChangeDesc);
            this.gbNewParams.Controls.Add(this.chkChangeTaskName);
            this.gbNewParams.Controls.Add(this.tbDescription);
            this.gbNewParams.Controls.Add(this.label5);
            this.gbNewParams.Controls.Add(this.btnChangeTask);
            this.gbNewParams.Controls.Add(this.tbTaskName);
            this.gbNewParams.Controls.Add(this.label4);
            this.gbNewParams.Location = new System.Drawing.Point(8, 125);
            this.gbNewParams.Name = "gbNewParams";
            this.gbNewParams.Size = new System.Drawing.Size(342, 231);
            this.gbNewParams.TabIndex = 1;
            this.gbNewParams.TabStop = false;
            this.gbNewParams.Text = "Change properties";
            // 
            // labelControl2
            // 
            this.labelControl2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelControl2.Location = new System.Drawing.Point(33, 152);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(45, 13);
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "Invoiced:";
            // 
            // cmbInvoiced
            // 
            this.cmbInvoiced.Location = new System.Drawing.Point(90, 149);
            this.cmbInvoiced.Name = "cmbInvoiced";
            this.cmbInvoiced.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbInvoiced.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F6);
            this.cmbInvoiced.Size = new System.Drawing.Size(147, 20);
            this.cmbInvoiced.TabIndex = 8;
            this.cmbInvoiced.SelectedIndexChanged += new System.EventHandler(this.cmbInvoiced_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelControl1.Location = new System.Drawing.Point(29, 201);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(47, 13);
            this.labelControl1.TabIndex = 10;
            this.labelControl1.Text = "Evidence:";
            // 
            // chkChangeEvidence
            // 
            this.chkChangeEvidence.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkChangeEvidence.Location = new System.Drawing.Point(90, 174);
            this.chkChangeEvidence.Name = "chkChangeEvidence";
            this.chkChangeEvidence.Properties.Caption = "Change evidence";
            this.chkChangeEvidence.Size = new System.Drawing.Size(140, 19);
            this.chkChangeEvidence.TabIndex = 9;
            this.chkChangeEvidence.CheckedChanged += new System.EventHandler(this.chkChangeEvidence_CheckedChanged);
            // 
            // tbEvidence
            // 
            this.tbEvidence.Location = new System.Drawing.Point(90, 199);
            this.tbEvidence.Name = "tbEvidence";
            this.tbEvidence.Properties.ReadOnly = true;
            this.tbEvidence.Size = new System.Drawing.Size(185, 20);
            this.tbEvidence.TabIndex = 11;
            // 
            // chkChangeDesc
            // 
            this.chkChangeDesc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkChangeDesc.Location = new System.Drawing.Point(90, 73);
            this.chkChangeDesc.Name = "chkChangeDesc";
            this.chkChangeDesc.Properties.Caption = "Change description";
            this.chkChangeDesc.Size = new System.Drawing.Size(118, 19);
            this.chkChangeDesc.TabIndex = 4;
            this.chkChangeDesc.CheckedChanged += new System.EventHandler(this.chkChangeDesc_CheckedChanged);
            // 
            // chkChangeTaskName
            // 
            this.chkChangeTaskName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkChangeTaskName.Location = new System.Drawing.Point(90, 20);
            this.chkChangeTaskName.Name = "chkChangeTaskName";
            this.chkChangeTaskName.Properties.Caption = "Change project name";
            this.chkChangeTaskName.Size = new System.Drawing.Size(140, 19);
            this.chkChangeTaskName.TabIndex = 0;
            this.chkChangeTaskName.CheckedChanged += new System.EventHandler(this.chkChangeTaskName_CheckedChanged);
            // 
            // tbDescription
            // 
            this.tbDescription.Enabled = false;
            this.tbDescription.Location = new System.Drawing.Point(90, 96);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(246, 47);
            this.tbDescription.TabIndex = 6;
            // 
            // label5
            // 
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(19, 100);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Description:";
            // 
            // btnChangeTask
            // 
            this.btnChangeTask.Enabled = false;
            this.btnChangeTask.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnChangeTask.Location = new System.Drawing.Point(281, 43);
            this.btnChangeTask.Name = "btnChangeTask";
            this.btnChangeTask.Size = new System.Drawing.Size(35, 20);
            this.btnChangeTask.TabIndex = 3;
            this.btnChangeTask.Text = "...";
            this.btnChangeTask.Click += new System.EventHandler(this.btnChangeTask_Click);
            // 
            // tbTaskName
            // 
            this.tbTaskName.Location = new System.Drawing.Point(90, 43);
            this.tbTaskName.Name = "tbTaskName";
            this.tbTaskName.Properties.ReadOnly = true;
            this.tbTaskName.Size = new System.Drawing.Size(185, 20);
            this.tbTaskName.TabIndex = 2;
            this.tbTaskName.TabStop = false;
            // 
            // label4
            // 
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(9, 46);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Project name:";
            // 
            // panelGridOk
            // 
            this.panelGridOk.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.panelGridOk.Appearance.Options.UseBackColor = true;
            this.panelGridOk.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelGridOk.Controls.Add(this.btnOk);
            this.panelGridOk.Controls.Add(this.btnCancel);
            this.panelGridOk.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelGridOk.Location = new System.Drawing.Point(0, 471);
            this.panelGridOk.Name = "panelGridOk";
            this.panelGridOk.Size = new System.Drawing.Size(358, 48);
            this.panelGridOk.TabIndex = 3;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOk.Location = new System.Drawing.Point(99, 12);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Save";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(184, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lblPerHour);
            this.groupBox1.Controls.Add(this.tbRate);
            this.groupBox1.Controls.Add(this.radioNoAction);
            this.groupBox1.Controls.Add(this.radioSet);
            this.groupBox1.Controls.Add(this.radioTask);
            this.groupBox1.Location = new System.Drawing.Point(8, 362);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(342, 100);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Change rate";
            // 
            // lblPerHour
            // 
            this.lblPerHour.Location = new System.Drawing.Point(208, 70);
            this.lblPerHour.Name = "lblPerHour";
            this.lblPerHour.Size = new System.Drawing.Size(41, 13);
            this.lblPerHour.TabIndex = 4;
            this.lblPerHour.Text = "per hour";
            // 
            // tbRate
            // 
            this.tbRate.Enabled = false;
            this.tbRate.Location = new System.Drawing.Point(102, 67);
            this.tbRate.Name = "tbRate";
            this.tbRate.Properties.Appearance.Options.UseTextOptions = true;
            this.tbRate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tbRate.Properties.ReadOnly = true;
            this.tbRate.Size = new System.Drawing.Size(100, 20);
            this.tbRate.TabIndex = 3;
            this.tbRate.Leave += new System.EventHandler(this.tbRate_Leave);
            // 
            // radioNoAction
            // 
            this.radioNoAction.AutoSize = true;
            this.radioNoAction.Checked = true;
            this.radioNoAction.Location = new System.Drawing.Point(18, 24);
            this.radioNoAction.Name = "radioNoAction";
            this.radioNoAction.Size = new System.Drawing.Size(146, 17);
            this.radioNoAction.TabIndex = 0;
            this.radioNoAction.TabStop = true;
            this.radioNoAction.Text = "Do not change tasks rate";
            this.radioNoAction.UseVisualStyleBackColor = true;
            this.radioNoAction.CheckedChanged += new System.EventHandler(this.radioAction_CheckedChanged);
            // 
            // radioSet
            // 
            this.radioSet.AutoSize = true;
            this.radioSet.Location = new System.Drawing.Point(18, 68);
            this.radioSet.Name = "radioSet";
            this.radioSet.Size = new System.Drawing.Size(81, 17);
            this.radioSet.TabIndex = 2;
            this.radioSet.Text = "Set rate to:";
            this.radioSet.UseVisualStyleBackColor = true;
            this.radioSet.CheckedChanged += new System.EventHandler(this.radioAction_CheckedChanged);
            // 
            // radioTask
            // 
            this.radioTask.AutoSize = true;
            this.radioTask.Location = new System.Drawing.Point(18, 46);
            this.radioTask.Name = "radioTask";
            this.radioTask.Size = new System.Drawing.Size(198, 17);
            this.radioTask.TabIndex = 1;
            this.radioTask.Text = "Copy rates from respective projects";
            this.radioTask.UseVisualStyleBackColor = true;
            this.radioTask.CheckedChanged += new System.EventHandler(this.radioAction_CheckedChanged);
            // 
            // dlgErrorProvider
            // 
            this.dlgErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.dlgErrorProvider.ContainerControl = this;
            // 
            // ttNoTask
            // 
            this.ttNoTask.ResText = "You must choose a new project for selected tasks.";
            // 
            // FrmModifyActivities
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(358, 519);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panelGridOk);
            this.Controls.Add(this.gbNewParams);
            this.Controls.Add(this.gbModified);
            this.HelpButton = true;
            this.Name = "FrmModifyActivities";
            this.Text = "Tasks Modification";
            this.gbModified.ResumeLayout(false);
            this.gbModified.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbInfoLatest.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbInfoEarliest.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbInfoNumber.Properties)).EndInit();
            this.gbNewParams.ResumeLayout(false);
            this.gbNewParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbInvoiced.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkChangeEvidence.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbEvidence.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkChangeDesc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkChangeTaskName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTaskName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelGridOk)).EndInit();
            this.panelGridOk.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbRate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dlgErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Disposing the components container releases what the designer placed in it, including
        /// panelGridOk, dlgErrorProvider and ttNoTask.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
