/*
 * Gives access to notification icons keyed by any enum value.
 */
using System;

namespace Soldetix.Auriga.App.WinForms.Notifications
{
    public interface INotificationHub
    {
        INotificationIcon GetAccess(Enum icon);
        Boolean ToastFormat {get;}
    }
}
