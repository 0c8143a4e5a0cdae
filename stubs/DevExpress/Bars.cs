// Stand-in for DevExpress, written for this project: only the types and members that the project's
// code uses, built on System.Windows.Forms. This file: the bar items (DevExpress.XtraBars) and the
// paint-style, view-info and painter classes that the project derives from, which draw nothing here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public enum BarButtonStyle { Default, Check }
    public enum BarItemLinkAlignment { Default, Right }
    public enum BarItemVisibility { Always, Never }
    public enum BarStaticItemSize { None, Spring }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        internal ItemClickEventArgs(BarItem item) { Item = item; }

        public BarItem Item { get; }
    }

    /// <summary>
    /// Owner of the items of classic bars. The ribbon holds its items itself, so none is made here.
    /// </summary>
    public class BarManager : Component { }

    /// <summary>
    /// A command shown by the ribbon, the quick access toolbar, the status bar or a sub-menu. Each
    /// place that shows it has a tool strip item of its own (a view), which follows the settings.
    /// </summary>
    public class BarItem : Component
    {
        private readonly List<ToolStripItem> views = new List<ToolStripItem>();
        private string caption;
        private bool enabled = true;
        private Image glyph;
        private SuperToolTip superTip;
        private BarItemVisibility visibility;

        /// <summary>
        /// The ribbon whose Items hold this item; its Images give the picture of ImageIndex.
        /// </summary>
        internal RibbonControl Ribbon;

        public string Caption
        {
            get { return caption; }
            set { caption = value; UpdateViews(); }
        }

        public int Id { get; set; }
        public int ImageIndex { get; set; } = -1;
        public string Name { get; set; }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; UpdateViews(); }
        }

        public Image Glyph
        {
            get { return glyph; }
            set { glyph = value; UpdateViews(); }
        }

        public SuperToolTip SuperTip
        {
            get { return superTip; }
            set { superTip = value; UpdateViews(); }
        }

        public BarItemVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; UpdateViews(); }
        }

        public BarItemLinkAlignment Alignment { get; set; }
        public Guid CategoryGuid { get; set; }

        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemDoubleClick;

        internal ToolStripItem CreateView(bool inMenu)
        {
            ToolStripItem view = NewView(inMenu);
            view.Click += (s, e) => OnClick();
            view.DoubleClick += (s, e) => ItemDoubleClick?.Invoke(this, new ItemClickEventArgs(this));
            views.Add(view);
            UpdateView(view);
            return view;
        }

        internal virtual ToolStripItem NewView(bool inMenu)
        {
            return inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
        }

        internal virtual void OnClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }

        internal virtual void UpdateView(ToolStripItem view)
        {
            view.Text = caption;
            view.Image = glyph ?? ImageCollection.Get(Ribbon?.Images, ImageIndex);
            view.Enabled = enabled;
            view.Available = visibility == BarItemVisibility.Always;
            view.ToolTipText = superTip?.Text;
        }

        internal void UpdateViews()
        {
            views.RemoveAll(v => v.IsDisposed);
            foreach (ToolStripItem view in views) UpdateView(view);
        }

        /// <summary>
        /// Empties a tool strip, disposing the views that it showed.
        /// </summary>
        internal static void ClearViews(ToolStripItemCollection items)
        {
            ToolStripItem[] old = items.Cast<ToolStripItem>().ToArray();
            items.Clear();
            foreach (ToolStripItem item in old) item.Dispose();
        }
    }

    public class BarButtonItem : BarItem
    {
        private bool down;

        public BarButtonItem() { }

        public BarButtonItem(BarManager manager, string caption) { Caption = caption; }

        public BarButtonStyle ButtonStyle { get; set; }

        public bool CanDown { get { return ButtonStyle == BarButtonStyle.Check; } }

        /// <summary>
        /// The pressed state of a check button; a click toggles it before ItemClick is raised.
        /// </summary>
        public bool Down
        {
            get { return down; }
            set { down = value; UpdateViews(); }
        }

        internal override void OnClick()
        {
            if (CanDown) Down = !Down;
            base.OnClick();
        }

        internal override void UpdateView(ToolStripItem view)
        {
            base.UpdateView(view);
            if (view is ToolStripButton) ((ToolStripButton)view).Checked = down;
            if (view is ToolStripMenuItem) ((ToolStripMenuItem)view).Checked = down;
        }
    }

    /// <summary>
    /// A drop-down menu of items. Popup is raised each time before it opens, and the menu is then
    /// built from ItemLinks.
    /// </summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem() { LinksPersistInfo = new LinksInfo(this); }

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinksInfo LinksPersistInfo { get; }

        public event EventHandler Popup;

        public void AddItem(BarItem item) { ItemLinks.Add(item); }

        public void ClearLinks() { ItemLinks.Clear(); }

        internal override ToolStripItem NewView(bool inMenu)
        {
            ToolStripDropDownItem view = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            view.DropDownOpening += (s, e) =>
            {
                Popup?.Invoke(this, EventArgs.Empty);
                FillMenu(view);
            };
            FillMenu(view);
            return view;
        }

        /// <summary>
        /// A click only opens the menu.
        /// </summary>
        internal override void OnClick() { }

        private void FillMenu(ToolStripDropDownItem view)
        {
            ClearViews(view.DropDownItems);
            ItemLinks.CreateViews(view.DropDownItems, true);
        }
    }

    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }
        public BarStaticItemSize AutoSize { get; set; }

        internal override ToolStripItem NewView(bool inMenu)
        {
            return new ToolStripStatusLabel
            {
                DoubleClickEnabled = true,
                Spring = AutoSize == BarStaticItemSize.Spring,
                TextAlign = TextAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight
                    : TextAlignment == StringAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft
            };
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }

        internal BarItem Item { get; }
    }

    /// <summary>
    /// The links that the designer stores for a sub-item: they become its item links.
    /// </summary>
    public class LinksInfo
    {
        private readonly BarSubItem owner;

        internal LinksInfo(BarSubItem owner) { this.owner = owner; }

        public void AddRange(LinkPersistInfo[] items)
        {
            foreach (LinkPersistInfo info in items) owner.AddItem(info.Item);
        }
    }

    /// <summary>
    /// One place where an item is shown (a page group, a toolbar, a menu).
    /// </summary>
    public class BarItemLink
    {
        protected internal BarItemLink(BarItem item) { Item = item; }

        public BarItem Item { get; }
        public Image Glyph { get { return Item.Glyph; } }

        internal bool BeginGroup;
    }

    public class BarButtonItemLink : BarItemLink
    {
        internal BarButtonItemLink(BarButtonItem item) : base(item) { }

        public new BarButtonItem Item { get { return (BarButtonItem)base.Item; } }
    }

    public class BarStaticItemLink : BarItemLink
    {
        public BarStaticItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject, bool isLinkedObject)
            : base(item) { }
    }

    public class BarItemLinkReadOnlyCollection : IEnumerable
    {
        internal readonly List<BarItemLink> Links = new List<BarItemLink>();

        /// <summary>
        /// Raised when links are added or removed, so that whoever shows them builds its views again.
        /// </summary>
        internal Action Changed;

        public IEnumerator GetEnumerator() { return Links.GetEnumerator(); }
    }

    public class BarItemLinkCollection : BarItemLinkReadOnlyCollection
    {
        public BarItemLink Add(BarItem item) { return Add(item, false); }

        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            BarItemLink link = item is BarButtonItem ? new BarButtonItemLink((BarButtonItem)item) : new BarItemLink(item);
            link.BeginGroup = beginGroup;
            Links.Add(link);
            Changed?.Invoke();
            return link;
        }

        /// <summary>
        /// Key tips (the keyboard hints of the ribbon) are not shown here.
        /// </summary>
        public BarItemLink Add(BarItem item, string keyTip) { return Add(item, false); }

        public BarItemLink Add(BarItem item, bool beginGroup, string keyTip) { return Add(item, beginGroup); }

        internal void Clear()
        {
            Links.Clear();
            Changed?.Invoke();
        }

        internal void CreateViews(ToolStripItemCollection target, bool inMenu)
        {
            foreach (BarItemLink link in Links)
            {
                if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(link.Item.CreateView(inMenu));
            }
        }
    }

    /// <summary>
    /// All items of a ribbon; adding an item gives it the ribbon's images.
    /// </summary>
    public class BarItems
    {
        private readonly RibbonControl owner;

        internal BarItems(RibbonControl owner) { this.owner = owner; }

        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items) item.Ribbon = owner;
        }
    }

    public class BarAndDockingController : Component
    {
        public static BarAndDockingController Default { get; } = new BarAndDockingController();

        public BarManagerPaintStyleCollection PaintStyles { get; } = new BarManagerPaintStyleCollection();
    }

    public class BarManagerPaintStyleCollection : List<Styles.BarManagerPaintStyle> { }

    /// <summary>
    /// An item kind registered with a paint style: its item, link, view-info and painter classes.
    /// </summary>
    public class BarItemInfo
    {
        public BarItemInfo(string name, string caption, int imageIndex, Type itemType, Type linkType, Type viewInfoType,
            Painters.BarStaticLinkPainter painter, bool visible, bool ribbonVisible) { }
    }

    public class BarItemInfoCollection : List<BarItemInfo> { }
}

namespace DevExpress.XtraBars.Drawing
{
    public class BarDrawParameters { }
}

namespace DevExpress.XtraBars.ViewInfo
{
    public class BarStaticLinkViewInfo
    {
        public BarStaticLinkViewInfo(Drawing.BarDrawParameters parameters, BarItemLink link) { }
    }
}

namespace DevExpress.XtraBars.Painters
{
    public class BarStaticLinkPainter
    {
        public BarStaticLinkPainter(Styles.BarManagerPaintStyle paintStyle) { }
    }
}

namespace DevExpress.XtraBars.Styles
{
    /// <summary>
    /// How bar items are drawn. Items are tool strip items here, so the registered kinds are never
    /// asked for.
    /// </summary>
    public class BarManagerPaintStyle
    {
        public BarManagerPaintStyle(BarManagerPaintStyleCollection collection) { }

        protected BarItemInfoCollection ItemInfoCollection { get; } = new BarItemInfoCollection();

        protected virtual void RegisterItemInfo() { }
    }

    public class SkinBarManagerPaintStyle : BarManagerPaintStyle
    {
        public SkinBarManagerPaintStyle(BarManagerPaintStyleCollection collection) : base(collection) { }
    }
}
