/*
 * Shows an exception and its chain of inner exceptions as a one-column list of messages, with
 * deeper levels marked by a dotted prefix. Setting ExceptionObject stores the exception and at
 * once rebuilds the list from GetExceptionDetails, which walks the chain recursively. The single
 * column is kept as wide as the list's client area whenever the list is resized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Soldetix.Auriga.Bs.Tools.Extensions;
using Soldetix.Auriga.Bs.Win32;

namespace Soldetix.Builder.Framework.Controls
{
    sealed class ErrorExceptionStack : UserControl
    {
        Exception exceptionObject;

        ColumnHeader colExceptionMessage;
        IContainer components;
        ListViewLockedColumns exceptionListView;
        
        internal ErrorExceptionStack()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        internal Exception ExceptionObject
        {
            get { return exceptionObject; }
            set
            {
                // A null value is accepted and leaves the list empty, because the recursive walk
                // adds nothing for null.
                exceptionObject = value;
                PopulateExceptionList(exceptionObject);
            }
        }

        void PopulateExceptionList(Exception exc)
        {
            exceptionListView.Items.Clear();
            GetExceptionDetails(exc).ForEachElement(s =>
            {
                exceptionListView.Items.Add(s);
            });
            AdjustColumnWidth();
        }

        static IList<string> GetExceptionDetails(Exception exception)
        {
            // Level 0 gives no prefix, so the outermost message is unindented; level 2 gives a
            // space, four dots and a space.
            Func<int, string> LevelPrefix = level =>
            (level <= 0) ? null : (" " + new string('.', 2 * level) + " ");

            var list = new List<string>();
            Action<int, Exception> AddExceptions = null;
            AddExceptions = (level, ex) =>
            {
                // An aggregate's own message is not listed; each of its inner exceptions is walked
                // at the same level instead.
                if (ex is AggregateException)
                {
                    foreach (Exception x in (ex as AggregateException).InnerExceptions)
                        AddExceptions(level, x);
                    return;
                }
                // A null exception ends the recursion, which also stops the walk at the end of
                // each inner chain.
                if (ex != null)
                {
                    list.Add(LevelPrefix(level) + ex.Message);
                    // For an exception "A" whose inner exception is "B", the rows become "A" and "
                    // .. B".
                    AddExceptions(level + 1, ex.InnerException);
                }
            };
            AddExceptions(0, exception);
            return list;
        }

        void AdjustColumnWidth()
        {
            colExceptionMessage.Width = exceptionListView.ClientRectangle.Width;
        }

        void exceptionListView_SizeChanged(object sender, EventArgs e)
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorExceptionStack));
            this.exceptionListView = new ListViewLockedColumns();
            this.colExceptionMessage = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // exceptionListView
            // 
            this.exceptionListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colExceptionMessage});
            resources.ApplyResources(this.exceptionListView, "exceptionListView");
            this.exceptionListView.FullRowSelect = true;
            this.exceptionListView.GridLines = true;
            this.exceptionListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.exceptionListView.MultiSelect = false;
            this.exceptionListView.Name = "exceptionListView";
            this.exceptionListView.ShowItemToolTips = true;
            this.exceptionListView.UseCompatibleStateImageBehavior = false;
            this.exceptionListView.View = System.Windows.Forms.View.Details;
            this.exceptionListView.SizeChanged += new System.EventHandler(this.exceptionListView_SizeChanged);
            // 
            // colExceptionMessage
            // 
            resources.ApplyResources(this.colExceptionMessage, "colExceptionMessage");
            // 
            // ErrorExceptionStack
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.exceptionListView);
            this.Name = "ErrorExceptionStack";
            this.ResumeLayout(false);
        }
    }
}
