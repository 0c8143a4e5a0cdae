/*
 * Shows an exception's stack trace as one list row per line of the trace. Setting ExceptionObject
 * stores the exception and rebuilds the rows at once, and the single column keeps the list's
 * client width whenever the list is resized.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Soldetix.Auriga.Bs.Win32;

namespace Soldetix.Builder.Framework.Controls
{
    sealed class ErrorStackTrace : UserControl
    {
        Exception exceptionObject;

        ColumnHeader colStackTrace;
        IContainer components;
        ListViewLockedColumns stackTraceListView;

        internal ErrorStackTrace()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        internal Exception ExceptionObject
        {
            get { return exceptionObject; }
            set
            {
                exceptionObject = value;
                PopulateStackTrace(exceptionObject);
            }
        }

        void PopulateStackTrace(Exception exc)
        {
            stackTraceListView.Items.Clear();
            // A null exception, or one without a stack trace, leaves the list empty.
            if (exc != null && exc.StackTrace != null)
            {
                // Splitting on '\r' and trimming spaces and '\n' from both ends turns "   at
                // A()\r\n   at B()" into the rows "at A()" and "at B()".
                foreach (string s in exc.StackTrace.Split('\r'))
                {
                    stackTraceListView.Items.Add(s.Trim(' ', '\n'));
                }
            }

            AdjustColumnWidth();
        }

        void AdjustColumnWidth()
        {
            colStackTrace.Width = stackTraceListView.ClientRectangle.Width;
        }

        void stackTraceListView_SizeChanged(object sender, EventArgs e)
        {
            AdjustColumnWidth();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorStackTrace));
            this.stackTraceListView = new ListViewLockedColumns();
            this.colStackTrace = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // stackTraceListView
            // 
            this.stackTraceListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colStackTrace});
            resources.ApplyResources(this.stackTraceListView, "stackTraceListView");
            this.stackTraceListView.FullRowSelect = true;
            this.stackTraceListView.GridLines = true;
            this.stackTraceListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.stackTraceListView.MultiSelect = false;
            this.stackTraceListView.Name = "stackTraceListView";
            this.stackTraceListView.ShowItemToolTips = true;
            this.stackTraceListView.UseCompatibleStateImageBehavior = false;
            this.stackTraceListView.View = System.Windows.Forms.View.Details;
            this.stackTraceListView.SizeChanged += new System.EventHandler(this.stackTraceListView_SizeChanged);
            // 
            // colStackTrace
            // 
            resources.ApplyResources(this.colStackTrace, "colStackTrace");
            // 
            // ErrorStackTrace
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.stackTraceListView);
            this.Name = "ErrorStackTrace";
            this.ResumeLayout(false);
        }
    }
}
