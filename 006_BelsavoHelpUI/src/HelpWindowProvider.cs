using System.Collections.Generic;
using System.Windows.Forms;
using Belsavo.Apps.Defs;
using Soldetix.Auriga.App.Services;

namespace Belsavo.Help.UI {
    /// <summary>
    /// The program's help: shows the help window on a topic, opening a new one when none is open,
    /// and names the languages of the help content for the settings.
    /// </summary>
    internal sealed class HelpWindowProvider : IHelpProvider, IApkHelpConfigurator {
        private readonly IBelsavoHelp _belsavoHelp;
        private readonly IBelsavoHelpController _controller;
        private HelpWindow _window;

        public HelpWindowProvider(IBelsavoHelp belsavoHelp, IBelsavoHelpController controller) {
            _belsavoHelp = belsavoHelp;
            _controller = controller;
        }

        void IHelpProvider.ProvideHelp() {
            ShowPage(BelsavoHelpId.Root);
        }

        /// <summary>
        /// A topic that is not a BelsavoHelpId opens the root page. None, and an id without a page,
        /// leave the window on its page (the root page when it has just opened).
        /// </summary>
        void IHelpProvider.ProvideHelp<T1>(T1 topic) {
            ShowPage(topic is BelsavoHelpId helpId ? helpId : BelsavoHelpId.Root);
        }

        IEnumerable<string> IApkHelpConfigurator.GetLanguageCodesOfInstalledHelpFiles() {
            return _belsavoHelp.GetLanguages();
        }

        private void ShowPage(BelsavoHelpId helpId) {
            if(_window == null || _window.IsDisposed) {
                _window = new HelpWindow(_controller);
                _window.Show();
                _controller.SelectPage(BelsavoHelpId.Root);
            }
            if(_window.WindowState == FormWindowState.Minimized) {
                _window.WindowState = FormWindowState.Normal;
            }
            _window.Show();
            _window.Activate();
            _controller.SelectPage(helpId);
        }
    }
}
