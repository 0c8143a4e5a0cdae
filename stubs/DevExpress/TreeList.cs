// Stand-in for DevExpress, written for this project: only the types and members that the project's
// code uses, built on System.Windows.Forms. This file: DevExpress.XtraTreeList, used by the project
// as a flat list with columns: a list view in details view, whose cells show text or images and
// whose text columns may have their values drawn by a registered text editor painter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum HitInfoType { None, Row, Cell, RowPreview, SelectImage }

    public class TreeListHitInfo
    {
        internal TreeListHitInfo(HitInfoType type) { HitInfoType = type; }

        public HitInfoType HitInfoType { get; }
    }

    public class FocusedNodeChangedEventArgs : EventArgs { }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    /// <summary>
    /// These options are only stored and nothing in the stub reads them, whereas in DevExpress, for
    /// example, Editable turns in-place editing on and ShowIndicator shows the indicator column.
    /// </summary>
    public class TreeListOptionsBehavior { public bool Editable { get; set; } }
    public class TreeListOptionsLayout { public bool AddNewColumns { get; set; } }

    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
        public bool ShowAutoFilterRowItem { get; set; }
    }

    public class TreeListOptionsView
    {
        public bool ShowRoot { get; set; }
        public bool AutoWidth { get; set; }
        public bool ShowIndicator { get; set; }
    }

    public class TreeListMultiSelection : IEnumerable
    {
        private readonly TreeList owner;

        internal TreeListMultiSelection(TreeList owner) { this.owner = owner; }

        public IEnumerator GetEnumerator()
        {
            return owner.SelectedItems.Cast<ListViewItem>().Select(i => i.Tag).GetEnumerator();
        }
    }

    public class TreeList : ListView, ISupportInitialize
    {
        private int rowHeight;
        private TreeListNode lastFocused;

        public TreeList()
        {
            View = View.Details;
            FullRowSelect = true;
            HideSelection = false;
            OwnerDraw = true;
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this);
            Selection = new TreeListMultiSelection(this);
        }

        public virtual void BeginInit() { }
        public virtual void EndInit() { }

        /// <summary>
        /// The parent node is ignored, so every node is added at the top level, unlike DevExpress,
        /// which adds the new node as a child of parentNode, or as a root node when that is null.
        /// </summary>
        protected TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            TreeListNode node = Nodes.Add((object[])nodeData);
            node.Tag = tag;
            return node;
        }

        public new TreeListColumnCollection Columns { get; }

        protected TreeListHitInfo CalcHitInfo(Point pt)
        {
            ListViewHitTestInfo hit = HitTest(pt);
            return new TreeListHitInfo(hit.Item == null ? HitInfoType.None : hit.SubItem != null ? HitInfoType.Cell : HitInfoType.Row);
        }

        protected UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        protected TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        protected TreeListOptionsLayout OptionsLayout { get; } = new TreeListOptionsLayout();
        protected TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        /// <summary>
        /// The height of every row; a list view takes it from the height of its small images.
        /// </summary>
        public int RowHeight
        {
            get { return rowHeight; }
            set
            {
                rowHeight = value;
                SmallImageList = new ImageList { ImageSize = new Size(1, Math.Max(value, 1)) };
            }
        }

        public TreeListMultiSelection Selection { get; }
        public TreeListNodes Nodes { get; }

        public TreeListNode FocusedNode
        {
            get { return FocusedItem == null ? null : (TreeListNode)FocusedItem.Tag; }
        }

        public void ClearNodes() { Items.Clear(); }

        public void DeleteNode(TreeListNode node) { Items.Remove(node.Item); }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (lastFocused == FocusedNode) return;
            lastFocused = FocusedNode;
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs());
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);
            bool selected = e.Item.Selected;
            e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Window, e.Bounds);
            object value = ((TreeListNode)e.Item.Tag).Values[e.ColumnIndex];
            Image image = value as Image;
            if (image != null)
            {
                e.Graphics.DrawImage(image, e.Bounds.X + (e.Bounds.Width - image.Width) / 2, e.Bounds.Y + (e.Bounds.Height - image.Height) / 2, image.Width, image.Height);
                return;
            }
            string text = Convert.ToString(value);
            AppearanceObject appearance = new AppearanceObject { ForeColor = selected ? SystemColors.HighlightText : ForeColor, Font = Font };
            TreeListColumn column = e.ColumnIndex < Columns.Count ? Columns[e.ColumnIndex] : null;
            EditorClassInfo editor = column == null || column.ColumnEdit == null ? null : EditorRegistrationInfo.Default.Find(column.ColumnEdit.EditorTypeName);
            TextEditPainter painter = (editor == null ? null : editor.Painter as TextEditPainter) ?? new TextEditPainter();
            painter.Draw(new ControlGraphicsInfoArgs
            {
                Bounds = e.Bounds,
                Cache = new GraphicsCache(e.Graphics, Font),
                ViewInfo = new TextEditViewInfo(column == null ? null : column.ColumnEdit)
            }, text, appearance);
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>
    /// A row; its values are shown by column index.
    /// </summary>
    public class TreeListNode
    {
        internal TreeListNode(object[] values)
        {
            Values = values;
            Item = new ListViewItem(values.Select(v => v is Image ? string.Empty : Convert.ToString(v)).ToArray()) { Tag = this };
        }

        internal readonly ListViewItem Item;
        internal object[] Values;

        /// <summary>
        /// Stored only, and the stub draws no node images, whereas DevExpress shows these from the
        /// tree list's image lists.
        /// </summary>
        public int ImageIndex { get; set; } = -1;
        public int SelectImageIndex { get; set; } = -1;
        public object Tag { get; set; }

        public bool Selected
        {
            get { return Item.Selected; }
            set { Item.Selected = value; }
        }

        /// <summary>
        /// The column is taken by index only, through Convert.ToInt32; DevExpress also accepts a
        /// column object or a field name here.
        /// </summary>
        public void SetValue(object columnId, object value)
        {
            int index = Convert.ToInt32(columnId);
            if (index >= Values.Length) Array.Resize(ref Values, index + 1);
            Values[index] = value;
            while (Item.SubItems.Count <= index) Item.SubItems.Add(string.Empty);
            Item.SubItems[index].Text = value is Image ? string.Empty : Convert.ToString(value);
            if (Item.ListView != null) Item.ListView.Invalidate(Item.Bounds);
        }
    }

    public class TreeListNodes : IEnumerable
    {
        private readonly TreeList owner;

        internal TreeListNodes(TreeList owner) { this.owner = owner; }

        public TreeListNode Add(params object[] nodeData)
        {
            TreeListNode node = new TreeListNode(nodeData);
            owner.Items.Add(node.Item);
            return node;
        }

        public IEnumerator GetEnumerator()
        {
            return owner.Items.Cast<ListViewItem>().Select(i => i.Tag).GetEnumerator();
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public bool AllowFocus { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowSize { get; set; }
        public bool AllowSort { get; set; }
        public bool FixedWidth { get; set; }
    }

    /// <summary>
    /// A column; it is shown by a column header of the list view.
    /// </summary>
    public class TreeListColumn : Component
    {
        internal readonly ColumnHeader Header = new ColumnHeader();

        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

        public string Caption
        {
            get { return Header.Text; }
            set { Header.Text = value; }
        }

        /// <summary>
        /// How the values of the column are shown: as pictures or as text, drawn by the painter
        /// registered for the item's editor.
        /// </summary>
        public RepositoryItem ColumnEdit { get; set; }

        public string FieldName { get; set; }
        /// <summary>
        /// MinWidth and the column options are stored but not enforced by the stub, unlike
        /// DevExpress.
        /// </summary>
        public int MinWidth { get; set; }
        public string Name { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public object Tag { get; set; }
        /// <summary>
        /// Visible and VisibleIndex are ignored, so every column given to AddRange is shown in the
        /// order given, while DevExpress shows a column only when it is visible, ordered by
        /// VisibleIndex.
        /// </summary>
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }

        public int Width
        {
            get { return Header.Width; }
            set { Header.Width = value; }
        }
    }

    public class TreeListColumnCollection : IEnumerable
    {
        private readonly List<TreeListColumn> columns = new List<TreeListColumn>();
        private readonly ListView owner;

        internal TreeListColumnCollection(ListView owner) { this.owner = owner; }

        public TreeListColumn this[int index] { get { return columns[index]; } }
        public int Count { get { return columns.Count; } }

        public void AddRange(TreeListColumn[] newColumns)
        {
            foreach (TreeListColumn column in newColumns)
            {
                columns.Add(column);
                owner.Columns.Add(column.Header);
            }
        }

        public IEnumerator GetEnumerator() { return columns.GetEnumerator(); }
    }
}
