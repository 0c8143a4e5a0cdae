/*
 * Returns the process entry assembly, queried again from Assembly.GetEntryAssembly on every
 * access.
 */
using System.Reflection;

namespace Soldetix.Auriga.App.Services.Implementations
{
    internal sealed class EntryAssemblyProvider : IEntryAssemblyProvider
    {
        #region IEntryAssemblyProvider

        Assembly IEntryAssemblyProvider.Assembly => Assembly.GetEntryAssembly();

        #endregion
    }
}
