/*
 * Builds the exceptions raised by the WinForms application layer for taskbar thumbnails, the form
 * manager and the notification icon. Each factory returns a new AurigaException rather than
 * throwing it, so the call site decides when to throw. Each pairs the shared module tag with its
 * own ExceptionsAppWinForms code, the result of CallerInfo.GetCaller() and a fixed English
 * message.
 */
using System.Runtime.CompilerServices;
using Soldetix.Auriga.Bs.Core;

namespace Soldetix.Auriga.App.WinForms
{
    /// <summary>
    /// Builds AurigaExceptions tagged with this module's name and an ExceptionsAppWinForms code.
    /// </summary>
    internal static class Exceptions
    {
        /// <summary>
        /// Module tag passed first to every AurigaException.Make call below, so all these
        /// exceptions share one module identity and differ only by code, caller and message.
        /// </summary>
        private const string ModuleName = "AU-APPWINF";

        /// <summary>
        /// NoInlining keeps each factory as its own stack frame, so the frame CallerInfo.GetCaller
        /// runs from does not shift if the JIT would otherwise inline the factory into its caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException TaskbarNotSupported()
        {
            return AurigaException.Make(ModuleName, ExceptionsAppWinForms.TaskbarNotSupported, CallerInfo.GetCaller(),
                "Taskbar: the thumbnail toolbar and previews are not supported by this system.", null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException TaskbarButtonsAlreadyAdded()
        {
            return AurigaException.Make(ModuleName, ExceptionsAppWinForms.TaskbarButtonsAlreadyAdded, CallerInfo.GetCaller(),
                "Taskbar: the thumbnail buttons have already been added.", null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException TaskbarMaxNumOfButtons(int maxNumOfButtons)
        {
            // The limit is concatenated into the text, so a limit of 4 yields "Taskbar: at most 4
            // thumbnail buttons can be added."
            return AurigaException.Make(ModuleName, ExceptionsAppWinForms.TaskbarMaxNumOfButtons, CallerInfo.GetCaller(),
                "Taskbar: at most " + maxNumOfButtons + " thumbnail buttons can be added.", null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException TaskbarButtonReadded()
        {
            return AurigaException.Make(ModuleName, ExceptionsAppWinForms.TaskbarButtonReadded, CallerInfo.GetCaller(),
                "Taskbar: a thumbnail button has already been added.", null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException FormManagerNullForm()
        {
            // A null form gets its own code, separate from FormManagerResettingForm below, which
            // covers a second assignment.
            return AurigaException.Make(ModuleName, ExceptionsAppWinForms.FormManagerNullForm, CallerInfo.GetCaller(),
                "Form manager: the form cannot be null.", null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException FormManagerResettingForm()
        {
            return AurigaException.Make(ModuleName, ExceptionsAppWinForms.FormManagerResettingForm, CallerInfo.GetCaller(),
                "Form manager: the form has already been set.", null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException NotificationIconIconsReset()
        {
            return AurigaException.Make(ModuleName, ExceptionsAppWinForms.NotificationIconIconsReset, CallerInfo.GetCaller(),
                "Notification icon: the icons have already been set up.", null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException NotificationIconIconsNotSet()
        {
            return AurigaException.Make(ModuleName, ExceptionsAppWinForms.NotificationIconIconsNotSet, CallerInfo.GetCaller(),
                "Notification icon: the icons have not been set up.", null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException NotificationIconInvalidIconIndex(int iconIndex)
        {
            // The rejected index is echoed into the message, so -1 yields "Notification icon:
            // there is no icon with index -1."
            return AurigaException.Make(ModuleName, ExceptionsAppWinForms.NotificationIconInvalidIconIndex, CallerInfo.GetCaller(),
                "Notification icon: there is no icon with index " + iconIndex + ".", null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException NotificationIconSetupNullIcon()
        {
            return AurigaException.Make(ModuleName, ExceptionsAppWinForms.NotificationIconSetupNullIcon, CallerInfo.GetCaller(),
                "Notification icon: an icon to set up is null.", null);
        }
    }
}
