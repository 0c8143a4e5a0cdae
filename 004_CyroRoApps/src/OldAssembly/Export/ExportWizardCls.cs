/*
 * Collects export options (tasks, work-item detail, columns, date range, duration format,
 * separator, header row) in a two-panel dialog, starting from the settings last saved in
 * ConfigProxy.Export.LastCls. panelPage1 holds the general options. panelPage3 holds a checked
 * list of the task tree; choosing rgb2Selected opens it, and OK or Cancel returns to panelPage1.
 * Each panel is filled from the saved settings only on its first visit, and the confirmed task ids
 * live in taskCheckMapping between visits. The period combo and the two date pickers keep each
 * other in step, guarded by datePickerEventsEnabled so their change events do not feed back. On
 * Finish a target file is requested, the settings are saved, and the column set is derived from
 * those saved settings and handed to ExportDataOpCls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Soldetix.Auriga.App.WinForms;

using DevExpress.XtraEditors;

using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Export;
using Belsavo.Help;
using Soldetix.Auriga.Bs.Core;
using CyroRo.Apps.Adapters;
using Belsavo.Apps.Defs.UI;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework;
using Soldetix.Builder.Framework.Components;
using Soldetix.Builder.Framework.DvExpress;
using Soldetix.Builder.Framework.Forms;
using Soldetix.Builder.ServicesUI.WinTools;

namespace CyroRo.Apps.OldAssembly.Export
{

    /// <summary>
    /// btnClose is the CancelButton and sets DialogResult.Cancel before closing, while a successful
    /// Finish leaves the dialog open and only reports success.
    /// </summary>
    public class ExportWizardCls : DialogBox
    {
        private SimpleButton btnFinish;
        /// <summary>
        /// panelPage1 and panelPage3 take turns: GotoPageGeneral and GotoPageTasks each hide one
        /// and show the other, and HelpContextId picks its topic from panelPage1.Visible.
        /// </summary>
        private Panel panelPage1;
        private GroupBox gbTimePeriod;
        private Label lblPeriodTo;
        private Label lblPeriodFrom;
        /// <summary>
        /// Both pickers' ValueChanged handlers go to DateSelectionChanged, which reselects the
        /// matching predefined period or clears the combo.
        /// </summary>
        private DateTimePicker dtp6To;
        private DateTimePicker dtp6From;
        private GroupBox gbDuration;
        private RadioButton rbg5Readable;
        private RadioButton rbg5Minutes;
        private RadioButton rbg5Hours;
        private GroupBox gbFormating;
        private CheckEdit chk4HeaderRow;
        private RadioButton rbg4Semicolon;
        private RadioButton rbg4Comma;
        private GroupBox gbWorkItems;
        private RadioButton rbg3Individual;
        private RadioButton rbg3Summary;
        private GroupBox gbTasks;
        /// <summary>
        /// Its caption gets the confirmed task count appended, and both its Click and
        /// CheckedChanged handlers can open the task page.
        /// </summary>
        private RadioButton rgb2Selected;
        private RadioButton rgb2All;
        private ErrorProvider exportErrorProvider;
        private SimpleButton btnClose;
        private IContainer components;
        private Panel panelPage3;
        private ImageList projectImageList;
        /// <summary>
        /// Holds one TaskInTaskList per task in depth-first tree order, with CheckOnClick so a
        /// single click toggles the mark.
        /// </summary>
        private CheckedListBox chosenTasks;
        private GroupBox gbChoiceOfTasks;
        /// <summary>
        /// Items are PredefinedPeriod objects added in the order of the static predefinedPeriods
        /// array, so an index into one is an index into the other.
        /// </summary>
        private ComboBoxEdit cmbPredefinedPeriods;
        private SimpleButton btnCancel;
        private SimpleButton btnOk;
        /// <summary>
        /// Column options: WorkItemsSettingChanged clears and disables some of them depending on
        /// the work-item mode, and DetermineExportColumns maps each to a column flag.
        /// </summary>
        private CheckEdit chk3ExportValueQnt;
        private CheckEdit chk3ExportValue;
        private CheckEdit chk3ExportDurationQnt;
        private CheckEdit chk3ExportDuration;
        private CheckEdit chk3ExportComments;
        private CheckEdit chk3ExportSessions;
        private CheckEdit chk3ExportInvoiced;
        private CheckEdit chk3ExportRate;
        private CheckEdit chk3ExportEvidence;
        private CheckEdit chk3ExportNickname;
        /// <summary>
        /// Its SelectedIndex is cast directly to and from FilterByInvoiced, so the item order set
        /// up by ComboFilterHiddenInvoiced.SetupExport has to match that enum's values.
        /// </summary>
        private ComboBoxEdit cmbFilterInvoiced;
        private Label label4;
        private Label lblPredefinedPeriods;

        /// <summary>
        /// The designer container owns the error provider and the image list, so disposing it
        /// releases both before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportWizardCls));
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnFinish = new DevExpress.XtraEditors.SimpleButton();
            this.panelPage1 = new System.Windows.Forms.Panel();
            this.gbTimePeriod = new System.Windows.Forms.GroupBox();
            this.lblPredefinedPeriods = new System.Windows.Forms.Label();
            this.cmbPredefinedPeriods = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblPeriodTo = new System.Windows.Forms.Label();
            this.lblPeriodFrom = new System.Windows.Forms.Label();
            this.dtp6To = new System.Windows.Forms.DateTimePicker();
            this.dtp6From = new System.Windows.Forms.DateTimePicker();
            this.gbTasks = new System.Windows.Forms.GroupBox();
            this.rgb2Selected = new System.Windows.Forms.RadioButton();
            this.rgb2All = new System.Windows.Forms.RadioButton();
            this.gbDuration = new System.Windows.Forms.GroupBox();
            this.rbg5Readable = new System.Windows.Forms.RadioButton();
            this.rbg5Minutes = new System.Windows.Forms.RadioButton();
            this.rbg5Hours = new System.Windows.Forms.RadioButton();
            this.gbFormating = new System.Windows.Forms.GroupBox();
            this.chk4HeaderRow = new DevExpress.XtraEditors.CheckEdit();
            this.rbg4Semicolon = new System.Windows.Forms.RadioButton();
            this.rbg4Comma = new System.Windows.Forms.RadioButton();
            this.gbWorkItems = new System.Windows.Forms.GroupBox();
            this.cmbFilterInvoiced = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.chk3ExportEvidence = new DevExpress.XtraEditors.CheckEdit();
            this.chk3ExportInvoiced = new DevExpress.XtraEditors.CheckEdit();
            this.chk3ExportRate = new DevExpress.XtraEditors.CheckEdit();
            this.chk3ExportDuration = new DevExpress.XtraEditors.CheckEdit();
            this.chk3ExportValueQnt = new DevExpress.XtraEditors.CheckEdit();
            this.chk3ExportValue = new DevExpress.XtraEditors.CheckEdit();
            this.chk3ExportDurationQnt = new DevExpress.XtraEditors.CheckEdit();
            this.chk3ExportComments = new DevExpress.XtraEditors.CheckEdit();
            this.chk3ExportSessions = new DevExpress.XtraEditors.CheckEdit();
            this.rbg3Individual = new System.Windows.Forms.RadioButton();
            this.rbg3Summary = new System.Windows.Forms.RadioButton();
            this.exportErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.panelPage3 = new System.Windows.Forms.Panel();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.gbChoiceOfTasks = new System.Windows.Forms.GroupBox();
            this.chosenTasks = new System.Windows.Forms.CheckedListBox();
            this.projectImageList = new System.Windows.Forms.ImageList(this.components);
            this.chk3ExportNickname = new DevExpress.XtraEditors.CheckEdit();
            this.panelPage1.SuspendLayout();
            this.gbTimePeriod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPredefinedPeriods.Properties)).BeginInit();
            this.gbTasks.SuspendLayout();
            this.gbDuration.SuspendLayout();
            this.gbFormating.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chk4HeaderRow.Properties)).BeginInit();
            this.gbWorkItems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFilterInvoiced.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportEvidence.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportInvoiced.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportRate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportDuration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportValueQnt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportDurationQnt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportComments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportSessions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportErrorProvider)).BeginInit();
            this.panelPage3.SuspendLayout();
            this.gbChoiceOfTasks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportNickname.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnFinish
            // 
            resources.ApplyResources(this.btnFinish, "btnFinish");
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // panelPage1
            // 
            this.panelPage1.Controls.Add(this.btnClose);
            this.panelPage1.Controls.Add(this.btnFinish);
            this.panelPage1.Controls.Add(this.gbTimePeriod);
            this.panelPage1.Controls.Add(this.gbTasks);
            this.panelPage1.Controls.Add(this.gbDuration);
            this.panelPage1.Controls.Add(this.gbFormating);
            this.panelPage1.Controls.Add(this.gbWorkItems);
            resources.ApplyResources(this.panelPage1, "panelPage1");
            this.panelPage1.Name = "panelPage1";
            // 
            // gbTimePeriod
            // 
            this.gbTimePeriod.Controls.Add(this.lblPredefinedPeriods);
            this.gbTimePeriod.Controls.Add(this.cmbPredefinedPeriods);
            this.gbTimePeriod.Controls.Add(this.lblPeriodTo);
            this.gbTimePeriod.Controls.Add(this.lblPeriodFrom);
            this.gbTimePeriod.Controls.Add(this.dtp6To);
            this.gbTimePeriod.Controls.Add(this.dtp6From);
            this.gbTimePeriod.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.gbTimePeriod, "gbTimePeriod");
            this.gbTimePeriod.Name = "gbTimePeriod";
            this.gbTimePeriod.TabStop = false;
            // 
            // lblPredefinedPeriods
            // 
            resources.ApplyResources(this.lblPredefinedPeriods, "lblPredefinedPeriods");
            this.lblPredefinedPeriods.Name = "lblPredefinedPeriods";
            // 
            // cmbPredefinedPeriods
            // 
            resources.ApplyResources(this.cmbPredefinedPeriods, "cmbPredefinedPeriods");
            this.cmbPredefinedPeriods.Name = "cmbPredefinedPeriods";
            this.cmbPredefinedPeriods.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbPredefinedPeriods.Properties.Buttons"))))});
            this.cmbPredefinedPeriods.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbPredefinedPeriods.SelectedIndexChanged += new System.EventHandler(this.cmbPredefinedPeriods_SelectedIndexChanged);
            // 
            // lblPeriodTo
            // 
            this.lblPeriodTo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.lblPeriodTo, "lblPeriodTo");
            this.lblPeriodTo.Name = "lblPeriodTo";
            // 
            // lblPeriodFrom
            // 
            this.lblPeriodFrom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.lblPeriodFrom, "lblPeriodFrom");
            this.lblPeriodFrom.Name = "lblPeriodFrom";
            // 
            // dtp6To
            // 
            resources.ApplyResources(this.dtp6To, "dtp6To");
            this.dtp6To.Name = "dtp6To";
            this.dtp6To.ValueChanged += new System.EventHandler(this.dtp6To_ValueChanged);
            // 
            // dtp6From
            // 
            resources.ApplyResources(this.dtp6From, "dtp6From");
            this.dtp6From.Name = "dtp6From";
            this.dtp6From.ValueChanged += new System.EventHandler(this.dtp6From_ValueChanged);
            // 
            // gbTasks
            // 
            this.gbTasks.Controls.Add(this.rgb2Selected);
            this.gbTasks.Controls.Add(this.rgb2All);
            this.gbTasks.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.gbTasks, "gbTasks");
            this.gbTasks.Name = "gbTasks";
            this.gbTasks.TabStop = false;
            // 
            // rgb2Selected
            // 
            resources.ApplyResources(this.rgb2Selected, "rgb2Selected");
            this.rgb2Selected.Name = "rgb2Selected";
            this.rgb2Selected.CheckedChanged += new System.EventHandler(this.rgb2Selected_CheckedChanged);
            this.rgb2Selected.Click += new System.EventHandler(this.rgb2Selected_Click);
            // 
            // rgb2All
            // 
            resources.ApplyResources(this.rgb2All, "rgb2All");
            this.rgb2All.Name = "rgb2All";
            this.rgb2All.CheckedChanged += new System.EventHandler(this.rgb2All_CheckedChanged);
            // 
            // gbDuration
            // 
            this.gbDuration.Controls.Add(this.rbg5Readable);
            this.gbDuration.Controls.Add(this.rbg5Minutes);
            this.gbDuration.Controls.Add(this.rbg5Hours);
            this.gbDuration.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.gbDuration, "gbDuration");
            this.gbDuration.Name = "gbDuration";
            this.gbDuration.TabStop = false;
            // 
            // rbg5Readable
            // 
            resources.ApplyResources(this.rbg5Readable, "rbg5Readable");
            this.rbg5Readable.Name = "rbg5Readable";
            // 
            // rbg5Minutes
            // 
            resources.ApplyResources(this.rbg5Minutes, "rbg5Minutes");
            this.rbg5Minutes.Name = "rbg5Minutes";
            // 
            // rbg5Hours
            // 
            resources.ApplyResources(this.rbg5Hours, "rbg5Hours");
            this.rbg5Hours.Name = "rbg5Hours";
            // 
            // gbFormating
            // 
            this.gbFormating.Controls.Add(this.chk4HeaderRow);
            this.gbFormating.Controls.Add(this.rbg4Semicolon);
            this.gbFormating.Controls.Add(this.rbg4Comma);
            this.gbFormating.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.gbFormating, "gbFormating");
            this.gbFormating.Name = "gbFormating";
            this.gbFormating.TabStop = false;
            // 
            // chk4HeaderRow
            // 
            resources.ApplyResources(this.chk4HeaderRow, "chk4HeaderRow");
            this.chk4HeaderRow.Name = "chk4HeaderRow";
            this.chk4HeaderRow.Properties.Caption = resources.GetString("chk4HeaderRow.Properties.Caption");
            // 
            // rbg4Semicolon
            // 
            resources.ApplyResources(this.rbg4Semicolon, "rbg4Semicolon");
            this.rbg4Semicolon.Name = "rbg4Semicolon";
            // 
            // rbg4Comma
            // 
            resources.ApplyResources(this.rbg4Comma, "rbg4Comma");
            this.rbg4Comma.Name = "rbg4Comma";
            // 
            // gbWorkItems
            // 
            this.gbWorkItems.Controls.Add(this.chk3ExportNickname);
            this.gbWorkItems.Controls.Add(this.cmbFilterInvoiced);
            this.gbWorkItems.Controls.Add(this.label4);
            this.gbWorkItems.Controls.Add(this.chk3ExportEvidence);
            this.gbWorkItems.Controls.Add(this.chk3ExportInvoiced);
            this.gbWorkItems.Controls.Add(this.chk3ExportRate);
            this.gbWorkItems.Controls.Add(this.chk3ExportDuration);
            this.gbWorkItems.Controls.Add(this.chk3ExportValueQnt);
            this.gbWorkItems.Controls.Add(this.chk3ExportValue);
            this.gbWorkItems.Controls.Add(this.chk3ExportDurationQnt);
            this.gbWorkItems.Controls.Add(this.chk3ExportComments);
            this.gbWorkItems.Controls.Add(this.chk3ExportSessions);
            this.gbWorkItems.Controls.Add(this.rbg3Individual);
            this.gbWorkItems.Controls.Add(this.rbg3Summary);
            this.gbWorkItems.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.gbWorkItems, "gbWorkItems");
            this.gbWorkItems.Name = "gbWorkItems";
            this.gbWorkItems.TabStop = false;
            // 
            // cmbFilterInvoiced
            // 
            resources.ApplyResources(this.cmbFilterInvoiced, "cmbFilterInvoiced");
            this.cmbFilterInvoiced.Name = "cmbFilterInvoiced";
            this.cmbFilterInvoiced.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbFilterInvoiced.Properties.Buttons"))))});
            this.cmbFilterInvoiced.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F6);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // chk3ExportEvidence
            // 
            resources.ApplyResources(this.chk3ExportEvidence, "chk3ExportEvidence");
            this.chk3ExportEvidence.Name = "chk3ExportEvidence";
            this.chk3ExportEvidence.Properties.Caption = resources.GetString("chk3ExportEvidence.Properties.Caption");
            // 
            // chk3ExportInvoiced
            // 
            resources.ApplyResources(this.chk3ExportInvoiced, "chk3ExportInvoiced");
            this.chk3ExportInvoiced.Name = "chk3ExportInvoiced";
            this.chk3ExportInvoiced.Properties.Caption = resources.GetString("chk3ExportInvoiced.Properties.Caption");
            // 
            // chk3ExportRate
            // 
            resources.ApplyResources(this.chk3ExportRate, "chk3ExportRate");
            this.chk3ExportRate.Name = "chk3ExportRate";
            this.chk3ExportRate.Properties.Caption = resources.GetString("chk3ExportRate.Properties.Caption");
            // 
            // chk3ExportDuration
            // 
            resources.ApplyResources(this.chk3ExportDuration, "chk3ExportDuration");
            this.chk3ExportDuration.Name = "chk3ExportDuration";
            this.chk3ExportDuration.Properties.Caption = resources.GetString("chk3ExportDuration.Properties.Caption");
            // 
            // chk3ExportValueQnt
            // 
            resources.ApplyResources(this.chk3ExportValueQnt, "chk3ExportValueQnt");
            this.chk3ExportValueQnt.Name = "chk3ExportValueQnt";
            this.chk3ExportValueQnt.Properties.Caption = resources.GetString("chk3ExportValueQnt.Properties.Caption");
            // 
            // chk3ExportValue
            // 
            resources.ApplyResources(this.chk3ExportValue, "chk3ExportValue");
            this.chk3ExportValue.Name = "chk3ExportValue";
            this.chk3ExportValue.Properties.Caption = resources.GetString("chk3ExportValue.Properties.Caption");
            // 
            // chk3ExportDurationQnt
            // 
            resources.ApplyResources(this.chk3ExportDurationQnt, "chk3ExportDurationQnt");
            this.chk3ExportDurationQnt.Name = "chk3ExportDurationQnt";
            this.chk3ExportDurationQnt.Properties.Caption = resources.GetString("chk3ExportDurationQnt.Properties.Caption");
            // 
            // chk3ExportComments
            // 
            resources.ApplyResources(this.chk3ExportComments, "chk3ExportComments");
            this.chk3ExportComments.Name = "chk3ExportComments";
            this.chk3ExportComments.Properties.Caption = resources.GetString("chk3ExportComments.Properties.Caption");
            // 
            // chk3ExportSessions
            // 
            resources.ApplyResources(this.chk3ExportSessions, "chk3ExportSessions");
            this.chk3ExportSessions.Name = "chk3ExportSessions";
            this.chk3ExportSessions.Properties.Caption = resources.GetString("chk3ExportSessions.Properties.Caption");
            // 
            // rbg3Individual
            // 
            resources.ApplyResources(this.rbg3Individual, "rbg3Individual");
            this.rbg3Individual.Name = "rbg3Individual";
            this.rbg3Individual.CheckedChanged += new System.EventHandler(this.rbg3Individual_CheckedChanged);
            // 
            // rbg3Summary
            // 
            resources.ApplyResources(this.rbg3Summary, "rbg3Summary");
            this.rbg3Summary.Name = "rbg3Summary";
            this.rbg3Summary.CheckedChanged += new System.EventHandler(this.rbg3Summary_CheckedChanged);
            // 
            // exportErrorProvider
            // 
            this.exportErrorProvider.ContainerControl = this;
            resources.ApplyResources(this.exportErrorProvider, "exportErrorProvider");
            // 
            // panelPage3
            // 
            this.panelPage3.Controls.Add(this.btnCancel);
            this.panelPage3.Controls.Add(this.btnOk);
            this.panelPage3.Controls.Add(this.gbChoiceOfTasks);
            resources.ApplyResources(this.panelPage3, "panelPage3");
            this.panelPage3.Name = "panelPage3";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gbChoiceOfTasks
            // 
            this.gbChoiceOfTasks.Controls.Add(this.chosenTasks);
            this.gbChoiceOfTasks.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.gbChoiceOfTasks, "gbChoiceOfTasks");
            this.gbChoiceOfTasks.Name = "gbChoiceOfTasks";
            this.gbChoiceOfTasks.TabStop = false;
            // 
            // chosenTasks
            // 
            this.chosenTasks.CheckOnClick = true;
            resources.ApplyResources(this.chosenTasks, "chosenTasks");
            this.chosenTasks.Name = "chosenTasks";
            // 
            // projectImageList
            // 
            this.projectImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("projectImageList.ImageStream")));
            this.projectImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.projectImageList.Images.SetKeyName(0, "");
            this.projectImageList.Images.SetKeyName(1, "");
            // 
            // chk3ExportNickname
            // 
            resources.ApplyResources(this.chk3ExportNickname, "chk3ExportNickname");
            this.chk3ExportNickname.Name = "chk3ExportNickname";
            this.chk3ExportNickname.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
            // 
            // ExportWizardCls
            // 
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.panelPage1);
            this.Controls.Add(this.panelPage3);
            this.HelpButton = true;
            this.Name = "ExportWizardCls";
            this.panelPage1.ResumeLayout(false);
            this.gbTimePeriod.ResumeLayout(false);
            this.gbTimePeriod.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPredefinedPeriods.Properties)).EndInit();
            this.gbTasks.ResumeLayout(false);
            this.gbDuration.ResumeLayout(false);
            this.gbFormating.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chk4HeaderRow.Properties)).EndInit();
            this.gbWorkItems.ResumeLayout(false);
            this.gbWorkItems.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFilterInvoiced.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportEvidence.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportInvoiced.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportRate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportDuration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportValueQnt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportDurationQnt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportComments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportSessions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportErrorProvider)).EndInit();
            this.panelPage3.ResumeLayout(false);
            this.gbChoiceOfTasks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chk3ExportNickname.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Built on first use by PreparePredefinedPeriods and shared by all instances of the
        /// dialog.
        /// </summary>
        private static PredefinedPeriod[] predefinedPeriods;
        /// <summary>
        /// Caption of rgb2Selected as loaded from resources, kept so UpdateNumberOfSelectedTasks
        /// can rebuild the caption without stacking counts.
        /// </summary>
        private string selectedTasksOryginalString;
        /// <summary>
        /// These two flags are set after the first load of each panel, so later visits keep the
        /// user's edits instead of reloading saved settings.
        /// </summary>
        private bool pageGeneralPrepared;
        private bool pageProjTaskPrepared;
        /// <summary>
        /// True while the marks in chosenTasks already reflect taskCheckMapping; Cancel clears it
        /// so the next visit restores the confirmed marks.
        /// </summary>
        private bool taskCheckMappingOk;
        /// <summary>
        /// Ids of the tasks confirmed with OK or loaded from the saved settings; null when none are
        /// chosen.
        /// </summary>
        private DbIntWn[] taskCheckMapping;
        /// <summary>
        /// Cleared while one side of the combo and date-picker pair is being written, so the other
        /// side's change handler returns at once instead of writing back.
        /// </summary>
        private bool datePickerEventsEnabled = true;

        /// <summary>
        /// Combo item pairing a period code with its localized caption; ToString supplies the text
        /// the combo shows.
        /// </summary>
        private class PredefinedPeriod
        {
            CyroRo.Apps.Config.Export.StdExportedPeriod code;
            string name;

            public CyroRo.Apps.Config.Export.StdExportedPeriod Code => code;

            public string Name => name;

            internal PredefinedPeriod(CyroRo.Apps.Config.Export.StdExportedPeriod code, string name)
            {
                this.code = code;
                this.name = name;
            }

            public override string ToString()
            {
                return name;
            }
        }

        /// <summary>
        /// Runs the table initializer only on the first call; the order of the entries fixes the
        /// combo order and the indexes FindExportPeriodIndex returns.
        /// </summary>
        private static void PreparePredefinedPeriods()
        {
            if (predefinedPeriods != null)
                return;

            predefinedPeriods = new PredefinedPeriod[]
            {
                new PredefinedPeriod(StdExportedPeriod.AllData, ExportWizardResx.Export_AllData),
                new PredefinedPeriod(StdExportedPeriod.ThisYear, ExportWizardResx.Export_ThisYear),
                new PredefinedPeriod(StdExportedPeriod.LastYear, ExportWizardResx.Export_LastYear),
                new PredefinedPeriod(StdExportedPeriod.ThisMonth, ExportWizardResx.Export_ThisMonth),
                new PredefinedPeriod(StdExportedPeriod.LastMonth, ExportWizardResx.Export_LastMonth),
                new PredefinedPeriod(StdExportedPeriod.ThisWeek, ExportWizardResx.Export_ThisWeek),
                new PredefinedPeriod(StdExportedPeriod.LastWeek, ExportWizardResx.Export_LastWeek),
                new PredefinedPeriod(StdExportedPeriod.Today, ExportWizardResx.Export_Today),
                new PredefinedPeriod(StdExportedPeriod.Yesterday, ExportWizardResx.Export_Yesterday)
            };
        }

        /// <summary>
        /// Adds every period in table order, which keeps combo indexes aligned with
        /// predefinedPeriods.
        /// </summary>
        private void SetupPredefinedPeriods(ComboBoxWrapper combobox)
        {
            PreparePredefinedPeriods();
            foreach (PredefinedPeriod period in predefinedPeriods)
                combobox.Add(period);
        }

        /// <summary>
        /// The steps run in order: controls exist first, then the caption is captured, the combos
        /// and pickers are set up, the task count is shown, and finally the saved settings are
        /// loaded into panelPage1.
        /// </summary>
        internal ExportWizardCls()
        {
            InitializeComponent();

            ComboFilterHiddenInvoiced.SetupExport(cmbFilterInvoiced);
            // Read before UpdateNumberOfSelectedTasks touches the caption; with caption X and 3
            // saved tasks the radio later reads X (3).
            selectedTasksOryginalString = rgb2Selected.Text;
            SetupPredefinedPeriods((ComboBoxWrapper)cmbPredefinedPeriods);
            FormattingCenter.Adapter.InitializeDateTimePickers(new DateTimePicker[]
            {
                dtp6From,
                dtp6To
            });

            // The count comes straight from the saved selection, so the caption is correct before
            // the task list has been built.
            int numberOfTaskFilter = 0;
            var selection = ConfigProxy.Export.LastCls.TaskSelection;
            if (selection != null)
                numberOfTaskFilter = selection.Length;
            UpdateNumberOfSelectedTasks(numberOfTaskFilter);

            GotoPageGeneral();
        }

        private void GotoPageGeneral()
        {
            // Prepare settings on the first access
            if (!pageGeneralPrepared)
            {
                // Loading the settings can check rgb2Selected, whose CheckedChanged then runs
                // GotoPageTasks and shows panelPage3; the panel lines below run afterwards and
                // bring panelPage1 back.
                ApplySettingsForPageGeneral();
                pageGeneralPrepared = true;
            }

            // Playing with panels
            panelPage3.Visible = false;
            panelPage1.Visible = true;
        }

        private void GotoPageTasks()
        {
            // Prepare project list on the first access
            if (!pageProjTaskPrepared)
            {
                // The tree is built once; on later visits only CheckTaskCheckMappings can change
                // the marks.
                ApplySettingsForPageTasks();
                pageProjTaskPrepared = true;
            }

            // We have already prepared tasks, but user can update the mapping
            // (if this is not the case, this method has no effect).
            CheckTaskCheckMappings();

            // Playing with panels
            panelPage1.Visible = false;
            panelPage3.Visible = true;
        }

        /// <summary>
        /// Linear search of the combo items by code; returns -1 when the code has no entry (Custom
        /// has none), which leaves the combo without a selection.
        /// </summary>
        private int ExportPeriodToIndex(CyroRo.Apps.Config.Export.StdExportedPeriod exportPeriod)
        {
            for (int i = 0; i < cmbPredefinedPeriods.Properties.Items.Count; ++i)
            {
                var item = (PredefinedPeriod)cmbPredefinedPeriods.Properties.Items[i];
                if (item.Code == exportPeriod)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Copies each saved setting into its control; a value with no matching case leaves that
        /// radio group as the designer set it.
        /// </summary>
        private void ApplySettingsForPageGeneral()
        {
            CvExportCls exportProps = ConfigProxy.Export.LastCls;

            // Export tasks
            switch (exportProps.ExportedTasks)
            {
                case StxExportedTasks.All:
                    rgb2All.Checked = true;
                    break;
                case StxExportedTasks.Selected:
                    rgb2Selected.Checked = true;
                    break;
            }

            // Work items
            switch (exportProps.ExportedWorkItems)
            {
                case StxExportedWorkItems.Summary:
                    rbg3Summary.Checked = true;
                    break;
                case StxExportedWorkItems.Individual:
                    rbg3Individual.Checked = true;
                    break;
            }

            // Relies on FilterByInvoiced values matching the combo item indexes;
            // GatherCvExportSettings performs the reverse cast.
            cmbFilterInvoiced.SelectedIndex = (int)exportProps.FilterByInvoiced;
            chk3ExportSessions.Checked = exportProps.ExportNumberOfSessions;
            chk3ExportComments.Checked = exportProps.ExportDescription;
            chk3ExportDuration.Checked = exportProps.ExportDuration;
            chk3ExportDurationQnt.Checked = exportProps.ExportDurationQnt;
            chk3ExportValue.Checked = exportProps.ExportValue;
            chk3ExportValueQnt.Checked = exportProps.ExportValueQnt;
            chk3ExportRate.Checked = exportProps.ExportRate;
            chk3ExportInvoiced.Checked = exportProps.ExportInvoiced;
            chk3ExportEvidence.Checked = exportProps.ExportEvidence;
            chk3ExportNickname.Checked = exportProps.ExportNickname;

            // Time period
            dtp6From.Value = exportProps.TimePeriodFromEx.ValueNative;
            dtp6To.Value = exportProps.TimePeriodToEx.ValueNative;
            // The period is set after the dates: when this changes the index, the combo handler
            // re-derives the range through CvExportCls.GetPredefinedDate and replaces the stored
            // dates, while -1 keeps the stored custom range.
            cmbPredefinedPeriods.SelectedIndex = ExportPeriodToIndex(exportProps.ExportedPeriod);

            // Duration formatting
            switch (exportProps.ExportedDurationFmt)
            {
                case StxExportedDurationFormatting.Hours:
                    rbg5Hours.Checked = true;
                    break;
                case StxExportedDurationFormatting.Minutes:
                    rbg5Minutes.Checked = true;
                    break;
                case StxExportedDurationFormatting.Readable:
                    rbg5Readable.Checked = true;
                    break;
            }

            // Output formatting
            switch (exportProps.ExportedOutputFmt)
            {
                case StxExportedOutputFormatting.SeparatorComma:
                    rbg4Comma.Checked = true;
                    break;
                case StxExportedOutputFormatting.SeparatorSemicolon:
                    rbg4Semicolon.Checked = true;
                    break;
            }
            chk4HeaderRow.Checked = exportProps.ExportHeaderRow;
        }

        private void cmbPredefinedPeriods_SelectedIndexChanged(object sender, EventArgs e)
        {
            PredefinedPeriodsSelectedIndexChanged();
        }

        /// <summary>
        /// Ignored while the guard is off, which happens when DateSelectionChanged itself sets the
        /// index, and also when no item is selected. Otherwise both pickers get the period's range
        /// with the guard off, so their ValueChanged does not recompute the index; the finally
        /// restores the guard even if a write throws.
        /// </summary>
        private void PredefinedPeriodsSelectedIndexChanged()
        {
            if (!datePickerEventsEnabled)
                return;

            var predefinedPeriod = cmbPredefinedPeriods.SelectedItem as PredefinedPeriod;
            if (predefinedPeriod == null)
                return;

            DbDateWn dateTimeFrom, dateTimeTo;
            CvExportCls.GetPredefinedDate(predefinedPeriod.Code, out dateTimeFrom, out dateTimeTo);
            try
            {
                datePickerEventsEnabled = false;
                dtp6From.Value = dateTimeFrom.ValueNative;
                dtp6To.Value = dateTimeTo.ValueNative;
            }
            finally
            {
                datePickerEventsEnabled = true;
            }
        }

        private void dtp6From_ValueChanged(object sender, EventArgs e)
        {
            DateSelectionChanged();
        }

        private void dtp6To_ValueChanged(object sender, EventArgs e)
        {
            DateSelectionChanged();
        }

        /// <summary>
        /// After a manual date edit, selects the predefined period whose range matches both dates
        /// exactly, or -1 (later saved as Custom) when none does; the guard stops the combo's
        /// change event from rewriting the dates.
        /// </summary>
        private void DateSelectionChanged()
        {
            if (!datePickerEventsEnabled)
                return;

            int selectedIndex = FindExportPeriodIndex((DbDateWn)dtp6From.Value, (DbDateWn)dtp6To.Value);
            try
            {
                datePickerEventsEnabled = false;
                cmbPredefinedPeriods.SelectedIndex = selectedIndex;
            }
            finally
            {
                datePickerEventsEnabled = true;
            }
        }

        /// <summary>
        /// Walks the predefinedPeriods array, not the combo items, so the result is a valid combo
        /// index only because both share one order. It returns the first i whose range equals both
        /// dates, for example 1 when they match ThisYear's range and not AllData's.
        /// </summary>
        private int FindExportPeriodIndex(DbDateWn dateTimeFrom, DbDateWn dateTimeTo)
        {
            for (int i = 0; i < predefinedPeriods.Length; ++i)
            {
                DbDateWn periodFrom, periodTo;
                CvExportCls.GetPredefinedDate(predefinedPeriods[i].Code, out periodFrom, out periodTo);
                if (periodFrom == dateTimeFrom && periodTo == dateTimeTo)
                    return i;
            }
            return -1;
        }

        private void rbg3Summary_CheckedChanged(object sender, EventArgs e)
        {
            WorkItemsSettingChanged(StxExportedWorkItems.Summary);
        }

        private void rbg3Individual_CheckedChanged(object sender, EventArgs e)
        {
            WorkItemsSettingChanged(StxExportedWorkItems.Individual);
        }

        /// <summary>
        /// Any mode other than Individual unchecks and disables Comments, Rate, Invoiced and
        /// Evidence, matching DetermineExportColumns, which emits those columns only for individual
        /// items. Only Summary enables Sessions. Re-enabling a box does not restore its earlier
        /// check state.
        /// </summary>
        private void WorkItemsSettingChanged(StxExportedWorkItems stxWorkItems)
        {
            // Update availability of checkboxes 'Comments', 'Rate', 'Invoiced' and 'Evidence'
            if (stxWorkItems != StxExportedWorkItems.Individual)
            {
                chk3ExportComments.Checked = false;
                chk3ExportComments.Enabled = false;
                chk3ExportRate.Checked = false;
                chk3ExportRate.Enabled = false;
                chk3ExportInvoiced.Checked = false;
                chk3ExportInvoiced.Enabled = false;
                chk3ExportEvidence.Checked = false;
                chk3ExportEvidence.Enabled = false;
            }
            else
            {
                chk3ExportComments.Enabled = true;
                chk3ExportRate.Enabled = true;
                chk3ExportInvoiced.Enabled = true;
                chk3ExportEvidence.Enabled = true;
            }

            // Update availability of checkbox 'Sessions'
            if (stxWorkItems == StxExportedWorkItems.Summary)
                chk3ExportSessions.Enabled = true;
            else
            {
                chk3ExportSessions.Checked = false;
                chk3ExportSessions.Enabled = false;
            }
        }

        private void rgb2All_CheckedChanged(object sender, EventArgs e)
        {
            TaskSelectionChangedOrClicked();
        }

        private void rgb2Selected_CheckedChanged(object sender, EventArgs e)
        {
            TaskSelectionChangedOrClicked();
        }

        private void rgb2Selected_Click(object sender, EventArgs e)
        {
            TaskSelectionChangedOrClicked();
        }

        /// <summary>
        /// The Click hook matters because clicking an already checked rgb2Selected raises no
        /// CheckedChanged; this way the click still reopens the task page. Events from rgb2All or
        /// from unchecking do nothing, because only rgb2Selected.Checked is tested.
        /// </summary>
        private void TaskSelectionChangedOrClicked()
        {
            if (rgb2Selected.Checked)
                GotoPageTasks();
        }

        /// <summary>
        /// The saved selection is cloned so the dialog's array is separate from the one held by the
        /// saved settings.
        /// </summary>
        private void ApplySettingsForPageTasks()
        {
            CvExportCls exportProps = ConfigProxy.Export.LastCls;

            // Update the list of tasks
            using (UpdateLock.Begin(chosenTasks))
                AddTaskToListTree(DbIntWn.Null, 0);

            // Update checkmarks
            if (exportProps.TaskSelection != null)
                taskCheckMapping = (DbIntWn[])exportProps.TaskSelection.Clone();
        }

        /// <summary>
        /// Pre-order walk that adds each task before its subtasks, one level deeper; starting from
        /// DbIntWn.Null gives the top-level tasks. For a top-level A with child B and grandchild C
        /// it adds A at 0, B at 1, C at 2, then A's next sibling at 0. Every item starts unchecked,
        /// and marks are applied later by CheckTaskCheckMappings.
        /// </summary>
        private void AddTaskToListTree(DbIntWn parentId, int level)
        {
            foreach (var task in ClientCtx.VTasks.EnumerateTaskChildren(parentId))
            {
                chosenTasks.Items.Add(
                    new TaskInTaskList(task.Id, task.Name.ValueNative, level),
                    CheckState.Unchecked);

                if (ClientCtx.VTasks.HasAnySubTasks(task.Id))
                    AddTaskToListTree(task.Id, level + 1);
            }
        }

        /// <summary>
        /// Applies taskCheckMapping at most once until taskCheckMappingOk is cleared, checking an
        /// item exactly when its TaskId appears in the mapping. With a null or empty mapping the
        /// current marks are left as they are.
        /// </summary>
        private void CheckTaskCheckMappings()
        {
            if (taskCheckMappingOk)
                return;

            if (taskCheckMapping != null && taskCheckMapping.Length > 0)
            {
                for (int i = 0; i < chosenTasks.Items.Count; ++i)
                {
                    TaskInTaskList taskInTaskList = (TaskInTaskList)chosenTasks.Items[i];
                    chosenTasks.SetItemChecked(i, Array.IndexOf(taskCheckMapping, taskInTaskList.TaskId) >= 0);
                }
            }
            taskCheckMappingOk = true;
        }

        /// <summary>
        /// Stores the checked ids and marks the list as in sync, so the next visit keeps the marks
        /// as they stand.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            GetCurrentTaskMapping();
            taskCheckMappingOk = true;

            ReturnToPageGeneral();
        }

        /// <summary>
        /// Discards edits by clearing the in-sync flag: on the next visit GotoPageTasks reapplies
        /// the last confirmed mapping over the list, when that mapping has entries.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            taskCheckMappingOk = false;

            ReturnToPageGeneral();
        }

        /// <summary>
        /// When nothing is selected it falls back to rgb2All; that raises CheckedChanged, but
        /// TaskSelectionChangedOrClicked does nothing because rgb2Selected is then unchecked.
        /// </summary>
        private void ReturnToPageGeneral()
        {
            int numberOfTaskFilter = 0;
            if (taskCheckMapping != null)
                numberOfTaskFilter = taskCheckMapping.Length;
            UpdateNumberOfSelectedTasks(numberOfTaskFilter);

            if (numberOfTaskFilter == 0)
                rgb2All.Checked = true;
            GotoPageGeneral();
        }

        /// <summary>
        /// With 3 the count appends " (3)" to the base caption; 0 or less restores the base
        /// caption.
        /// </summary>
        private void UpdateNumberOfSelectedTasks(int numberOfTasks)
        {
            if (numberOfTasks > 0)
                rgb2Selected.Text = selectedTasksOryginalString + String.Format(" ({0})", numberOfTasks);
            else
                rgb2Selected.Text = selectedTasksOryginalString;
        }

        /// <summary>
        /// Collects the TaskIds of the checked items in list order. When none are checked the
        /// result is null rather than an empty array, and ReturnToPageGeneral counts that as zero.
        /// </summary>
        private void GetCurrentTaskMapping()
        {
            if (chosenTasks.CheckedItems.Count == 0)
            {
                taskCheckMapping = null;
                return;
            }

            taskCheckMapping = new DbIntWn[chosenTasks.CheckedItems.Count];
            for (int i = 0; i < chosenTasks.CheckedItems.Count; ++i)
            {
                TaskInTaskList checkedTask = (TaskInTaskList)chosenTasks.CheckedItems[i];
                taskCheckMapping[i] = checkedTask.TaskId;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            OnFinishClicked();
        }

        /// <summary>
        /// Cancelling the file dialog returns before anything is saved. The settings are stored in
        /// ConfigProxy.Export.LastCls before DetermineExportColumns runs, and that method reads
        /// them back from there, so the two steps must stay in this order. The success message is
        /// shown only when OpExecutor.ExecuteAny returns true for the export operation it was given
        /// along with the failure text.
        /// </summary>
        private void OnFinishClicked()
        {
            // Call the dialog for choosing an export file
            string targetPath;
            if (!DialogBoxCenter.StandardDialog(new ExportActivitiesOFG(), out targetPath))
                return;

            // Remember current settings
            ConfigProxy.Export.LastCls = GatherCvExportSettings();

            // Do export
            if (OpExecutor.ExecuteAny(new ExportDataOpCls(this, targetPath, DetermineExportColumns()).Execute, ExportWizardResx.ExportFailed))
                DialogBoxUI.TextInfo(ExportWizardResx.ExportSuccessful);
        }

        /// <summary>
        /// Builds a fresh CvExportCls from the controls. TaskSelection is filled only in Selected
        /// mode, as a copy of taskCheckMapping, and both dates keep only their date part.
        /// </summary>
        private CvExportCls GatherCvExportSettings()
        {
            CvExportCls settings = new CvExportCls();
            settings.ExportedTasks = this.GetTaskSelection();
            if (settings.ExportedTasks == StxExportedTasks.Selected)
                settings.TaskSelection = (DbIntWn[])taskCheckMapping.Clone();

            settings.ExportedWorkItems = this.GetWorkItemsSelection();
            settings.ExportNumberOfSessions = chk3ExportSessions.Checked;
            settings.ExportDescription = chk3ExportComments.Checked;
            settings.ExportDuration = chk3ExportDuration.Checked;
            settings.ExportDurationQnt = chk3ExportDurationQnt.Checked;
            // Inverse of the cast in ApplySettingsForPageGeneral, so it has the same index-to-enum
            // rule.
            settings.FilterByInvoiced = (FilterByInvoiced)cmbFilterInvoiced.SelectedIndex;
            settings.ExportValue = chk3ExportValue.Checked;
            settings.ExportValueQnt = chk3ExportValueQnt.Checked;
            settings.ExportRate = chk3ExportRate.Checked;
            settings.ExportInvoiced = chk3ExportInvoiced.Checked;
            settings.ExportEvidence = chk3ExportEvidence.Checked;
            settings.ExportNickname = chk3ExportNickname.Checked;

            settings.ExportedPeriod = GetExportPeriod();
            settings.TimePeriodFromEx = (DbDateWn)dtp6From.Value.Date;
            settings.TimePeriodToEx = (DbDateWn)dtp6To.Value.Date;
            settings.ExportedDurationFmt = this.GetDurationFmtSelection();
            settings.ExportedOutputFmt = this.GetOutputFormattingSelection();
            settings.ExportHeaderRow = chk4HeaderRow.Checked;
            return settings;
        }

        /// <summary>
        /// No selected item (index -1, e.g. after a manual date edit) maps to Custom.
        /// </summary>
        private StdExportedPeriod GetExportPeriod()
        {
            PredefinedPeriod period = cmbPredefinedPeriods.SelectedItem as PredefinedPeriod;
            if (period == null)
                return StdExportedPeriod.Custom;
            return period.Code;
        }

        private StxExportedTasks GetTaskSelection()
        {
            if (rgb2All.Checked)
                return StxExportedTasks.All;
            return StxExportedTasks.Selected;
        }

        /// <summary>
        /// Throws InvalidOperationException when neither radio is checked; the duration and
        /// output-format readers below follow the same rule for their groups.
        /// </summary>
        private StxExportedWorkItems GetWorkItemsSelection()
        {
            if (rbg3Summary.Checked)
                return StxExportedWorkItems.Summary;
            if (rbg3Individual.Checked)
                return StxExportedWorkItems.Individual;

            throw new InvalidOperationException("Cannot determine status of tasks selection");
        }

        private StxExportedDurationFormatting GetDurationFmtSelection()
        {
            if (rbg5Hours.Checked)
                return StxExportedDurationFormatting.Hours;
            if (rbg5Minutes.Checked)
                return StxExportedDurationFormatting.Minutes;
            if (rbg5Readable.Checked)
                return StxExportedDurationFormatting.Readable;

            throw new InvalidOperationException("Cannot determine status of duration formatting");
        }

        private StxExportedOutputFormatting GetOutputFormattingSelection()
        {
            if (rbg4Comma.Checked)
                return StxExportedOutputFormatting.SeparatorComma;
            if (rbg4Semicolon.Checked)
                return StxExportedOutputFormatting.SeparatorSemicolon;

            throw new InvalidOperationException("Cannot determine status of output formatting");
        }

        /// <summary>
        /// Starts from TaskName and adds flags from the saved settings. Individual with description
        /// and duration gives TaskName | ActivityStart | ActivityEnd | ActivityDescription |
        /// ActivityDuration. Summary with sessions gives TaskName | SessionCount, plus any
        /// nickname, duration and value flags.
        /// </summary>
        private ExportColumnsCls DetermineExportColumns()
        {
            CvExportCls exportProps = ConfigProxy.Export.LastCls;

            // Export column: Task
            ExportColumnsCls exportColumns = ExportColumnsCls.TaskName;

            // Export columns based on detail level
            switch (exportProps.ExportedWorkItems)
            {
                case StxExportedWorkItems.Summary:
                    if (exportProps.ExportNumberOfSessions)
                        exportColumns |= ExportColumnsCls.SessionCount;
                    break;
                case StxExportedWorkItems.Individual:
                    exportColumns |= ExportColumnsCls.ActivityStart | ExportColumnsCls.ActivityEnd;
                    if (exportProps.ExportDescription)
                        exportColumns |= ExportColumnsCls.ActivityDescription;
                    if (exportProps.ExportRate)
                        exportColumns |= ExportColumnsCls.ActivityRate;
                    if (exportProps.ExportInvoiced)
                        exportColumns |= ExportColumnsCls.ActivityInvoiced;
                    if (exportProps.ExportEvidence)
                        exportColumns |= ExportColumnsCls.ActivityEvidence;
                    break;
            }

            if (exportProps.ExportNickname)
                exportColumns |= ExportColumnsCls.ProjectNickname;
            if (exportProps.ExportDuration)
                exportColumns |= ExportColumnsCls.ActivityDuration;
            if (exportProps.ExportDurationQnt)
                exportColumns |= ExportColumnsCls.ActivityDurationQnt;
            if (exportProps.ExportValue)
                exportColumns |= ExportColumnsCls.ActivityValue;
            if (exportProps.ExportValueQnt)
                exportColumns |= ExportColumnsCls.ActivityValueQnt;

            return exportColumns;
        }

        /// <summary>
        /// panelPage1 gives APP_EXPORT_CLS; otherwise the task-selection panel is showing, which
        /// gives APP_EXPORT_SEL_TASK_CLS.
        /// </summary>
        protected override BelsavoHelpId HelpContextId()
        {
            if (panelPage1.Visible)
                return BelsavoHelpId.APP_EXPORT_CLS;
            else
                return BelsavoHelpId.APP_EXPORT_SEL_TASK_CLS;
        }
    }
}
