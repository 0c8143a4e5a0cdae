/*
 * Permanent view that republishes database-change notifications as the DatabaseChanged event. It
 * holds no data, so DestroyData does nothing and Initialize only marks it ready.
 */
using System;
using CyroRo.Server;
using CyroRo.Server.Notifications;

namespace CyroRo.Apps.Views
{
    public sealed class ViewDatabase : ViewBase
    {
        public ViewDatabase() : base(true) { }

        protected override void DestroyData() { }

        // Methods used by UiMain.

        public void Initialize()
        {
            MarkInitialized();
        }

        // Change database.

        public event Action<IDtoDatabase> DatabaseChanged;

        private void OnDatabaseChanged(IDtoDatabase database)
        {
            // Subscribers receive the database carried by the notification.
            if (DatabaseChanged != null) DatabaseChanged(database);
        }

        protected override void OnOpeDatabaseChanged(OpeDatabaseChanged opeDatabaseChanged)
        {
            OnDatabaseChanged(opeDatabaseChanged.Database);
        }
    }
}
