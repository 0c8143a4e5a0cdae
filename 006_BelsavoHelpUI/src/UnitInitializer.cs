using Soldetix.Auriga.App.Services;

namespace Belsavo.Help.UI {
    public class UnitInitializer {
        /// <summary>
        /// Registers BelsavoHelpController as the implementation of IBelsavoHelpController.
        /// </summary>
        public static void Initialize(IServiceRegister register) {
            register.Register<IBelsavoHelpController, BelsavoHelpController>();
        }
    }
}
