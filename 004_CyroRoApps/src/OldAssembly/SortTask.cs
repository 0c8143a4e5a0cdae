/*
 * Shows a modal dialog where the user picks how projects are sorted, then turns the three choices
 * into one ProjectSortOrder flag value. GetSortFlag creates the dialog and shows it over the main
 * form. Only after OK does it read the order radio buttons, the container radio buttons and the
 * recursion check box through getSortOrder. Cancel yields MaskNone instead of a sort order, and
 * the using block disposes the dialog on both paths.
 */
#region

using System.ComponentModel;
using System.Windows.Forms;
using Belsavo.Help;
using CyroRo.Apps.Properties;
using CyroRo.Server;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Builder.Framework.Forms;

#endregion

namespace CyroRo.Apps.OldAssembly {
public class SortTask : DialogBoxEx {
    #region View

    #region Design
    public SortTask() {
        InitializeComponent();

        // One button is checked in each radio group, so the dialog opens with name order and
        // regular container handling already chosen.
        rdbAlphabetically.Checked = true;
        contRegular.Checked = true;
    }

    /// <summary>
    /// Combines one value from each group with bitwise OR, e.g. reverse name, containers first,
    /// recursive gives ByNameRev | ContainersFirst | RecursiveYes.
    /// </summary>
    private ProjectSortOrder getSortOrder() {
        // ByName is also the result when no order button is checked, so the if chain below can
        // fall through without leaving the order unset.
        var ssOrder = ProjectSortOrder.ByName;
        // ContainersNone stands for "no flag" in the OR below, so "as regular projects" adds nothing.
        var ssContainer = ProjectSortOrder.ContainersNone;
        var ssRecurse = chkRecurse.Checked ? ProjectSortOrder.RecursiveYes : ProjectSortOrder.RecursiveNone;
        if (rdbAlphabetically.Checked) {
            ssOrder = ProjectSortOrder.ByName;
        } else if (rdbAlphabeticallyRev.Checked) {
            ssOrder = ProjectSortOrder.ByNameRev;
        } else if (rdbChronologically.Checked) {
            ssOrder = ProjectSortOrder.ByTime;
        } else if (rdbChronologicallyRev.Checked) ssOrder = ProjectSortOrder.ByTimeRev;

        if (contFirst.Checked) {
            ssContainer = ProjectSortOrder.ContainersFirst;
        } else if (contLast.Checked) ssContainer = ProjectSortOrder.ContainersLast;

        return ssOrder | ssContainer | ssRecurse;
    }

    /// <summary>
    /// Shows the dialog modally over the main form; Cancel or close returns MaskNone, which
    /// callers must treat as "do nothing".
    /// </summary>
    internal static ProjectSortOrder GetSortFlag() {
        using (var frm = new SortTask()) {
            DialogResult dr = frm.ShowDialog(ServiceHub.Ptr.Get<IFormManager>().Form);
            // getSortOrder is called inside the using block because it reads the controls' Checked
            // state, which must happen before the form is disposed.
            return dr == DialogResult.OK ? frm.getSortOrder() : ProjectSortOrder.MaskNone;
        }
    }
    #endregion

    #region Overrides of DialogBoxEx

    /// <summary>
    /// Используется при выборе вопроса, на который нужно искать ответ. Параметр для ApplicationContext.Help.ShowHelp
    /// </summary>
    protected override BelsavoHelpId HelpContextId() {
        return BelsavoHelpId.SortTasks;
    }

    #endregion

    #endregion

    #region Designer
    /// <summary>
    /// Holds designer-created components; Dispose releases it only when disposing is true and the
    /// field is not null.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.GroupBox gbSortOrder;
    private System.Windows.Forms.RadioButton rdbChronologically;
    private System.Windows.Forms.RadioButton rdbAlphabeticallyRev;
    private System.Windows.Forms.RadioButton rdbAlphabetically;
    private System.Windows.Forms.RadioButton rdbChronologicallyRev;
    private System.Windows.Forms.GroupBox grpContainer;
    private System.Windows.Forms.RadioButton contLast;
    private System.Windows.Forms.RadioButton contFirst;
    private System.Windows.Forms.RadioButton contRegular;
    private System.Windows.Forms.CheckBox chkRecurse;
    private System.Windows.Forms.GroupBox grpRecurse;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose( bool disposing ) {
        if( disposing && ( components != null ) ) {
            components.Dispose();
        }

        base.Dispose( disposing );
    }

