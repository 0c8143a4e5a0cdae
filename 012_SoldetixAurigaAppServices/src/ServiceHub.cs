/*
 * Holds the application-wide IServiceManager in a SingletonManual. Ptr reads InternalPtr.Instance,
 * which UnitInitializer.InitializeStatics sets and UninitializeStatics clears.
 */
using System.Diagnostics.CodeAnalysis;
using Soldetix.Auriga.Bs.Core;

namespace Soldetix.Auriga.App.Services
{
    /// <summary>
    /// Application-wide singleton.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class ServiceHub
    {
        /// <summary>
        /// Gets application-wide service manager.
        /// </summary>
        public static IServiceManager Ptr
        {
            get { return InternalPtr.Instance; }
        }

        internal static readonly SingletonManual<IServiceManager> InternalPtr = new SingletonManual<IServiceManager>();
    }
}
