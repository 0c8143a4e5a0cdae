// Stand-in for DevExpress, written for this project: only the types and members that the project's
// code uses, built on System.Windows.Forms. This file: the ribbon form (DevExpress.XtraBars.Ribbon),
// made of tool strips: a header row with the application button, the quick access toolbar and a
// button per page, and a row with the items of the selected page; the status bar is a status strip;
// the application button shows the backstage view over the form's client area.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon.ViewInfo;

namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonControlStyle { Default, Office2010 }
    public enum RibbonControlColorScheme { Default }

    public interface IRibbonItem { }

    public class RibbonForm : XtraEditors.XtraForm
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        /// <summary>
        /// Only stored in this stub, which draws no glass frame; in DevExpress this property
        /// decides whether the form may use the glass frame.
        /// </summary>
        public DefaultBoolean AllowFormGlass { get; set; }
    }

    public class RibbonControl : Control, ISupportInitialize
    {
        private readonly ToolStrip header = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
        private readonly ToolStrip body = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
        private RibbonPage selectedPage;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Items = new BarItems(this);
            Pages = new RibbonPageCollection(this);
            Toolbar.ItemLinks.Changed = Rebuild;
            Controls.Add(body);
            Controls.Add(header);
        }

        public void BeginInit() { }
        public void EndInit() { Rebuild(); }

        protected virtual RibbonViewInfo CreateViewInfo() { return new RibbonViewInfo(this); }

        /// <summary>
        /// Shows the application button's content (the backstage view).
        /// </summary>
        public virtual void ShowApplicationButtonContentControl()
        {
            BackstageViewControl backstage = ApplicationButtonDropDownControl as BackstageViewControl;
            if (backstage != null) backstage.ShowView();
        }

        public virtual void HideApplicationButtonContentControl()
        {
            if (ApplicationButtonDropDownControl != null) ApplicationButtonDropDownControl.Visible = false;
        }

        public Control ApplicationButtonDropDownControl { get; set; }
        /// <summary>
        /// Key tips, here and on pages and backstage items, are only stored and the stub shows
        /// none, while DevExpress shows them as keyboard hints when Alt is pressed.
        /// </summary>
        public string ApplicationButtonKeyTip { get; set; }
        public BarItem ExpandCollapseItem { get; } = new BarButtonItem();
        /// <summary>
        /// Images, ItemsVertAlign, RibbonStyle and ShowToolbarCustomizeItem are stored but never
        /// read when the rows are built, so they change nothing here, unlike DevExpress, where they
        /// change the ribbon's look.
        /// </summary>
        public object Images { get; set; }
        public BarItems Items { get; }
        public VertAlignment ItemsVertAlign { get; set; }
        public int MaxItemId { get; set; }
        public RibbonPageCollection Pages { get; }
        public RibbonControlStyle RibbonStyle { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();

        /// <summary>
        /// The page whose items are shown; the first visible page until one is chosen.
        /// </summary>
        public RibbonPage SelectedPage
        {
            get { return selectedPage ?? Pages.FirstOrDefault(p => p.Visible); }
            set
            {
                if (selectedPage == value) return;
                selectedPage = value;
                Rebuild();
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler SelectedPageChanged;

        /// <summary>
        /// This ribbon has no customization menu, so the event is never raised.
        /// </summary>
        public event RibbonCustomizationMenuEventHandler ShowCustomizationMenu { add { } remove { } }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Rebuild();
        }

        /// <summary>
        /// Builds both rows again; until the control is created there is nothing to show.
        /// </summary>
        internal void Rebuild()
        {
            if (!Created) return;
            BarItem.ClearViews(header.Items);
            BarItem.ClearViews(body.Items);

            ToolStripButton appButton = new ToolStripButton("File");
            appButton.Click += (s, e) =>
            {
                if (ApplicationButtonDropDownControl != null && ApplicationButtonDropDownControl.Visible) HideApplicationButtonContentControl();
                else ShowApplicationButtonContentControl();
            };
            header.Items.Add(appButton);
            Toolbar.ItemLinks.CreateViews(header.Items, false);
            header.Items.Add(new ToolStripSeparator());

            RibbonPage shown = SelectedPage;
            foreach (RibbonPage page in Pages.Where(p => p.Visible))
            {
                ToolStripButton tab = new ToolStripButton(page.Text ?? page.Name) { Checked = page == shown };
                tab.Click += (s, e) => SelectedPage = page;
                header.Items.Add(tab);
            }

            if (shown != null)
            {
                foreach (RibbonPageGroup group in shown.Groups.Where(g => g.Visible))
                {
                    if (body.Items.Count > 0) body.Items.Add(new ToolStripSeparator());
                    group.ItemLinks.CreateViews(body.Items, false);
                }
            }

            foreach (ToolStripItem item in body.Items) item.TextImageRelation = TextImageRelation.ImageAboveText;
            Height = header.Height + body.Height;
        }
    }

    public class RibbonPageCollection : Collection<RibbonPage>
    {
        private readonly RibbonControl owner;

        internal RibbonPageCollection(RibbonControl owner) { this.owner = owner; }

        public void AddRange(RibbonPage[] pages)
        {
            foreach (RibbonPage page in pages) Add(page);
        }

        protected override void InsertItem(int index, RibbonPage item)
        {
            item.Ribbon = owner;
            base.InsertItem(index, item);
            owner.Rebuild();
        }
    }

    public class RibbonPage : Component
    {
        private bool visible = true;

        public RibbonPage() { Groups = new RibbonPageGroupCollection(this); }

        internal RibbonControl Ribbon;

        public RibbonPageGroupCollection Groups { get; }
        public string KeyTip { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The caption of the page's button.
        /// </summary>
        public string Text { get; set; }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Ribbon?.Rebuild(); }
        }
    }

    public class RibbonPageGroupCollection : Collection<RibbonPageGroup>
    {
        private readonly RibbonPage owner;

        internal RibbonPageGroupCollection(RibbonPage owner) { this.owner = owner; }

        public void AddRange(RibbonPageGroup[] groups)
        {
            foreach (RibbonPageGroup group in groups) Add(group);
        }

        protected override void InsertItem(int index, RibbonPageGroup item)
        {
            item.Page = owner;
            base.InsertItem(index, item);
            owner.Ribbon?.Rebuild();
        }
    }

    public class RibbonPageGroup : Component
    {
        private bool visible = true;

        public RibbonPageGroup() { ItemLinks.Changed = () => Page?.Ribbon?.Rebuild(); }

        internal RibbonPage Page;

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public string Name { get; set; }
        /// <summary>
        /// Stored only, so no caption button is drawn, whereas DevExpress shows one in the group's
        /// caption when this is true.
        /// </summary>
        public bool ShowCaptionButton { get; set; }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Page?.Ribbon?.Rebuild(); }
        }
    }

    public class RibbonQuickAccessToolbar
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        /// <summary>
        /// Stored only, so no customize drop-down appears, unlike DevExpress, which shows one on
        /// the quick access toolbar when this is true.
        /// </summary>
        public bool ShowCustomizeItem { get; set; }
    }

    public class RibbonStatusBar : StatusStrip
    {
        public RibbonStatusBar() { ShowItemToolTips = true; ItemLinks.Changed = Rebuild; }

        protected virtual RibbonStatusBarViewInfo CreateViewInfo() { return new RibbonStatusBarViewInfo(this); }

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public RibbonControl Ribbon { get; set; }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Rebuild();
        }

        private void Rebuild()
        {
            if (!Created) return;
            BarItem.ClearViews(Items);
            // Right-aligned items come last, so that a spring item before them pushes them to the
            // right edge.
            foreach (BarItemLink link in ItemLinks.Links.OrderBy(l => l.Item.Alignment == BarItemLinkAlignment.Right ? 1 : 0))
            {
                Items.Add(link.Item.CreateView(false));
            }
        }
    }

    public class RibbonCustomizationMenuEventArgs : EventArgs
    {
        public bool ShowCustomizationMenu { get; set; }
    }

    public delegate void RibbonCustomizationMenuEventHandler(object sender, RibbonCustomizationMenuEventArgs e);

    /// <summary>
    /// The page that the application button opens: a menu of tabs and buttons on the left and the
    /// selected tab's content control (one of this control's children) beside it.
    /// </summary>
    public class BackstageViewControl : Control
    {
        private readonly ToolStrip menu = new ToolStrip
        {
            Dock = DockStyle.Left,
            GripStyle = ToolStripGripStyle.Hidden,
            LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow,
            AutoSize = false,
            Width = 160
        };
        private BackstageViewTabItem selectedTab;
        private FilterHook filterHook;

        public BackstageViewControl()
        {
            Visible = false;
            Items = new BackstageViewItemCollection(this);
            Controls.Add(menu);
        }

        protected virtual BackstageViewInfo CreateViewInfo() { return new BackstageViewInfo(this); }

        protected bool ShouldUseOffice2013Style() { return false; }

        /// <summary>
        /// ColorScheme and GlyphToCaptionIndent are only stored, and the menu is drawn without
        /// them, whereas DevExpress applies them to the backstage view.
        /// </summary>
        public RibbonControlColorScheme ColorScheme { get; set; }
        public int GlyphToCaptionIndent { get; set; }
        public object Images { get; set; }
        public BackstageViewItemCollection Items { get; }
        public RibbonControl Ribbon { get; set; }

        public BackstageViewTabItem SelectedTab
        {
            get { return selectedTab; }
            set
            {
                if (selectedTab == value) return;
                selectedTab = value;
                ShowSelected();
                SelectedTabChanged?.Invoke(this, new BackstageViewItemEventArgs(value));
            }
        }

        public event BackstageViewItemEventHandler SelectedTabChanged;

        /// <summary>
        /// Shows the view over the form's client area. While it is shown its message filter sees
        /// the keys, so that Escape closes it.
        /// </summary>
        internal void ShowView()
        {
            Dock = DockStyle.Fill;
            Visible = true;
            BringToFront();
            BuildMenu();
            Focus();
            if (filterHook == null)
            {
                filterHook = new FilterHook { Filter = CreateViewInfo().CreateFilter(), View = this };
                Application.AddMessageFilter(filterHook);
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (!Visible && filterHook != null)
            {
                Application.RemoveMessageFilter(filterHook);
                filterHook = null;
            }
            base.OnVisibleChanged(e);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // The menu is docked first, so the content controls fill what is left beside it.
            menu.SendToBack();
        }

        private void BuildMenu()
        {
            BarItem.ClearViews(menu.Items);
            foreach (BackstageViewItem item in Items)
            {
                if (item is BackstageViewItemSeparator)
                {
                    menu.Items.Add(new ToolStripSeparator());
                    continue;
                }
                BackstageViewItem target = item;
                ToolStripButton button = new ToolStripButton(item.Caption ?? item.Name, ImageCollection.Get(Images, item.ImageIndex))
                {
                    Tag = item,
                    ImageAlign = ContentAlignment.MiddleLeft,
                    TextAlign = ContentAlignment.MiddleLeft
                };
                button.Click += (s, e) => OnItemClick(target);
                menu.Items.Add(button);
            }
            ShowSelected();
        }

        private void OnItemClick(BackstageViewItem item)
        {
            BackstageViewTabItem tab = item as BackstageViewTabItem;
            if (tab != null)
            {
                SelectedTab = tab;
                return;
            }
            ((BackstageViewButtonItem)item).OnItemClick();
            if (Ribbon != null) Ribbon.HideApplicationButtonContentControl();
            else Visible = false;
        }

        private void ShowSelected()
        {
            foreach (BackstageViewTabItem tab in Items.OfType<BackstageViewTabItem>().Where(t => t.ContentControl != null))
            {
                tab.ContentControl.Dock = DockStyle.Fill;
                tab.ContentControl.Visible = tab == selectedTab;
            }
            foreach (ToolStripButton button in menu.Items.OfType<ToolStripButton>())
            {
                button.Checked = button.Tag == selectedTab;
            }
        }

        private sealed class FilterHook : IMessageFilter
        {
            internal BackstageViewMessageFilter Filter;
            internal Control View;

            public bool PreFilterMessage(ref Message m)
            {
                // Mono's Control.FromHandle throws for a NativeWindow that is no control (the
                // notification icon's window); Windows' gives null there.
                Control target = null;
                try { target = Control.FromHandle(m.HWnd); } catch (InvalidCastException) { }
                return Filter.PreFilterMessage(m.Msg, m.HWnd, m.WParam, m.LParam, View, target);
            }
        }
    }

    public class BackstageViewItemCollection : Collection<BackstageViewItem>
    {
        private readonly BackstageViewControl owner;

        internal BackstageViewItemCollection(BackstageViewControl owner) { this.owner = owner; }

        protected override void InsertItem(int index, BackstageViewItem item)
        {
            item.Owner = owner;
            base.InsertItem(index, item);
        }
    }

    public class BackstageViewItem : Component
    {
        internal BackstageViewControl Owner;

        public string Name { get; set; }

        /// <summary>
        /// The text of the item in the backstage menu.
        /// </summary>
        public string Caption { get; set; }

        public int ImageIndex { get; set; } = -1;
        public string KeyTip { get; set; }
    }

    public class BackstageViewTabItem : BackstageViewItem
    {
        public BackstageViewClientControl ContentControl { get; set; }

        public bool Selected
        {
            get { return Owner != null && Owner.SelectedTab == this; }
            set { if (value && Owner != null) Owner.SelectedTab = this; }
        }
    }

    public class BackstageViewButtonItem : BackstageViewItem
    {
        public event BackstageViewItemEventHandler ItemClick;

        internal void OnItemClick() { ItemClick?.Invoke(this, new BackstageViewItemEventArgs(this)); }
    }

    public class BackstageViewItemSeparator : BackstageViewItem { }

    public class BackstageViewClientControl : Panel { }

    public class BackstageViewItemEventArgs : EventArgs
    {
        internal BackstageViewItemEventArgs(BackstageViewItem item) { Item = item; }

        public BackstageViewItem Item { get; }
    }

    public delegate void BackstageViewItemEventHandler(object sender, BackstageViewItemEventArgs e);

    /// <summary>
    /// Sees the application's messages while the backstage view is shown; Escape closes the view.
    /// </summary>
    public class BackstageViewMessageFilter
    {
        private readonly BackstageViewControl view;

        public BackstageViewMessageFilter(BackstageViewControl backstageView) { view = backstageView; }

        public virtual bool PreFilterMessage(int msg, IntPtr hWnd, IntPtr wParam, IntPtr lParam, object owner, Control wnd)
        {
            // WM_KEYDOWN of the Escape key.
            if (msg != 0x100 || wParam.ToInt32() != 0x1b || !view.Visible) return false;
            if (view.Ribbon != null) view.Ribbon.HideApplicationButtonContentControl();
            else view.Visible = false;
            return true;
        }
    }
}

