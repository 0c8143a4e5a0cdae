// Stand-in for HtmlRenderer's HtmlPanel, written for this project: it renders no HTML. It reads the
// page as XHTML and shows its text, one label per block (headings in bold, list items with a bullet,
// links as link areas of the label, images as pictures). It asks for the stylesheets, the images
// and the links through the real panel's events and scrolls to an element by its id. A stylesheet's
// text is taken but not applied.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using TheArtOfDev.HtmlRenderer.Core.Entities;

namespace TheArtOfDev.HtmlRenderer.WinForms
{
    public class HtmlPanel : FlowLayoutPanel
    {
        private static readonly HashSet<string> BlockNames = new HashSet<string>
            { "p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "ul", "ol", "li", "table", "tr", "pre", "blockquote" };

        private readonly Dictionary<string, Control> elements = new Dictionary<string, Control>();
        private string html = "";

        public HtmlPanel()
        {
            AutoScroll = true;
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
        }

        public event EventHandler<HtmlStylesheetLoadEventArgs> StylesheetLoad;
        public event EventHandler<HtmlImageLoadEventArgs> ImageLoad;
        public event EventHandler<HtmlLinkClickedEventArgs> LinkClicked;

        /// <summary>
        /// Whether a right click offers a context menu; the stand-in has none either way.
        /// </summary>
        public bool IsContextMenuEnabled { get; set; }

        /// <summary>
        /// The page as XHTML. Text that is not well-formed is shown as it is.
        /// </summary>
        public override string Text
        {
            get { return html; }
            set
            {
                html = value ?? "";
                ShowPage();
            }
        }

        public void ScrollToElement(string elementId)
        {
            if (elements.TryGetValue(elementId, out Control control)) ScrollControlIntoView(control);
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            foreach (Label label in Controls.OfType<Label>()) label.MaximumSize = new Size(TextWidth(label), 0);
        }

        private void ShowPage()
        {
            SuspendLayout();
            foreach (Control control in Controls.Cast<Control>().ToList()) control.Dispose();
            elements.Clear();

            XElement root;
            try
            {
                root = XElement.Parse(html);
            }
            catch (XmlException)
            {
                root = new XElement("p", html);
            }
            foreach (XElement link in root.Descendants("link").Where(l => (string)l.Attribute("rel") == "stylesheet"))
                StylesheetLoad?.Invoke(this, new HtmlStylesheetLoadEventArgs((string)link.Attribute("href")));

            AddBlocks(root.Element("body") ?? root);
            ResumeLayout();
            AutoScrollPosition = Point.Empty;
        }

        /// <summary>
        /// An element that holds blocks or images is walked; any other is one label. Text between
        /// the blocks of a walked element gets a label of its own.
        /// </summary>
        private void AddBlocks(XElement container)
        {
            foreach (XNode node in container.Nodes())
            {
                XElement element = node as XElement;
                int first = Controls.Count;
                if (element?.Name.LocalName == "img")
                    AddImage(element);
                else if (element != null && element.Elements().Any(e => BlockNames.Contains(e.Name.LocalName) || e.Name.LocalName == "img"))
                    AddBlocks(element);
                else if (element != null || !string.IsNullOrWhiteSpace(((XText)node).Value))
                    AddLabel(node);

                if (Controls.Count > first && element != null)
                    foreach (XElement named in element.DescendantsAndSelf().Where(e => e.Attribute("id") != null))
                        elements[(string)named.Attribute("id")] = Controls[first];
            }
        }

        private void AddImage(XElement img)
        {
            var picture = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(8, 4, 8, 4) };
            Controls.Add(picture);
            ImageLoad?.Invoke(this, new HtmlImageLoadEventArgs((string)img.Attribute("src"), image => picture.Image = image));
        }

        private void AddLabel(XNode node)
        {
            string name = (node as XElement)?.Name.LocalName;
            var label = new LinkLabel { AutoSize = true, Margin = new Padding(name == "li" ? 24 : 8, 4, 8, 4) };
            if (name != null && name.Length == 2 && name[0] == 'h' && char.IsDigit(name[1]))
                label.Font = new Font(Font.FontFamily, name == "h1" ? Font.Size * 1.6f : name == "h2" ? Font.Size * 1.3f : Font.Size, FontStyle.Bold);

            var text = new StringBuilder(name == "li" ? "\u2022 " : "");
            var links = new List<LinkLabel.Link>();
            bool space = false;
            AppendText(links, text, node, ref space);
            label.Text = text.ToString();
            label.Links.Clear();
            foreach (LinkLabel.Link link in links) label.Links.Add(link);
            label.LinkClicked += (s, e) => FollowLink((string)e.Link.LinkData);
            Controls.Add(label);
            label.MaximumSize = new Size(TextWidth(label), 0);
        }

        /// <summary>
        /// Spaces and line breaks of the source collapse to one space (space tells that one is
        /// due before the next word); br breaks the line.
        /// </summary>
        private static void AppendText(List<LinkLabel.Link> links, StringBuilder text, XNode node, ref bool space)
        {
            if (node is XText part)
            {
                string[] words = part.Value.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                space |= part.Value.Length > 0 && char.IsWhiteSpace(part.Value[0]);
                if (words.Length == 0) return;
                AppendSpace(text, ref space);
                text.Append(string.Join(" ", words));
                space = char.IsWhiteSpace(part.Value[part.Value.Length - 1]);
                return;
            }
            var element = (XElement)node;
            if (element.Name.LocalName == "br")
            {
                text.Append('\n');
                space = false;
                return;
            }
            bool link = element.Name.LocalName == "a" && element.Attribute("href") != null;
            if (link) AppendSpace(text, ref space);
            int start = text.Length;
            foreach (XNode child in element.Nodes()) AppendText(links, text, child, ref space);
            if (link && text.Length > start)
                links.Add(new LinkLabel.Link(start, text.Length - start, (string)element.Attribute("href")));
        }

        private static void AppendSpace(StringBuilder text, ref bool space)
        {
            if (space && text.Length > 0 && text[text.Length - 1] != ' ' && text[text.Length - 1] != '\n') text.Append(' ');
            space = false;
        }

        private void FollowLink(string link)
        {
            var args = new HtmlLinkClickedEventArgs(link);
            LinkClicked?.Invoke(this, args);
            if (args.Handled) return;
            if (link.StartsWith("#"))
                ScrollToElement(link.Substring(1));
            else
                Process.Start(link);
        }

        private int TextWidth(Control control)
        {
            return Math.Max(ClientSize.Width - control.Margin.Horizontal - SystemInformation.VerticalScrollBarWidth, 50);
        }
    }
}
