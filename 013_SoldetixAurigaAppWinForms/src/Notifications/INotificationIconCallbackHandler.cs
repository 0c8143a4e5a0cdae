/*
 * Callbacks for an icon's context menu, double click and tooltip text.
 */
using Soldetix.Auriga.Bs.Win32.Struct;

namespace Soldetix.Auriga.App.WinForms.Notifications
{
    public interface INotificationIconCallbackHandler
    {
        void ShowContextMenu(POINT cursorPos);
        void DoubleClick();
        string CalcTooltip();
    }
}
