/*
 * Creates the AurigaException instances the help controller throws when its controls are used
 * before Init or when Init is called twice. Each factory tags the error with the module name, an
 * ExceptionsHelp code and the calling site.
 */
using System.Runtime.CompilerServices;
using Soldetix.Auriga.Bs.Core;

namespace Belsavo.Help.UI {
    internal enum ExceptionsHelp {
        ControlsNotInitialized,
        ControlsAlreadyInitialized,
    }

    internal static class Exceptions {
        /// <summary>
        /// Module tag attached to every error from these factories.
        /// </summary>
        private const string ModuleName = "CT-HELP";

        /// <summary>
        /// NoInlining keeps this factory as its own call frame when CallerInfo.GetCaller is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException ControlsNotInitialized() {
            const string message = "Hep controls not initialized.";
            return AurigaException.Make(ModuleName, ExceptionsHelp.ControlsNotInitialized, CallerInfo.GetCaller(), message, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException ControlsAlreadyInitialized() {
            const string message = "Help controls have already been initialized.";
            return AurigaException.Make(ModuleName, ExceptionsHelp.ControlsAlreadyInitialized, CallerInfo.GetCaller(), message, null);
        }
    }
}
