/*
 * Names the error cases for the taskbar, form manager and notification icon code, grouped by
 * prefix.
 */
namespace Soldetix.Auriga.App.WinForms
{
    public enum ExceptionsAppWinForms
    {
        TaskbarNotSupported,
        TaskbarButtonsAlreadyAdded,
        TaskbarMaxNumOfButtons,
        TaskbarButtonReadded,
        FormManagerNullForm,
        FormManagerResettingForm,
        NotificationIconIconsReset,
        NotificationIconIconsNotSet,
        NotificationIconInvalidIconIndex,
        NotificationIconSetupNullIcon
    }
}
