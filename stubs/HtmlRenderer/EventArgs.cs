// Stand-in for HtmlRenderer, written for this project: the event arguments of HtmlPanel's
// stylesheet, image and link events, with only the members the project uses.
using System;
using System.Drawing;

namespace TheArtOfDev.HtmlRenderer.Core.Entities
{
    /// <summary>
    /// Asks for the stylesheet that a page's link element names.
    /// </summary>
    public sealed class HtmlStylesheetLoadEventArgs : EventArgs
    {
        internal HtmlStylesheetLoadEventArgs(string src) { Src = src; }

        public string Src { get; }

        /// <summary>
        /// The stylesheet's text, set by the handler.
        /// </summary>
        public string SetStyleSheet { get; set; }
    }

    /// <summary>
    /// Asks for the image that a page's img element names; the handler hands it to Callback.
    /// </summary>
    public sealed class HtmlImageLoadEventArgs : EventArgs
    {
        private readonly Action<Image> callback;

        internal HtmlImageLoadEventArgs(string src, Action<Image> callback)
        {
            Src = src;
            this.callback = callback;
        }

        public string Src { get; }

        public void Callback(Image image) { callback(image); }
    }

    /// <summary>
    /// A link was clicked; a handler that follows it itself sets Handled.
    /// </summary>
    public sealed class HtmlLinkClickedEventArgs : EventArgs
    {
        internal HtmlLinkClickedEventArgs(string link) { Link = link; }

        public string Link { get; }

        public bool Handled { get; set; }
    }
}