namespace DevExpress.XtraBars.Ribbon.ViewInfo
{
    /// <summary>
    /// The view info classes below compute nothing, and ImageSize always gives Size.Empty; in
    /// DevExpress they calculate the layout of the ribbon and its items.
    /// </summary>
    public class BaseRibbonViewInfo
    {
        protected virtual RibbonItemViewInfoCalculator CreateItemCalculator() { return new RibbonItemViewInfoCalculator(this); }
    }

    public class RibbonViewInfo : BaseRibbonViewInfo
    {
        public RibbonViewInfo(RibbonControl ribbon) { }
    }

    public class RibbonStatusBarViewInfo : BaseRibbonViewInfo
    {
        public RibbonStatusBarViewInfo(RibbonStatusBar statusBar) { }
    }

    public class RibbonItemViewInfoCalculator
    {
        public RibbonItemViewInfoCalculator(BaseRibbonViewInfo viewInfo) { }
    }

    public class RibbonItemViewInfo
    {
        public RibbonItemViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item) { Item = item; }

        protected IRibbonItem Item { get; }

        public virtual Size ImageSize { get { return Size.Empty; } }
    }

    public class RibbonStaticItemViewInfo : RibbonItemViewInfo
    {
        public RibbonStaticItemViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item) : base(viewInfo, item) { }
    }

    public class BackstageViewInfo
    {
        public BackstageViewInfo(BackstageViewControl control) { Control = control; }

        protected BackstageViewControl Control { get; }

        protected virtual BackstageViewMessageFilter CreatePrefilterMessageController() { return new BackstageViewMessageFilter(Control); }

        internal BackstageViewMessageFilter CreateFilter() { return CreatePrefilterMessageController(); }
    }

    public class Office2013BackstageViewInfo : BackstageViewInfo
    {
        public Office2013BackstageViewInfo(BackstageViewControl control) : base(control) { }
    }
}

namespace DevExpress.XtraBars.Ribbon.Internal
{
    public interface IRibbonItemViewInfoProvider
    {
        RibbonItemViewInfo CreateViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item);
    }
}

// Namespaces that the project imports without using a type from them.
namespace DevExpress.XtraBars.Ribbon.Drawing { internal static class NamespacePlaceholder { } }
namespace DevExpress.XtraBars.Ribbon.Painters { internal static class NamespacePlaceholder { } }
