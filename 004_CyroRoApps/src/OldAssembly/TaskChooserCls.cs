/*
 * Modal tree dialog for choosing a task, in one of two modes: picking a regular, non-container
 * task, or picking a new parent for an existing task, where the root may also be chosen. The
 * static wrappers create the dialog and call one Initialize method, which sets the mode and builds
 * an AdapterTaskTreeView over the tree. They then show the dialog over the main form and read
 * ChosenTaskReg and ChosenTaskRoot after OK. Every selection change re-evaluates isEnableOk for
 * the OK button, and the tree visibility is stored in a static field on dispose for the next task
 * selection.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;
using Belsavo.Help;
using DevExpress.XtraEditors;
using CyroRo.Apps.Adapters;
using CyroRo.Apps.Properties;
using CyroRo.Server;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.App.WinForms.WinTools;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Win32.Enum;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework.Forms;

#endregion

namespace CyroRo.Apps.OldAssembly {
public class TaskChooserCls : DialogBoxEx {
    #region WorkMode

    public enum WorkingMode {
        SelectTask,
        SelectParent
    }

    #endregion

    #region VAR ctx

    private TreeVisibilityMenu treeVisibilityMenu;
    private ContextMenuStrip ctxWorkItems;
    private ToolStripMenuItem commandExpandAllCtx;
    private ToolStripMenuItem commandCollapseAllCtx;
    private TaskTreeView tvTasks;
    private AdapterTaskTreeView adSimple;
    private WorkingMode mode ;
    /// <summary>
    /// In SelectParent mode this is the current parent of the task being moved, Null when that
    /// parent is the root; in SelectTask mode it is always Null.
    /// </summary>
    private DbIntWn taskLocked;

    #region Designer

    /// <summary>
    /// Shared by all instances: Dispose stores the dialog's visibility here and
    /// InitializeSelectTask applies it, so the choice carries over from one dialog to the next.
    /// </summary>
    private static TaskTreeVisibility lastTTV;
    private System.ComponentModel.IContainer components;
    private GroupBox gbTasks;

    #endregion
    #endregion

    #region View

    #region Требования диалога
    public TaskChooserCls() {
        InitializeComponent();
    }

    /// <summary>
    /// The tree visibility is copied to lastTTV before the adapter and the components are released.
    /// </summary>
    protected override void Dispose( bool disposing ) {
        if( disposing ) {
            // Save visibility
            lastTTV = treeVisibilityMenu.TreeVisibility;

            // Dispose adapters
            Disposer.Dispose( ref adSimple );

            Disposer.Dispose( ref components );
        }

        if( disposing && ( components != null ) ) {
            components.Dispose();
        }

        base.Dispose( disposing );
    }

    /// <summary>
    /// Reading tvTasks.Handle makes the native tree control exist before its style flags are
    /// changed, and this happens ahead of base.OnLoad.
    /// </summary>
    protected override void OnLoad( EventArgs e ) {
        Win32Wrapper.ChangeTreeViewStyle( tvTasks.Handle, TREEVIEW_STYLE.TVS_SHOWSELALWAYS, TREEVIEW_STYLE.TVS_FULLROWSELECT );

        base.OnLoad( e );
    }
    #endregion

    #region Initialize Dlg
    /// <summary>
    /// Set only in btnOk_Click; it is null when the root was chosen, and ChosenTaskRoot is true in
    /// that case.
    /// </summary>
    internal IDtoProject ChosenTaskReg {
        get; private set;
    }

    internal bool ChosenTaskRoot {
        get; private set;
    }

    /// <summary>
    /// A Null initialTask stands for the root, which has no parent to change, so it is rejected.
    /// mode and taskLocked are set before the adapter is created, so isEnableOk already sees them
    /// for any selection change the adapter reports.
    /// </summary>
    private void InitializeSelectParent( DbIntWn initialTask, TaskTreeVisibility initVisibility ) {
        if (initialTask.IsNull) {
            throw CheckPoint.ParameterIsOutOfRange("initialTask", "cannot be root for reparenting");
        }

        this.mode = WorkingMode.SelectParent;
        this.taskLocked = this.getParent(initialTask);

        this.treeVisibilityMenu.TreeVisibility = initVisibility;

        this.gbTasks.PerformLayout(); // Костыль, из-за потерли контекстного меню после Initialize

        this.adSimple = new AdapterTaskTreeView( this.tvTasks, this.treeVisibilityMenu );
        this.adSimple.SelectedTaskChanged += this.adSimple_SelectedTaskChanged;
        this.adSimple.InitializeViewForTaskParent( initialTask, this.taskLocked );
    }

    /// <summary>
    /// Applies the shared lastTTV instead of a visibility from the caller; nothing is locked here,
    /// so taskLocked is Null.
    /// </summary>
    private void InitializeSelectTask( DbIntWn initialTask ) {
        this.mode = WorkingMode.SelectTask;
        this.taskLocked = DbIntWn.Null;

        this.treeVisibilityMenu.TreeVisibility = lastTTV;

        this.gbTasks.PerformLayout(); // Костыль, из-за потерли контекстного меню после Initialize

        this.adSimple = new AdapterTaskTreeView( this.tvTasks, this.treeVisibilityMenu );
        this.adSimple.SelectedTaskChanged += this.adSimple_SelectedTaskChanged;
        this.adSimple.InitializeViewForTaskTree( initialTask );
    }

    private DbIntWn getParent( DbIntWn taskId ) {
        return ClientCtx.VTasks.GetTaskParent( taskId );
    }

    private void adSimple_SelectedTaskChanged( TaskSelectionType taskSelectionType, IDtoProject task ) {
        this.btnOk.Enabled = this.isEnableOk();
    }

    /// <summary>
    /// In SelectTask mode only a regular task that is not a container qualifies. In SelectParent
    /// mode, take a task whose parent is 3: taskLocked is 3, so choosing 3 disables OK and choosing
    /// any other task enables it. The root is allowed only when taskLocked is not Null, that is,
    /// when the task is not already directly under the root.
    /// </summary>
    private bool isEnableOk() {
        if( this.mode == WorkingMode.SelectTask ) {
            if( this.adSimple.TaskSelectionType == TaskSelectionType.RegularTask ) {
                return !this.adSimple.SelectedTask.IsContainer.ValueNative;
            }

            return false;
        }

        // mode == WorkingMode.SelectParent
        return ( this.adSimple.TaskSelectionType == TaskSelectionType.RootTask && this.taskLocked.IsNotNull ) || ( this.adSimple.TaskSelectionType == TaskSelectionType.RegularTask && this.adSimple.SelectedTask.Id != this.taskLocked );
    }

    /// <summary>
    /// btnOk has DialogResult None, so it does not close the dialog by itself; this handler checks
    /// isEnableOk again, records the choice, sets OK and then closes.
    /// </summary>
    private void btnOk_Click( object sender, EventArgs e ) {
        if( this.isEnableOk() ) {
            if( this.adSimple.TaskSelectionType == TaskSelectionType.RegularTask ) {
                this.ChosenTaskReg = this.adSimple.SelectedTask;
                this.ChosenTaskRoot = false;
            } else {
                // root task
                this.ChosenTaskReg = null;
                this.ChosenTaskRoot = true;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
    #endregion

    #region ContextHelpId
    /// <summary>
    /// Используется при выборе вопроса, на который нужно искать ответ. Параметр для ApplicationContext.Help.ShowHelp
    /// </summary>
    protected override BelsavoHelpId HelpContextId() {
        return BelsavoHelpId.Tasks;
    }
    #endregion
    #endregion

    #region Designer
    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskChooserCls));
        this.gbTasks = new System.Windows.Forms.GroupBox();
        this.tvTasks = new CyroRo.Apps.Adapters.TaskTreeView();
        this.ctxWorkItems = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.commandExpandAllCtx = new System.Windows.Forms.ToolStripMenuItem();
        this.commandCollapseAllCtx = new System.Windows.Forms.ToolStripMenuItem();
        this.treeVisibilityMenu = new TreeVisibilityMenu();
        this.gbTasks.SuspendLayout();
        this.ctxWorkItems.SuspendLayout();
        this.SuspendLayout();
        // 
        // btnOk
        // 
        this.btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
        resources.ApplyResources(this.btnOk, "btnOk");
        this.btnOk.Click += this.btnOk_Click;
        // 
        // btnCancel
        // 
        resources.ApplyResources(this.btnCancel, "btnCancel");
        // 
        // gbTasks
        // 
        resources.ApplyResources(this.gbTasks, "gbTasks");
        this.gbTasks.Controls.Add(this.tvTasks);
        this.gbTasks.Controls.Add(this.treeVisibilityMenu);
        this.gbTasks.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.gbTasks.Name = "gbTasks";
        this.gbTasks.TabStop = false;
        // 
        // tvTasks
        // 
        this.tvTasks.ContextMenuStrip = this.ctxWorkItems;
        resources.ApplyResources(this.tvTasks, "tvTasks");
        this.tvTasks.HideSelection = false;
        this.tvTasks.ItemHeight = 16;
        this.tvTasks.Name = "tvTasks";
        this.tvTasks.Scrollable = false;
        // 
        // ctxWorkItems
        // 
        this.ctxWorkItems.Items.AddRange( new System.Windows.Forms.ToolStripItem[] { this.commandExpandAllCtx, this.commandCollapseAllCtx } );
        this.ctxWorkItems.Name = "ctxTasks";
        resources.ApplyResources(this.ctxWorkItems, "ctxWorkItems");
        this.ctxWorkItems.Opening += this.ctxWorkItems_Opening;
        // 
        // commandExpandAllCtx
        // 
        this.commandExpandAllCtx.Name = "commandExpandAllCtx";
        resources.ApplyResources(this.commandExpandAllCtx, "commandExpandAllCtx");
        this.commandExpandAllCtx.Click += this.commandExpandAllCtx_Click;
        // 
        // commandCollapseAllCtx
        // 
        this.commandCollapseAllCtx.Name = "commandCollapseAllCtx";
        resources.ApplyResources(this.commandCollapseAllCtx, "commandCollapseAllCtx");
        this.commandCollapseAllCtx.Click += this.commandCollapseAllCtx_Click;
        // 
        // treeVisibilityMenu
        // 
        resources.ApplyResources(this.treeVisibilityMenu, "treeVisibilityMenu");
        this.treeVisibilityMenu.BackColor = System.Drawing.Color.Transparent;
        this.treeVisibilityMenu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.treeVisibilityMenu.Name = "treeVisibilityMenu";
        this.treeVisibilityMenu.TreeVisibility = TaskTreeVisibility.FirstHidden;
        // 
        // $this
        // 
        resources.ApplyResources(this, "$this");
        this.Controls.Add(this.gbTasks);
        this.Name = "TaskChooserCls";
        this.Controls.SetChildIndex(this.gbTasks, 0);
        this.gbTasks.ResumeLayout(false);
        this.gbTasks.PerformLayout();
        this.ctxWorkItems.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    #endregion

    #region ctxWorkItems
    private void commandExpandAllCtx_Click(object sender, EventArgs e) {
        ExpandOrCollapseAll(true);
    }

    private void commandCollapseAllCtx_Click(object sender, EventArgs e) {
        ExpandOrCollapseAll(false);
    }

    private void ExpandOrCollapseAll(bool expand) {
        tvTasks.ExpandOrCollapseAll(expand);
    }

    /// <summary>
    /// Each time the menu opens, builds a MenuContext with the tree as its selection source and
    /// passes it the expand-all and collapse-all items.
    /// </summary>
    private void ctxWorkItems_Opening(object sender, CancelEventArgs e) {
        MenuContext menuContext = new MenuContext() {
            TaskSelectionProvider = tvTasks
        };

        menuContext.Update(MenuCommandId.ExpandAllTasks, commandExpandAllCtx);
        menuContext.Update(MenuCommandId.CollapseAllTasks, commandCollapseAllCtx);
    }
    #endregion

    #region Wrappers for dialog boxes
    /// <summary>
    /// Cancel yields IsValid false with a Null parent. On OK, NewParentId is Null for the root or
    /// the Id of the chosen task, so callers must check IsValid to tell root apart from cancel.
    /// </summary>
    public static TaskReparentData ChooseReparentTask( DbIntWn taskId, TaskTreeVisibility ttVisibility ) {
        TaskReparentData retVal = new TaskReparentData { IsValid = false, NewParentId = DbIntWn.Null };

        using( TaskChooserCls frm = new TaskChooserCls() ) {
            frm.InitializeSelectParent( taskId, ttVisibility );
            DialogResult dr = frm.ShowDialog( ServiceHub.Ptr.Get<IFormManager>().Form );

            if( dr == DialogResult.OK ) {
                retVal.IsValid = true;
                retVal.NewParentId = frm.ChosenTaskRoot ? DbIntWn.Null : frm.ChosenTaskReg.Id;
            }
        }

        return retVal;
    }

    /// <summary>
    /// Returns null on Cancel. On OK it returns a regular, non-container task; a root or container
    /// result throws ApplicationException, though the SelectTask rule in isEnableOk does not enable
    /// OK for either.
    /// </summary>
    public static IDtoProject ChooseSelectTask( DbIntWn initialTask ) {
        using( TaskChooserCls frm = new TaskChooserCls() ) {
            frm.InitializeSelectTask( initialTask );
            DialogResult dr = frm.ShowDialog( ServiceHub.Ptr.Get<IFormManager>().Form );

            if( dr == DialogResult.OK ) {
                if( frm.ChosenTaskRoot ) {
                    throw new ApplicationException( "Task Chooser returned the root for tasks parent." );
                }

                if( frm.ChosenTaskReg.IsContainer.ValueNative ) {
                    throw new ApplicationException( "Task Chooser returned a container project for tasks parent." );
                }

                return frm.ChosenTaskReg;
            }
        }

        return null;
    }
    #endregion
}
}
