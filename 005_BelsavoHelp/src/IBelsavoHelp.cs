using System.Collections.Generic;

namespace Belsavo.Help
{
    /// <summary>
    /// The help content: its languages, the index tree, pages, stylesheets and images.
    /// </summary>
    public interface IBelsavoHelp
    {
        IList<string> GetLanguages();
        IBelsavoHelpItem[] GetRoots();
        string GetStyleSheet(string ident);
        byte[] GetImage(string language, string ident);
        string GetPageTitle(string language, string ident);
        string GetPage(string language, string ident);
        /// <summary>
        /// The ident of the page that a help code maps to, or null.
        /// </summary>
        string GetPageFromCode(BelsavoHelpId id);
    }

    /// <summary>
    /// A node of the help index.
    /// </summary>
    public interface IBelsavoHelpItem
    {
        string Ident { get; }
        IBelsavoHelpItem[] Items { get; }
    }

    /// <summary>
    /// Shows the help index and pages in two panels given by the host window.
    /// </summary>
    public interface IBelsavoHelpController : System.IDisposable
    {
        void Init(object panelIndex, object panelBrowser);
        void SelectPage(BelsavoHelpId helpId);
    }
}
