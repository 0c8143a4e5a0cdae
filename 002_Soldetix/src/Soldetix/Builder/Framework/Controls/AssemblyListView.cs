/*
 * Lists every assembly that AppDomainExtender.LoadedAssemblies returns, one row each, with its
 * name, file location and version in a details view sorted ascending on the name column. The list
 * is filled when the control loads and can be refilled at any time through PopulateAssemblyList;
 * both that and every resize recompute the path column so it takes the width left by the other two
 * columns.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Auriga.Bs.Win32;

namespace Soldetix.Builder.Framework.Controls
{
    public class AssemblyListView : UserControl
    {
        IContainer components;
        ListViewLockedColumns assListView;
        ColumnHeader columnLibrary;
        ColumnHeader columnPath;
        ColumnHeader columnVersion;

        public AssemblyListView()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The list is filled before base.OnLoad raises the Load event, so handlers of that
            // event already see the rows.
            PopulateAssemblyList();
            base.OnLoad(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            AdjustPathColumnWidth();
        }

        public void PopulateAssemblyList()
        {
            assListView.Items.Clear();
            foreach (Assembly ass in AppDomainExtender.LoadedAssemblies())
            {
                // The three cell values must stay in the order of the columns added in
                // InitializeComponent: name, location, version.
                assListView.Items.Add(new ListViewItem(new string[]
                {
                    ass.GetName().Name,
                    ass.Location,
                    ass.GetName().Version.ToString()
                }));
            }
            AdjustPathColumnWidth();
        }

        void AdjustPathColumnWidth()
        {
            // For example, a 600-pixel client area with a 150-pixel library column and an 80-pixel
            // version column leaves 600 - 80 - 150 - 20 = 350 pixels for the path.
            columnPath.Width = assListView.ClientRectangle.Width - columnVersion.Width - columnLibrary.Width - 20;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))	
		components.Dispose();
	    base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(AssemblyListView));
            this.assListView = new ListViewLockedColumns();
            this.columnLibrary = new System.Windows.Forms.ColumnHeader();
            this.columnPath = new System.Windows.Forms.ColumnHeader();
            this.columnVersion = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // assListView
            // 
            this.assListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnLibrary,
            this.columnPath,
            this.columnVersion});
            resources.ApplyResources(this.assListView, "assListView");
            this.assListView.FullRowSelect = true;
            this.assListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.assListView.HideSelection = false;
            this.assListView.MultiSelect = false;
            this.assListView.Name = "assListView";
            this.assListView.ShowItemToolTips = true;
            this.assListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.assListView.UseCompatibleStateImageBehavior = false;
            this.assListView.View = System.Windows.Forms.View.Details;
            // 
            // columnLibrary
            // 
            resources.ApplyResources(this.columnLibrary, "columnLibrary");
            // 
            // columnPath
            // 
            resources.ApplyResources(this.columnPath, "columnPath");
            // 
            // columnVersion
            // 
            resources.ApplyResources(this.columnVersion, "columnVersion");
            // 
            // AssemblyListView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.assListView);
            this.Name = "AssemblyListView";
            this.ResumeLayout(false);
        }
    }
}
