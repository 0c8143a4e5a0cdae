using Belsavo.Apps.Defs;
using Soldetix.Auriga.App.Services;

namespace Belsavo.Help.UI {
    public class UnitInitializer {
        /// <summary>
        /// Registers BelsavoHelpController as the implementation of IBelsavoHelpController.
        /// </summary>
        public static void Initialize(IServiceRegister register) {
            register.Register<IBelsavoHelpController, BelsavoHelpController>();
        }

        /// <summary>
        /// Registers the program's whole help: the help content (Belsavo.Help), the controller, and
        /// the help window's provider as IHelpProvider and IApkHelpConfigurator.
        /// </summary>
        public static void InitializeProgramHelp(IServiceRegister register) {
            Belsavo.Help.UnitInitializer.Initialize(register);
            Initialize(register);
            register.Register<IHelpProvider, HelpWindowProvider>();
            register.Register<IApkHelpConfigurator, HelpWindowProvider>();
        }
    }
}
