// Stand-in for DevExpress, written for this project: only the types and members that the project's
// code uses, built on System.Windows.Forms. This file: the editors (DevExpress.XtraEditors and its
// .Controls, .Repository, .ViewInfo, .Drawing and .Registrator namespaces). Each editor is the
// matching WinForms control; its Properties object passes its settings on to that control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, MiddleCenter }
    public enum LabelAutoSizeMode { Default, None }

    public class XtraForm : Form
    {
        public XtraForm() { Appearance = new AppearanceObject(this); }

        public AppearanceObject Appearance { get; }

        /// <summary>
        /// Whether the title bar offers a close box (set before the window is shown).
        /// </summary>
        public bool CloseBox { get; set; } = true;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // CS_NOCLOSE: the window class without a close box.
                if (!CloseBox) cp.ClassStyle |= 0x200;
                return cp;
            }
        }

        /// <summary>
        /// Windows turns F1 into a help request (WM_HELP) that reaches the window; Mono does not,
        /// so the stand-in does it. An MDI child leaves the key to its parent, as WM_HELP goes up.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData != Keys.F1 || IsMdiChild) return base.ProcessCmdKey(ref msg, keyData);
            OnHelpRequested(new HelpEventArgs(MousePosition));
            return true;
        }

        /// <summary>
        /// Windows takes a disposed MDI child out of its parent: the child's name leaves the
        /// parent's title, its window buttons go, and it is deactivated. Mono does so only for a
        /// closed child, so the stand-in does it for a shown child disposed without a close.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed && IsMdiChild && Visible && !MdiParent.Disposing)
            {
                WindowState = FormWindowState.Normal;
                if (MdiParent.ActiveMdiChild == this) OnDeactivate(EventArgs.Empty);
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A label that sizes itself to its text unless its AutoSizeMode is None.
    /// </summary>
    public class LabelControl : Label
    {
        public LabelControl()
        {
            Appearance = new AppearanceObject(this);
            AutoSize = true;
        }

        public AppearanceObject Appearance { get; }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return AutoSize ? LabelAutoSizeMode.Default : LabelAutoSizeMode.None; }
            set { AutoSize = value != LabelAutoSizeMode.None; }
        }

        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Simple; }
            set { base.BorderStyle = value == BorderStyles.Simple ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.None; }
        }
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = CreateProperties();
            Properties.Owner = this;
            // Editors take a transparent background, as the pages that host them have.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public virtual string EditorTypeName { get { return "TextEdit"; } }

        public RepositoryItemTextEdit Properties { get; }

        /// <summary>
        /// The repository item registered for the editor's type name, or a plain one.
        /// </summary>
        internal virtual RepositoryItemTextEdit CreateProperties()
        {
            Registrator.EditorClassInfo info = Registrator.EditorRegistrationInfo.Default.Find(EditorTypeName);
            return info != null ? (RepositoryItemTextEdit)Activator.CreateInstance(info.RepositoryType) : new RepositoryItemTextEdit();
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            AcceptsReturn = true;
            ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        }

        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }

        internal override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemMemoEdit(); }
    }

    /// <summary>
    /// A read-only box with a drop-down button that shows Properties.PopupControl below it.
    /// </summary>
    public class PopupContainerEdit : TextEdit
    {
        public PopupContainerEdit()
        {
            ReadOnly = true;
            Button button = new Button { Text = "\u25BC", Dock = DockStyle.Right, Width = 18, TabStop = false };
            button.Click += (s, e) => ShowPopup();
            Controls.Add(button);
        }

        public new RepositoryItemPopupContainerEdit Properties { get { return (RepositoryItemPopupContainerEdit)base.Properties; } }

        public object EditValue
        {
            get { return Text; }
            set { Text = Convert.ToString(value); }
        }

        internal override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemPopupContainerEdit(); }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ShowPopup();
        }

        private ToolStripDropDown dropDown;

        private void ShowPopup()
        {
            PopupContainerControl popup = Properties.PopupControl;
            if (popup == null || !Enabled) return;
            if (dropDown == null)
            {
                dropDown = new ToolStripDropDown { Padding = Padding.Empty };
                dropDown.Items.Add(new ToolStripControlHost(popup) { Margin = Padding.Empty, AutoSize = false, Size = popup.Size });
                popup.Location = Point.Empty;
                popup.Visible = true;
            }
            dropDown.Show(this, 0, Height);
        }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit() { Properties = new RepositoryItemComboBox(this); }

        public RepositoryItemComboBox Properties { get; }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (Properties.CloseUpKey != null && e.KeyCode == Properties.CloseUpKey.Key) DroppedDown = !DroppedDown;
            base.OnKeyDown(e);
        }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit() { Properties = new RepositoryItemCheckEdit { Owner = this }; }

        public RepositoryItemCheckEdit Properties { get; }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl() { Properties = new RepositoryItemProgressBar { Owner = this }; }

        public RepositoryItemProgressBar Properties { get; }

        public object EditValue
        {
            get { return Value; }
            set { Value = Math.Min(Math.Max(Convert.ToInt32(value), Minimum), Maximum); }
        }
    }

    public class SimpleButton : Button
    {
        public ImageLocation ImageLocation
        {
            get { return ImageAlign == ContentAlignment.MiddleCenter ? ImageLocation.MiddleCenter : ImageLocation.Default; }
            set { ImageAlign = value == ImageLocation.MiddleCenter ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft; }
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl() { Appearance = new AppearanceObject(this); }

        public virtual void BeginInit() { }
        public virtual void EndInit() { }

        public AppearanceObject Appearance { get; }

        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Simple; }
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>
    /// The content of a PopupContainerEdit's drop-down: hidden where the designer places it.
    /// </summary>
    public class PopupContainerControl : Panel, ISupportInitialize
    {
        public PopupContainerControl() { Visible = false; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple }
    public enum ButtonPredefines { Combo }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    /// <summary>
    /// An editor button. Every button the project adds is the drop-down (Combo) button, which the
    /// combo box and the popup edit show of their own.
    /// </summary>
    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind) { Kind = kind; }

        internal ButtonPredefines Kind { get; }
    }

    public class EditorButtonCollection : List<EditorButton> { }

    /// <summary>
    /// The items of a ComboBoxEdit: its own list of items.
    /// </summary>
    public class ComboBoxItemCollection : IEnumerable
    {
        private readonly ComboBox.ObjectCollection items;

        internal ComboBoxItemCollection(ComboBox owner) { items = owner.Items; }

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public int Count { get { return items.Count; } }
        public void Add(object item) { items.Add(item); }
        public void Insert(int index, object item) { items.Insert(index, item); }
        public void AddRange(object[] newItems) { items.AddRange(newItems); }
        public void Clear() { items.Clear(); }
        public bool Contains(object item) { return items.Contains(item); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// The settings of an editor. Those of an editor's own Properties go straight to the editor
    /// (Owner); a repository item on its own, such as a tree list column's, only keeps them.
    /// </summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        internal Control Owner;

        public virtual void BeginInit() { }
        public virtual void EndInit() { }

        public virtual string EditorTypeName { get { return string.Empty; } }

        public virtual void Assign(RepositoryItem item)
        {
            Name = item.Name;
            AutoHeight = item.AutoHeight;
        }

        /// <summary>
        /// Settings take effect at once, so there is nothing to hold back between these two.
        /// </summary>
        protected void BeginUpdate() { }
        protected void EndUpdate() { }

        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private bool readOnly;
        private int maxLength;
        private char passwordChar;

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; if (Owner is TextBox) ((TextBox)Owner).ReadOnly = value; }
        }

        /// <summary>
        /// 0 means no limit.
        /// </summary>
        public int MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; if (Owner is TextBox) ((TextBox)Owner).MaxLength = value > 0 ? value : 32767; }
        }

        public char PasswordChar
        {
            get { return passwordChar; }
            set { passwordChar = value; if (Owner is TextBox) ((TextBox)Owner).PasswordChar = value; }
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            RepositoryItemTextEdit source = item as RepositoryItemTextEdit;
            if (source == null) return;
            ReadOnly = source.ReadOnly;
            MaxLength = source.MaxLength;
            PasswordChar = source.PasswordChar;
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit { }

    public class RepositoryItemPopupContainerEdit : RepositoryItemTextEdit
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public PopupContainerControl PopupControl { get; set; }
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        private readonly ComboBox combo;
        private TextEditStyles textEditStyle;

        internal RepositoryItemComboBox(ComboBox owner)
        {
            Owner = combo = owner;
            Items = new ComboBoxItemCollection(owner);
        }

        public ComboBoxItemCollection Items { get; }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public KeyShortcut CloseUpKey { get; set; }

        /// <summary>
        /// Standard lets the user type any text; the other styles only pick a listed item.
        /// </summary>
        public TextEditStyles TextEditStyle
        {
            get { return textEditStyle; }
            set
            {
                textEditStyle = value;
                combo.DropDownStyle = value == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            }
        }

        public bool Sorted
        {
            get { return combo.Sorted; }
            set { combo.Sorted = value; }
        }

        public int DropDownRows
        {
            get { return combo.MaxDropDownItems; }
            set { combo.MaxDropDownItems = value; }
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption;
        private bool autoWidth;

        public string Caption
        {
            get { return caption; }
            set { caption = value; if (Owner != null) Owner.Text = value; }
        }

        public bool AutoWidth
        {
            get { return autoWidth; }
            set { autoWidth = value; if (Owner != null) Owner.AutoSize = value; }
        }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        public int Step
        {
            get { return ((ProgressBar)Owner).Step; }
            set { ((ProgressBar)Owner).Step = value; }
        }
    }

    /// <summary>
    /// Shows a column's values, which are images, as pictures.
    /// </summary>
    public class RepositoryItemPictureEdit : RepositoryItem { }

    public class RepositoryItemCollection : List<RepositoryItem> { }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public class TextEditViewInfo
    {
        public TextEditViewInfo(RepositoryItem item) { }

        public TextOptions DefaultTextOptions { get; } = new TextOptions();
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    public class BaseEditPainter { }

    /// <summary>
    /// Draws the text of a text editor's value, for example in a tree list cell.
    /// </summary>
    public class TextEditPainter : BaseEditPainter
    {
        protected virtual void DrawString(ControlGraphicsInfoArgs info, Rectangle bounds, string text, AppearanceObject appearance)
        {
            appearance.DrawString(info.Cache, text, bounds, appearance.GetForeBrush(info.Cache),
                appearance.GetTextOptions().GetStringFormat(info.ViewInfo.DefaultTextOptions));
        }

        internal void Draw(ControlGraphicsInfoArgs info, string text, AppearanceObject appearance)
        {
            DrawString(info, info.Bounds, text, appearance);
        }
    }
}

namespace DevExpress.XtraEditors.Registrator
{
    [AttributeUsage(AttributeTargets.Class)]
    public class UserRepositoryItemAttribute : Attribute
    {
        public UserRepositoryItemAttribute(string registerMethodName) { }
    }

    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type repositoryType, Type viewInfoType,
            Drawing.BaseEditPainter painter, bool designTimeVisible, Image image)
        {
            Name = name;
            RepositoryType = repositoryType;
            Painter = painter;
        }

        internal string Name { get; }
        internal Type RepositoryType { get; }
        internal Drawing.BaseEditPainter Painter { get; }
    }

    public class EditorClassInfoCollection : List<EditorClassInfo> { }

    /// <summary>
    /// The registered editors, looked up by name for an editor's repository item and for the painter
    /// that draws a repository item's values.
    /// </summary>
    public class EditorRegistrationInfo
    {
        public static EditorRegistrationInfo Default { get; } = new EditorRegistrationInfo();

        public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();

        internal EditorClassInfo Find(string name)
        {
            return Editors.FindLast(e => e.Name == name);
        }
    }
}
