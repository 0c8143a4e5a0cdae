using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms.Implementations;
using Soldetix.Auriga.App.WinForms.Notifications;

namespace Soldetix.Auriga.App.WinForms
{
    /// <summary>
    /// Registers the services of the WinForms layer.
    /// </summary>
    public static class UnitInitializer
    {
        /// <summary>
        /// The notification hub takes the IScheduler registered by the services layer.
        /// </summary>
        public static void Initialize(IServiceRegister register)
        {
            register.Register<IFormManager, FormManager>();
            register.Register<IDialogNesting, DialogNesting>();
            register.Register<INotificationHub, NotificationHub>();
        }
    }
}