    #region Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
            this.gbSortOrder = new System.Windows.Forms.GroupBox();
            this.rdbChronologicallyRev = new System.Windows.Forms.RadioButton();
            this.rdbChronologically = new System.Windows.Forms.RadioButton();
            this.rdbAlphabeticallyRev = new System.Windows.Forms.RadioButton();
            this.rdbAlphabetically = new System.Windows.Forms.RadioButton();
            this.grpContainer = new System.Windows.Forms.GroupBox();
            this.contLast = new System.Windows.Forms.RadioButton();
            this.contFirst = new System.Windows.Forms.RadioButton();
            this.contRegular = new System.Windows.Forms.RadioButton();
            this.chkRecurse = new System.Windows.Forms.CheckBox();
            this.grpRecurse = new System.Windows.Forms.GroupBox();
            this.gbSortOrder.SuspendLayout();
            this.grpContainer.SuspendLayout();
            this.grpRecurse.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(88, 12);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(173, 12);
            // 
            // gbSortOrder
            // 
            this.gbSortOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSortOrder.Controls.Add(this.rdbChronologicallyRev);
            this.gbSortOrder.Controls.Add(this.rdbChronologically);
            this.gbSortOrder.Controls.Add(this.rdbAlphabeticallyRev);
            this.gbSortOrder.Controls.Add(this.rdbAlphabetically);
            this.gbSortOrder.Location = new System.Drawing.Point(12, 12);
            this.gbSortOrder.Name = "gbSortOrder";
            this.gbSortOrder.Size = new System.Drawing.Size(313, 117);
            this.gbSortOrder.TabIndex = 0;
            this.gbSortOrder.TabStop = false;
            this.gbSortOrder.Text = "Sort projects by";
            // 
            // rdbChronologicallyRev
            // 
            this.rdbChronologicallyRev.AutoSize = true;
            this.rdbChronologicallyRev.Location = new System.Drawing.Point(32, 84);
            this.rdbChronologicallyRev.Name = "rdbChronologicallyRev";
            this.rdbChronologicallyRev.Size = new System.Drawing.Size(135, 17);
            this.rdbChronologicallyRev.TabIndex = 3;
            this.rdbChronologicallyRev.TabStop = true;
            this.rdbChronologicallyRev.Text = "Creation Time, reverse";
            this.rdbChronologicallyRev.UseVisualStyleBackColor = true;
            // 
            // rdbChronologically
            // 
            this.rdbChronologically.AutoSize = true;
            this.rdbChronologically.Location = new System.Drawing.Point(32, 64);
            this.rdbChronologically.Name = "rdbChronologically";
            this.rdbChronologically.Size = new System.Drawing.Size(91, 17);
            this.rdbChronologically.TabIndex = 2;
            this.rdbChronologically.TabStop = true;
            this.rdbChronologically.Text = "&Creation Time";
            this.rdbChronologically.UseVisualStyleBackColor = true;
            // 
            // rdbAlphabeticallyRev
            // 
            this.rdbAlphabeticallyRev.AutoSize = true;
            this.rdbAlphabeticallyRev.Location = new System.Drawing.Point(32, 44);
            this.rdbAlphabeticallyRev.Name = "rdbAlphabeticallyRev";
            this.rdbAlphabeticallyRev.Size = new System.Drawing.Size(96, 17);
            this.rdbAlphabeticallyRev.TabIndex = 1;
            this.rdbAlphabeticallyRev.TabStop = true;
            this.rdbAlphabeticallyRev.Text = "Name, reverse";
            this.rdbAlphabeticallyRev.UseVisualStyleBackColor = true;
            // 
            // rdbAlphabetically
            // 
            this.rdbAlphabetically.AutoSize = true;
            this.rdbAlphabetically.Location = new System.Drawing.Point(32, 24);
            this.rdbAlphabetically.Name = "rdbAlphabetically";
            this.rdbAlphabetically.Size = new System.Drawing.Size(52, 17);
            this.rdbAlphabetically.TabIndex = 0;
            this.rdbAlphabetically.TabStop = true;
            this.rdbAlphabetically.Text = "&Name";
            this.rdbAlphabetically.UseVisualStyleBackColor = true;
            // 
            // grpContainer
            // 
            this.grpContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpContainer.Controls.Add(this.contLast);
            this.grpContainer.Controls.Add(this.contFirst);
            this.grpContainer.Controls.Add(this.contRegular);
            this.grpContainer.Location = new System.Drawing.Point(12, 135);
            this.grpContainer.Name = "grpContainer";
            this.grpContainer.Size = new System.Drawing.Size(313, 96);
            this.grpContainer.TabIndex = 1;
            this.grpContainer.TabStop = false;
            this.grpContainer.Text = "Container projects";
            // 
            // contLast
            // 
            this.contLast.AutoSize = true;
            this.contLast.Location = new System.Drawing.Point(32, 64);
            this.contLast.Name = "contLast";
            this.contLast.Size = new System.Drawing.Size(71, 17);
            this.contLast.TabIndex = 2;
            this.contLast.TabStop = true;
            this.contLast.Text = "Move &last";
            this.contLast.UseVisualStyleBackColor = true;
            // 
            // contFirst
            // 
            this.contFirst.AutoSize = true;
            this.contFirst.Location = new System.Drawing.Point(32, 44);
            this.contFirst.Name = "contFirst";
            this.contFirst.Size = new System.Drawing.Size(73, 17);
            this.contFirst.TabIndex = 1;
            this.contFirst.TabStop = true;
            this.contFirst.Text = "Move &first";
            this.contFirst.UseVisualStyleBackColor = true;
            // 
            // contRegular
            // 
            this.contRegular.AutoSize = true;
            this.contRegular.Location = new System.Drawing.Point(32, 24);
            this.contRegular.Name = "contRegular";
            this.contRegular.Size = new System.Drawing.Size(116, 17);
            this.contRegular.TabIndex = 0;
            this.contRegular.TabStop = true;
            this.contRegular.Text = "&As regular projects";
            this.contRegular.UseVisualStyleBackColor = true;
            // 
            // chkRecurse
            // 
            this.chkRecurse.AutoSize = true;
            this.chkRecurse.Location = new System.Drawing.Point(33, 24);
            this.chkRecurse.Name = "chkRecurse";
            this.chkRecurse.Size = new System.Drawing.Size(101, 17);
            this.chkRecurse.TabIndex = 0;
            this.chkRecurse.Text = "Sort &recursively";
            this.chkRecurse.UseVisualStyleBackColor = true;
            // 
            // grpRecurse
            // 
            this.grpRecurse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpRecurse.Controls.Add(this.chkRecurse);
            this.grpRecurse.Location = new System.Drawing.Point(12, 237);
            this.grpRecurse.Name = "grpRecurse";
            this.grpRecurse.Size = new System.Drawing.Size(313, 53);
            this.grpRecurse.TabIndex = 2;
            this.grpRecurse.TabStop = false;
            this.grpRecurse.Text = "Recurse";
            // 
            // SortTask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(337, 347);
            this.Controls.Add(this.grpRecurse);
            this.Controls.Add(this.grpContainer);
            this.Controls.Add(this.gbSortOrder);
            this.Name = "SortTask";
            this.Text = "Projects sorting";
            this.Controls.SetChildIndex(this.gbSortOrder, 0);
            this.Controls.SetChildIndex(this.grpContainer, 0);
            this.Controls.SetChildIndex(this.grpRecurse, 0);
            this.gbSortOrder.ResumeLayout(false);
            this.gbSortOrder.PerformLayout();
            this.grpContainer.ResumeLayout(false);
            this.grpContainer.PerformLayout();
            this.grpRecurse.ResumeLayout(false);
            this.grpRecurse.PerformLayout();
            this.ResumeLayout(false);

        }
    #endregion
    #endregion
}
}
