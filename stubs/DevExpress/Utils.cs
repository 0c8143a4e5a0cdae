// Stand-in for DevExpress, written for this project: only the types and members that the project's
// code uses, built on System.Windows.Forms. This file: DevExpress.Utils (appearances, image
// collections, tooltips), .Utils.Drawing, .LookAndFeel, .Images and .XtraTabbedMdi.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, False }
    public enum HorzAlignment { Default, Center, Far }
    public enum VertAlignment { Default, Top }
    public enum WordWrap { Default, Wrap, NoWrap }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }

        /// <summary>
        /// A string format for these options; an option left at Default is taken from defaultOptions.
        /// </summary>
        public StringFormat GetStringFormat(TextOptions defaultOptions)
        {
            TextOptions d = defaultOptions ?? new TextOptions();
            HorzAlignment h = HAlignment != HorzAlignment.Default ? HAlignment : d.HAlignment;
            StringFormat format = new StringFormat();
            format.Alignment = h == HorzAlignment.Far ? StringAlignment.Far : h == HorzAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
            format.LineAlignment = (VAlignment != VertAlignment.Default ? VAlignment : d.VAlignment) == VertAlignment.Top ? StringAlignment.Near : StringAlignment.Center;
            if ((WordWrap != WordWrap.Default ? WordWrap : d.WordWrap) != WordWrap.Wrap) format.FormatFlags |= StringFormatFlags.NoWrap;
            return format;
        }
    }

    public class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
    }

    /// <summary>
    /// Look of a control or an element; font and colours set here go straight to the owning control.
    /// </summary>
    public class AppearanceObject
    {
        private readonly Control owner;
        private Font font;
        private Color foreColor;
        private Color backColor;

        public AppearanceObject() { }

        internal AppearanceObject(Control owner) { this.owner = owner; }

        public Font Font
        {
            get { return font; }
            set { font = value; if (owner != null) owner.Font = value; }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; if (owner != null) owner.ForeColor = value; }
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; if (owner != null) owner.BackColor = value; }
        }

        public Color BorderColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();

        public TextOptions GetTextOptions() { return TextOptions; }

        public Brush GetForeBrush(Drawing.GraphicsCache cache)
        {
            return new SolidBrush(foreColor.IsEmpty ? SystemColors.WindowText : foreColor);
        }

        public void DrawString(Drawing.GraphicsCache cache, string text, Rectangle bounds, Brush foreBrush, StringFormat format)
        {
            cache.Graphics.DrawString(text, font ?? cache.Font, foreBrush, bounds, format);
        }

        public SizeF CalcTextSize(Drawing.GraphicsCache cache, StringFormat format, string text, int width)
        {
            return cache.Graphics.MeasureString(text, font ?? cache.Font, width, format);
        }
    }

    /// <summary>
    /// The designer's serialized image list. The designers insert every image again with InsertImage,
    /// so the stream itself is not read.
    /// </summary>
    public class ImageCollectionStreamer { }

    public class ImageCollectionImages : List<Image>
    {
        /// <summary>
        /// Images are only looked up by index here, so the key names are not kept.
        /// </summary>
        public void SetKeyName(int index, string name) { }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection() { }

        public ImageCollection(IContainer container) { container.Add(this); }

        public void BeginInit() { }
        public void EndInit() { }

        public ImageCollectionStreamer ImageStream { get; set; }
        public ImageCollectionImages Images { get; } = new ImageCollectionImages();
        public Size ImageSize { get; set; } = new Size(16, 16);

        public void InsertImage(Image image, string name, Type resourceType, int index)
        {
            Images.Insert(Math.Min(Math.Max(index, 0), Images.Count), image);
        }

        public void InsertImage(Image image, string name, Type resourceType, int index, string resourceName)
        {
            InsertImage(image, name, resourceType, index);
        }

        public void InsertGalleryImage(string name, string galleryPath, Image image, int index)
        {
            InsertImage(image, name, null, index);
        }

        /// <summary>
        /// The image at index of an ImageCollection given as an untyped images source, or null.
        /// </summary>
        internal static Image Get(object images, int index)
        {
            ImageCollection collection = images as ImageCollection;
            return collection != null && index >= 0 && index < collection.Images.Count ? collection.Images[index] : null;
        }
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }

        internal Keys Key { get; }
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
        public Font Font { get; set; } = Control.DefaultFont;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    /// <summary>
    /// Tooltip lines; a separator is kept as a null entry.
    /// </summary>
    public class ToolTipItemCollection : List<ToolTipItem>
    {
        public void AddSeparator() { Add(null); }
    }

    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();

        /// <summary>
        /// The lines as plain tooltip text, a separator giving an empty line.
        /// </summary>
        internal string Text
        {
            get { return string.Join(Environment.NewLine, Items.Select(i => i == null ? "" : i.Text)); }
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache
    {
        internal GraphicsCache(Graphics graphics, Font font) { Graphics = graphics; Font = font; }

        internal Graphics Graphics { get; }
        internal Font Font { get; }
    }

    public class ControlGraphicsInfoArgs
    {
        public Rectangle Bounds { get; set; }
        public GraphicsCache Cache { get; set; }
        public XtraEditors.ViewInfo.TextEditViewInfo ViewInfo { get; set; }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; }
    }

    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel(IContainer container) { container.Add(this); }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }
}

namespace DevExpress.Images
{
    /// <summary>
    /// The library's own image gallery is not here: every image is a blank placeholder.
    /// </summary>
    public class ImageResourceCache
    {
        public static ImageResourceCache Default { get; } = new ImageResourceCache();

        public Image GetImage(string path) { return new Bitmap(16, 16); }
    }
}

namespace DevExpress.XtraTabbedMdi
{
    public enum CloseTabOnMiddleClick { Never, OnMouseUp }
}
