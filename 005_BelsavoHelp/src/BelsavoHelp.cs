/*
 * Serves help content embedded as manifest resources: an XML index that declares languages, a page
 * tree, help codes and XSLT transformers, plus CSS, PNG images and XML pages. Parsing is lazy, and
 * each of ParseIndex, ParseResources and ParsePages runs once, guarded by its flag. ParsePages
 * reads both _resourceNames and _languages, so callers run ParseIndex and ParseResources before
 * it. GetPage transforms a page's XML with the XSLT chosen for its ident. Both the compiled
 * transform and the resulting text are cached, so each page is transformed once.
 */
namespace Belsavo.Help
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using System.Xml.Xsl;

    internal sealed class BelsavoHelp : IBelsavoHelp
    {
        /// <summary>
        /// Keyed by (language, ident), where language is "" for pages whose second name segment is
        /// not a declared language.
        /// </summary>
        private readonly Dictionary<(string, string), PageLoader> _cachePages
            = new Dictionary<(string, string), PageLoader>();

        /// <summary>
        /// Maps a transformer key to the resource name part of its XSLT and the compiled transform,
        /// which stays null until a page first needs it.
        /// </summary>
        private readonly Dictionary<string, (string, XslCompiledTransform)> _cacheTransformers
            = new Dictionary<string, (string, XslCompiledTransform)>();

        /// <summary>
        /// Filled by ParseIndex: Root maps to the first top-level page, and every code listed in a
        /// page's codes attribute maps to that page's ident.
        /// </summary>
        private readonly Dictionary<BelsavoHelpId, string> _codeMapper
            = new Dictionary<BelsavoHelpId, string>();

        private static readonly IBelsavoHelpItem[] _emptyItems = new IBelsavoHelpItem[0];

        private bool _resourcesParsed, _indexParsed, _pagesParsed;
        private string[] _resourceNames;
        private List<string> _languages;
        private List<(string, string)> _transformKeys;
        private IBelsavoHelpItem[] _roots;

        IList<string> IBelsavoHelp.GetLanguages()
        {
            ParseIndex();
            return _languages;
        }

        IBelsavoHelpItem[] IBelsavoHelp.GetRoots()
        {
            ParseIndex();
            return _roots;
        }

        string IBelsavoHelp.GetStyleSheet(string ident)
            => LoadStrResource("Css." + ident + ".css");

        byte[] IBelsavoHelp.GetImage(string language, string ident)
        {
            ParseResources();
            // For language "en" and ident "logo", this tries "Graphics.en.logo.png" first and then
            // falls back to the language-neutral "Graphics.logo.png".
            var key = "Graphics." + language + "." + ident + ".png";
            var fkey = "Graphics." + ident + ".png";

            if (ResourceExists(key)) return LoadResource(key);
            if (ResourceExists(fkey)) return LoadResource(fkey);

            throw new Exception("Help system: image '" + language + "/" + ident + "' does not exist.");
        }

        string IBelsavoHelp.GetPageTitle(string language, string ident)
        {
            ParseIndex();
            ParseResources();
            ParsePages();

            // Unlike images, pages get no neutral fallback: the language must match exactly, and
            // language-neutral pages use "".
            var key = (language, ident);
            if (!_cachePages.TryGetValue(key, out PageLoader pageLoader))
                throw new Exception("Help system: page title for '" + language + "/" + ident + "' does not exist.");

            return pageLoader.Title;
        }

        string IBelsavoHelp.GetPage(string language, string ident)
        {
            ParseIndex();
            ParseResources();
            ParsePages();

            var key = (language, ident);
            if (!_cachePages.TryGetValue(key, out PageLoader pageLoader))
                throw new Exception("Help system: page '" + language + "/" + ident + "' does not exist.");

            if (pageLoader.Transformed != null) return pageLoader.Transformed;

            // FirstOrDefault on a tuple list yields (null, null) when no entry matches, so `??`
            // gives "". An ident that is absent from the layout and an entry without a transformer
            // attribute both end up with key "".
            var transformKey
                = _transformKeys.FirstOrDefault(x => x.Item1 == ident).Item2 ?? "";
            if (!_cacheTransformers.TryGetValue(transformKey, out (string, XslCompiledTransform) transformer))
                throw new Exception("Help system: transformer for key '" + transformKey + "' not loaded.");

            // The tuple is a copy of the dictionary value, so the compiled transform is written
            // back below; without that write it would be recompiled on every call.
            if (transformer.Item2 == null)
            {
                var data = LoadStrResource("Transformations." + transformer.Item1 + ".xslt");
                transformer.Item2 = new XslCompiledTransform();
                transformer.Item2.Load(XDocument.Parse(data).CreateNavigator());
                _cacheTransformers[transformKey] = transformer;
            }

            using (var writer = new StringWriter())
            {
                // Runs with an empty argument list; the output is stored on the PageLoader so
                // later calls return it at the check above.
                transformer.Item2.Transform(XDocument.Parse(pageLoader.Source).CreateNavigator(),
                    new XsltArgumentList(), writer);

                return pageLoader.Transformed = writer.ToString();
            }
        }

        string IBelsavoHelp.GetPageFromCode(BelsavoHelpId id)
        {
            ParseIndex(); // make sure index is parsed

            // Returns null for a code that no page declares.
            return _codeMapper.TryGetValue(id, out string ret) ? ret : null;
        }

        private void ParseIndex()
        {
            if (_indexParsed) return;

            var index = IndexManager.FromString(LoadIndex());

            _languages = index.EnumerateLanguages().ToList();
            // Only direct page children of layout become roots; ParseItem recurses into nested
            // pages through ParseItems.
            _roots = index.EnumerateItems().Select(ParseItem).ToArray();
            _transformKeys = index.EnumerateTransformKeys().ToList();

            // Throws if the layout has no top-level page. Because Dictionary.Add throws on
            // duplicate keys, a page listing "Root" in its codes, or two pages sharing a code,
            // also throws.
            _codeMapper.Add(BelsavoHelpId.Root, _roots[0].Ident);

            foreach (var (ident, codes) in index.EnumerateCodes())
                _codeMapper.Add(ParseHelpId(codes), ident);

            // Duplicate transformer keys throw here as well.
            foreach (var (key, transformer) in index.EnumerateTransformers())
                _cacheTransformers.Add(key, (transformer, null));

            // Set only after every step above has completed.
            _indexParsed = true;
        }

        private void ParseResources()
        {
            if (_resourcesParsed) return;
            // Names are trimmed past this prefix, e.g. "Belsavo.Help.Help.Css.main.css" becomes
            // "Css.main.css", matching the "Help." + name lookups below.
            var prefix = GetType().Namespace + ".Help.";
            var prefixLength = prefix.Length;
            _resourceNames = GetType().Assembly.GetManifestResourceNames()
                .Where(name => name.StartsWith(prefix))
                .Select(name => name.Substring(prefixLength))
                .ToArray();
            _resourcesParsed = true;
        }

        private IBelsavoHelpItem ParseItem((XPathNavigator, string) item)
            => new BelsavoHelpItem
            {
                Ident = item.Item2,
                Items = ParseItems(item.Item1)
            };

        private static BelsavoHelpId ParseHelpId(string helpId)
        {
            // Matching is case-sensitive because ignoreCase is false.
            if (!Enum.TryParse(helpId, false, out BelsavoHelpId result))
                throw new Exception("Help system: invalid help item code: '" + helpId + "'.");
            return result;
        }

        private IBelsavoHelpItem[] ParseItems(XPathNavigator navigator)
        {
            var items = IndexManager.EnumerateItems(navigator).Select(ParseItem).ToArray();
            // Leaves share one empty array instead of each allocating its own.
            return items.Length == 0 ? _emptyItems : items;
        }

        private void ParsePages()
        {
            if (_pagesParsed) return;

            foreach (var name in _resourceNames)
            {
                // For "Pages.en.intro.xml" with "en" declared, the parts are [Pages, en, intro,
                // xml], so language is "en" and ident is "intro". For "Pages.getting.started.xml",
                // with "getting" not a language, the ident is "getting.started"; the trailing
                // extension is always dropped.
                var parts = name.Split('.');
                if (parts[0] != "Pages") continue;

                var language = "";
                string ident;

                if (_languages.Contains(parts[1]))
                {
                    language = parts[1];
                    ident = string.Join(".", parts, 2, parts.Length - 3);
                }
                else
                {
                    ident = string.Join(".", parts, 1, parts.Length - 2);
                }

                var source = LoadStrResource(name);
                // The title is the title attribute of the document's top-level help element, and a
                // page without a non-empty one stops parsing.
                var title = XDocument.Parse(source).CreateNavigator().SelectSingleNode("help")?.GetAttribute("title", "");

                if (string.IsNullOrEmpty(title))
                    throw new Exception("Help system: page '" + language + "/" + ident + "' has no title.");

                // Two resources resolving to the same (language, ident) make Add throw.
                _cachePages.Add((language, ident), new PageLoader
                {
                    Source = source,
                    Title = title
                });
            }

            _pagesParsed = true;
        }

        /// <summary>
        /// Exact, linear match against the trimmed names gathered by ParseResources.
        /// </summary>
        private bool ResourceExists(string name)
            => _resourceNames.Contains(name);

        private string LoadIndex()
            => LoadStrResource("Index.xml");

        private string LoadStrResource(string name)
        {
            // The type overload prefixes the type's namespace, so "Css.x.css" is read as
            // "Belsavo.Help.Help.Css.x.css".
            using (var stream = GetType().Assembly.GetManifestResourceStream(GetType(), "Help." + name))
            {
                if (stream == null) throw new Exception("Help system: resource '" + name + "' not loaded.");
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                    return reader.ReadToEnd();
            }
        }

        private byte[] LoadResource(string name)
        {
            // Same lookup as LoadStrResource, but returns raw bytes, used here for images.
            using (var stream = GetType().Assembly.GetManifestResourceStream(GetType(), "Help." + name))
            {
                if (stream == null) throw new Exception("Help system: resource '" + name + "' not loaded.");
                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    return memory.ToArray();
                }
            }
        }

        /// <summary>
        /// One per (language, ident) page, filled by ParsePages; Transformed is set by GetPage.
        /// </summary>
        private class PageLoader
        {
            internal string Title; // as extracted from the XML
            internal string Source; // as loaded from resource
            internal string Transformed; // from transform if needed
        }
    }
}
