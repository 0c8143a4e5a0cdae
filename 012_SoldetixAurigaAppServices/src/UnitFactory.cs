using System.Diagnostics.CodeAnalysis;
using Soldetix.Auriga.App.Services.Implementations;

namespace Soldetix.Auriga.App.Services
{
    /// <summary>
    /// Unit factory.
    /// </summary>
    public static class UnitFactory
    {
        #region Creation

        /// <summary>
        /// Gets <see cref="IAppParameters"/>.
        /// </summary>
        /// <param name="parameters"><see cref="T:string[]"/></param>
        public static IAppParameters GetAppParameters(string[] parameters)
        {
            return new AppParameters(parameters);
        }

        /// <summary>
        /// Gets <see cref="IServiceRegister"/>.
        /// </summary>
        /// <param name="monitor"><see cref="IMonitor"/></param>
        public static IServiceRegister GetServiceRegister(IMonitor monitor)
        {
            return new ServiceRegister(monitor);
        }

        /// <summary>
        /// Gets <see cref="IMonitor"/>.
        /// </summary>
        public static IMonitor GetMonitor()
        {
            return new Monitor();
        }

        /// <summary>
        /// Gets <see cref="ITicksProvider"/>.
        /// </summary>
        public static ITicksProvider GetTicksProvider()
        {
            return new TicksProvider();
        }

        /// <summary>
        /// Gets <see cref="ITimeProvider"/>.
        /// </summary>
        public static ITimeProvider GetTimeProvider()
        {
            return new TimeProvider();
        }

        /// <summary>
        /// Gets <see cref="IStamper"/>.
        /// </summary>
        /// <param name="ticksProvider"><see cref="ITicksProvider"/></param>
        public static IStamper GetStamper(ITicksProvider ticksProvider)
        {
            return new Stamper(ticksProvider);
        }

        /// <summary>
        /// Gets <see cref="IEntryAssemblyProvider"/>.
        /// </summary>
        public static IEntryAssemblyProvider GetEntryAssemblyProvider()
        {
            return new EntryAssemblyProvider();
        }

        /// <summary>
        /// Gets <see cref="IEntryAssemblyInfo"/>.
        /// </summary>
        /// <param name="entryAssemblyProvider"><see cref="IEntryAssemblyProvider"/></param>
        public static IEntryAssemblyInfo GetEntryAssemblyInfo(IEntryAssemblyProvider entryAssemblyProvider)
        {
            return new EntryAssemblyInfo(entryAssemblyProvider);
        }

        /// <summary>
        /// Gets <see cref="IParams"/>.
        /// </summary>
        /// <param name="appParameters"><see cref="IAppParameters"/></param>
        public static IParams GetParams(IAppParameters appParameters)
        {
            return new Params(appParameters);
        }

        /// <summary>
        /// Gets <see cref="IOnIdle"/>.
        /// </summary>
        public static IOnIdle GetOnIdle()
        {
            return new OnIdle();
        }

        /// <summary>
        /// Gets <see cref="IHelpInvoker"/>.
        /// </summary>
        /// <param name="serviceManager"><see cref="IServiceManager"/></param>
        /// <param name="monitor"><see cref="IMonitor"/></param>
        public static IHelpInvoker GetHelpInvoker(IServiceManager serviceManager, IMonitor monitor)
        {
            return new HelpInvoker(serviceManager, monitor);
        }

        /// <summary>
        /// Gets <see cref="IPulse"/>.
        /// </summary>
        /// <param name="timeProvider"><see cref="ITimeProvider"/></param>
        /// <param name="monitor"><see cref="IMonitor"/></param>
        public static IPulse GetPulse(ITimeProvider timeProvider, IMonitor monitor)
        {
            return new Pulse(timeProvider, monitor);
        }

        /// <summary>
        /// Gets <see cref="IPulse"/> with timer resolution of 100ms.
        /// </summary>
        /// <param name="timeProvider"><see cref="ITimeProvider"/></param>
        /// <param name="monitor"><see cref="IMonitor"/></param>
        public static IPulse GetPulse100Ms(ITimeProvider timeProvider, IMonitor monitor)
        {
            // Same class as GetPulse, with Mode100Ms switched on: time is read at 100 ms
            // resolution and the idle poll drops from 50 ms to 20 ms.
            return new Pulse(timeProvider, monitor) { Mode100Ms = true };
        }

        /// <summary>
        /// Gets <see cref="IScheduler"/>.
        /// </summary>
        /// <param name="stamper"><see cref="IStamper"/></param>
        /// <param name="timeProvider"><see cref="ITimeProvider"/></param>
        /// <param name="monitor"><see cref="IMonitor"/></param>
        public static IScheduler GetScheduler(IStamper stamper, ITimeProvider timeProvider, IMonitor monitor)
        {
            return new Scheduler(stamper, timeProvider, monitor);
        }

        /// <summary>
        /// Gets <see cref="IServiceManager"/>.
        /// </summary>
        /// <param name="serviceRegister"><see cref="IServiceRegister"/></param>
        /// <param name="monitor"><see cref="IMonitor"/></param>
        public static IServiceManager GetServiceManager(IServiceRegister serviceRegister, IMonitor monitor)
        {
            return new ServiceManager(serviceRegister, monitor);
        }

        #endregion
    }

    /// <summary>
    /// Unit initializer.
    /// </summary>
    public static class UnitInitializer
    {
        /// <summary>
        /// Initializes hub singleton.
        /// </summary>
        /// <param name="manager"><see cref="IServiceManager"/></param>
        [ExcludeFromCodeCoverage]
        public static void InitializeStatics(IServiceManager manager)
        {
            // Must run before any code reads ServiceHub.Ptr.
            ServiceHub.InternalPtr.SetInstance(manager);
        }

        /// <summary>
        /// Uninitializes hub singleton.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static void UninitializeStatics()
        {
            // Clears the hub so later reads of ServiceHub.Ptr no longer reach this manager.
            ServiceHub.InternalPtr.UnsetInstance();
        }

        /// <summary>
        /// Registeres library services to service register.
        /// </summary>
        /// <param name="register"><see cref="IServiceRegister"/></param>
        public static void Initialize(IServiceRegister register)
        {
            // Maps each interface to its implementation for the service manager to build.
            // Registering an interface twice is reported as a duplicate, so each appears once.
            // Monitor, the register and the manager itself are not in this list, so they must be
            // created directly through UnitFactory.
            register.Register<IEntryAssemblyInfo, EntryAssemblyInfo>();
            register.Register<IEntryAssemblyProvider, EntryAssemblyProvider>();
            register.Register<IStamper, Stamper>();
            register.Register<IParams, Params>();
            register.Register<ITicksProvider, TicksProvider>();
            register.Register<ITimeProvider, TimeProvider>();
            register.Register<IOnIdle, OnIdle>();
            register.Register<IHelpInvoker, HelpInvoker>();
            // Pulse and Scheduler take ITimeProvider and IMonitor in their constructors, so both
            // must be resolvable when these services are created.
            register.Register<IPulse, Pulse>();
            register.Register<IScheduler, Scheduler>();
        }
    }
}
