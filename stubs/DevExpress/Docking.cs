// Stand-in for DevExpress, written for this project: only the types and members that the project's
// code uses, built on System.Windows.Forms. This file: DevExpress.XtraBars.Docking2010, the document
// manager whose tabbed view shows the MDI child windows of a form as tabs.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraTabbedMdi;

namespace DevExpress.XtraBars.Docking2010
{
    public class BaseViewCollection : List<BaseView> { }

    /// <summary>
    /// Shows the MDI child windows of MdiParent through View, from the end of its initialization.
    /// </summary>
    public class DocumentManager : Component, ISupportInitialize
    {
        public DocumentManager(IContainer container) { container.Add(this); }

        public void BeginInit() { }

        public void EndInit()
        {
            if (View != null && MdiParent != null) View.Attach(MdiParent);
        }

        public Form MdiParent { get; set; }
        public object MenuManager { get; set; }
        public BaseView View { get; set; }
        public BaseViewCollection ViewCollection { get; } = new BaseViewCollection();
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public class BaseView : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

        // Documents here neither float nor dock elsewhere, and the tabs have no menu of their own,
        // so these events are never raised.
        public event ShowingDockGuidesEventHandler ShowingDockGuides { add { } remove { } }
        public event PopupMenuShowingEventHandler PopupMenuShowing { add { } remove { } }
        public event DocumentCancelEventHandler BeginFloating { add { } remove { } }

        internal virtual void Attach(Form mdiParent) { }
    }

    public class BaseDocument
    {
        internal BaseDocument(Form form) { Form = form; }

        public Form Form { get; }
    }

    public class DockGuidesConfiguration
    {
        public void DisableAllGuides() { }
    }

    public class ShowingDockGuidesEventArgs : EventArgs
    {
        public DockGuidesConfiguration Configuration { get; } = new DockGuidesConfiguration();
    }

    public delegate void ShowingDockGuidesEventHandler(object sender, ShowingDockGuidesEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class DocumentCancelEventArgs : EventArgs
    {
        internal DocumentCancelEventArgs(BaseDocument document) { Document = document; }

        public bool Cancel { get; set; }
        public BaseDocument Document { get; }
    }

    public delegate void DocumentCancelEventHandler(object sender, DocumentCancelEventArgs e);
}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    public class DocumentGroupProperties
    {
        public CloseTabOnMiddleClick CloseTabOnMiddleClick { get; set; }
        public bool ShowDocumentSelectorButton { get; set; }
    }

    public class DocumentProperties
    {
        public bool AllowFloat { get; set; }
        public bool AllowFloatOnDoubleClick { get; set; }
        public bool ShowInDocumentSelector { get; set; }
        public bool ShowPinButton { get; set; }
    }

    /// <summary>
    /// A row of tabs, one per MDI child window, above the maximized children: a click on a tab
    /// activates its window. The row is the form's main menu strip, which takes the maximized
    /// child's window buttons (otherwise Mono puts them in a menu bar of their own, which it adds
    /// without laying the form out again).
    /// </summary>
    public class TabbedView : BaseView
    {
        private Form parent;
        private MenuStrip tabs;

        public TabbedView(IContainer container) { container.Add(this); }

        public DocumentGroupProperties DocumentGroupProperties { get; } = new DocumentGroupProperties();
        public DocumentProperties DocumentProperties { get; } = new DocumentProperties();
        public DefaultBoolean UseDocumentSelector { get; set; }
        public DefaultBoolean UseLoadingIndicator { get; set; }

        internal override void Attach(Form mdiParent)
        {
            if (tabs != null) return;
            parent = mdiParent;
            tabs = new MenuStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            parent.Controls.Add(tabs);
            parent.MainMenuStrip = tabs;
            // Docked after the form's other top bars, so the tabs sit right above the documents.
            tabs.BringToFront();
            parent.MdiChildActivate += (s, e) => SyncTabs();
        }

        private void SyncTabs()
        {
            foreach (Form child in parent.MdiChildren.Where(c => !tabs.Items.Cast<ToolStripItem>().Any(t => t.Tag == c)))
            {
                AddTab(child);
            }
            foreach (ToolStripButton tab in tabs.Items.OfType<ToolStripButton>())
            {
                tab.Checked = tab.Tag == parent.ActiveMdiChild;
            }
        }

        private void AddTab(Form child)
        {
            ToolStripButton tab = new ToolStripButton(child.Text) { Tag = child };
            tab.Click += (s, e) => child.Activate();
            tab.MouseUp += (s, e) =>
            {
                if (e.Button == MouseButtons.Middle && DocumentGroupProperties.CloseTabOnMiddleClick == CloseTabOnMiddleClick.OnMouseUp) child.Close();
            };
            child.TextChanged += (s, e) => tab.Text = child.Text;
            child.Disposed += (s, e) => tab.Dispose();
            tabs.Items.Add(tab);
            // Once the window is shown: Mono does not lay out a child maximized while it shows.
            parent.BeginInvoke((Action)(() => { if (!child.IsDisposed) child.WindowState = FormWindowState.Maximized; }));
        }
    }
}
