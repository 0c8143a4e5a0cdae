/*
 * Routes help requests to whatever IHelpProvider the service manager returns at the moment of each
 * request. When Get reports failure, no help is shown and a NoHelpProvider event is logged
 * instead, carrying the topic for the generic overload or null for the plain one.
 */
using Soldetix.Auriga.Bs.Core;

namespace Soldetix.Auriga.App.Services.Implementations
{
    internal sealed class HelpInvoker : IHelpInvoker, IMonitorSource
    {
        private readonly IServiceManager _smanager;
        private readonly IMonitor _monitor;

        public enum EventNames
        {
            NoHelpProvider,
            // !!! APPEND ONLY !!! ^^^
        }

        string IMonitorSource.Id => "Help-Invoker";

        internal HelpInvoker(IServiceManager smanager, IMonitor monitor)
        {
            _smanager = smanager ?? throw CheckPoint.ParameterIsNull(nameof(smanager));
            _monitor = monitor ?? throw CheckPoint.ParameterIsNull(nameof(monitor));
        }

        // IHelpInvoker

        void IHelpInvoker.RequestHelp()
        {
            if (_smanager.Get<IHelpProvider>(out var provider, true))
                provider.ProvideHelp();
            else
                _monitor.AddEvent(this, EventNames.NoHelpProvider, null);
        }

        /// <summary>
        /// The topic goes unchanged to the provider, or becomes the logged event info when no
        /// provider is available.
        /// </summary>
        void IHelpInvoker.RequestHelp<T1>(T1 topic)
        {
            if (_smanager.Get<IHelpProvider>(out var provider, true))
                provider.ProvideHelp(topic);
            else
                _monitor.AddEvent(this, EventNames.NoHelpProvider, topic);
        }
    }
}
