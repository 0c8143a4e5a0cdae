/*
 * Holds two rows of text items and converts them to and from a small XML string. ToString builds a
 * layout root and lets the upper row, then the lower row, each append a row element that holds one
 * text element per item; it then returns the outer XML. CreateFromText parses such a string back,
 * feeding the first and second row elements to the two rows. Both rows are always written, even
 * when empty, so a string from ToString parses back into the same two rows.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using Soldetix.Auriga.Bs.Core.Extensions;

namespace Soldetix.Builder.Framework.DvExpress
{
    /// <summary>
    /// Advanced layout of text edit container
    /// </summary>
    public sealed class AdvancedTextEditLayout
    {
        /// <summary>
        /// Written first and read from the first row element; the fields are readonly, so callers
        /// fill them through AppendText rather than replacing them.
        /// </summary>
        public readonly TextRow RowUpper = new TextRow();
        public readonly TextRow RowLower = new TextRow();

        private const string NameLayout = @"<layout/>";
        private const string NameRow = @"row";
        private const string NameText = @"text";

        public override string ToString()
        {
            XmlDocument value = new XmlDocument();
            value.LoadXml(NameLayout);

            XmlElement xmlLayout = value.DocumentElement;
            this.RowUpper.CreateXml(xmlLayout);
            this.RowLower.CreateXml(xmlLayout);

            return value.OuterXml;
        }

        /// <summary>
        /// Creates the element through the parent's own document, which AppendChild requires, and
        /// returns it so callers can add children or text to it.
        /// </summary>
        private static XmlElement CreateAndAddXmlElement(XmlNode parentNode, string elementName)
        {
            XmlElement e = parentNode.OwnerDocument.CreateElement(elementName);
            parentNode.AppendChild( e );

            return e;
        }

        internal static AdvancedTextEditLayout CreateFromText( String text )
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, the parser does not fetch external entities or DTDs named in the
            // input.
            doc.XmlResolver = null;
            doc.LoadXml(text);

            AdvancedTextEditLayout layout = new AdvancedTextEditLayout();

            XmlNodeList rowNodes = doc.DocumentElement.SelectNodes(NameRow);
            // Row elements beyond the second are ignored, and a missing row element leaves that
            // row empty.
            if (rowNodes.Count >= 1) layout.RowUpper.CreateFromXml(rowNodes[0]);
            if (rowNodes.Count >= 2) layout.RowLower.CreateFromXml(rowNodes[1]);

            return layout;
        }

        public class TextRow
        {
            private readonly List<TextItm> texts = new List<TextItm>();

            internal IEnumerable<TextItm> Texts
            {
                get { return this.texts; }
            }

            public void AppendText(string txtFormat, params object[] txtParams)
            {
                // The text is formatted before it is stored: AppendText("{0} of {1}", 2, 5) stores
                // "2 of 5". Norm is then applied in the TextItm constructor.
                this.texts.Add( new TextItm(string.Format(txtFormat, txtParams)));
            }

            internal void CreateXml(XmlElement xmlLayout)
            {
                XmlElement xmlRow = CreateAndAddXmlElement(xmlLayout, NameRow);
                this.texts.ForEach(text => text.CreateXml(xmlRow));
            }

            internal void CreateFromXml( XmlNode xmlNode )
            {
                // Only direct text children are read, in document order, and they are added after
                // whatever the row already holds.
                foreach( XmlElement text in xmlNode.SelectNodes( NameText ) )
                {
                    this.texts.Add( TextItm.FromXmlNode( text ) );
                }
            }
        }

        internal class TextItm
        {
            public string Text { get; private set; }

            internal TextItm(string text)
            {
                this.Text = text.Norm();
            }

            internal void CreateXml(XmlElement xmlRow)
            {
                XmlElement xmlText = CreateAndAddXmlElement(xmlRow, NameText);
                xmlText.InnerText = this.Text;
            }

            internal static TextItm FromXmlNode(XmlElement txtNode)
            {
                return new TextItm( txtNode.InnerText );
            }
        }
    }
}
