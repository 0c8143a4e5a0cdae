using Soldetix.Auriga.App.Services;

namespace Belsavo.Help
{
    public class UnitInitializer
    {
        public static void Initialize(IServiceRegister register)
        {
            // Registers BelsavoHelp as the implementation behind IBelsavoHelp.
            register.Register<IBelsavoHelp, BelsavoHelp>();
        }
    }
}
