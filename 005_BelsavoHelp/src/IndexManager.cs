/*
 * Wraps the root element of the help index XML and exposes lazy enumerations of its languages,
 * transformers, page layout, per-page transformer keys and help codes. Each enumeration builds a
 * fresh navigator from the stored root and is evaluated only when consumed, so a missing required
 * attribute throws at that point rather than at construction. Required attributes go through
 * GetAttribute with required set, and optional ones come back as "".
 */
namespace Belsavo.Help
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.XPath;

    internal sealed class IndexManager
    {
        private readonly XElement _xRoot;

        private IndexManager(string xmlContents)
        {
            _xRoot = XDocument.Parse(xmlContents).Root
                     ?? throw new Exception("Help system: empty help index.");
        }

        internal static IndexManager FromPath(string path)
            => new IndexManager(File.ReadAllText(path));

        internal static IndexManager FromString(string str)
            => new IndexManager(str);

        internal IEnumerable<(string, string)> EnumerateCodes()
        {
            // "//page" matches page elements anywhere in the document, not only under layout. A
            // page with codes="Root, Search" yields (ident, "Root") and (ident, "Search") after
            // trimming, and pages without codes are skipped.
            return _xRoot.CreateNavigator().Select("//page").Cast<XPathNavigator>()
                .Select(xPathNavigator => new { xPathNavigator, scodes = GetAttribute(xPathNavigator, "codes") })
                .Where(u => !string.IsNullOrEmpty(u.scodes))
                .SelectMany(u => u.scodes.Split(','), (u, scode) =>
                    (GetAttribute(u.xPathNavigator, "ident", true), scode.Trim()));
        }

        internal IEnumerable<string> EnumerateLanguages()
            => _xRoot.CreateNavigator().Select("languages/language")
                .Cast<XPathNavigator>().Select(xp => xp.Value);

        internal IEnumerable<(string, string)> EnumerateTransformers()
            => _xRoot.CreateNavigator().Select("transformers/transformer")
                .Cast<XPathNavigator>().Select(NavigatorToTransformer);

        /// <summary>
        /// Descends through all layout levels, unlike EnumerateItems, which takes only direct
        /// children.
        /// </summary>
        internal IEnumerable<(string, string)> EnumerateTransformKeys()
            => _xRoot.CreateNavigator().Select("layout//page")
                .Cast<XPathNavigator>().Select(NavigatorToTransformKey);

        internal IEnumerable<(XPathNavigator, string)> EnumerateItems()
            => _xRoot.CreateNavigator().Select("layout/page")
                .Cast<XPathNavigator>().Select(NavigatorToItem);

        /// <summary>
        /// Selects the direct page children of a given page, which is how BelsavoHelp builds the
        /// nested item tree.
        /// </summary>
        internal static IEnumerable<(XPathNavigator, string)> EnumerateItems(XPathNavigator navigator)
            => navigator.Select("page").Cast<XPathNavigator>().Select(NavigatorToItem);

        private static (string, string) NavigatorToTransformer(XPathNavigator navigator)
            => (GetAttribute(navigator, "key"), navigator.Value);

        private static (string, string) NavigatorToTransformKey(XPathNavigator navigator)
            => (GetAttribute(navigator, "ident", true), GetAttribute(navigator, "transformer"));

        private static (XPathNavigator, string) NavigatorToItem(XPathNavigator navigator)
            => (navigator, GetAttribute(navigator, "ident", true));

        private static string GetAttribute(XPathNavigator navigator, string attrName, bool required = false)
        {
            // XPathNavigator.GetAttribute returns an empty string, not null, when the attribute is
            // absent.
            var value = navigator.GetAttribute(attrName, "");
            if (required && string.IsNullOrEmpty(value))
                throw new Exception("Help system: missing attribute '" + attrName
                                    + "' on element '" + navigator.Name + "'.");
            return value;
        }
    }
}
