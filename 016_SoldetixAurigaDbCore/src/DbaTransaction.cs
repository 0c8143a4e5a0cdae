using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Db.Inter;

namespace Soldetix.Auriga.Db.Core {
    /// <summary>
    ///   Class to control a database transaction.
    /// </summary>
    internal sealed class DbaTransaction : DisposableOfManaged, IDbaTransaction {
        /// <summary>
        ///   Database where the transaction is taking place.
        /// </summary>
        private readonly DbaDatabase _database;
        /// <summary>
        ///   Whether to rollback when disposing this object.
        /// </summary>
        private bool _rollbackOnDispose;

        /// <summary>
        ///   Initializes a new instance of the <see cref="DbaTransaction"/> class.
        /// </summary>
        /// <param name="database">
        ///   Database where this transaction will take place.
        /// </param>
        internal DbaTransaction(DbaDatabase database) {
            _database         = database;
            // It starts true, so disposing without a Commit rolls the transaction back.
            _rollbackOnDispose = true;
        }
     
        /// <seealso cref="DisposableOfManaged.DisposeManaged"/>
        protected override void DisposeManaged() {
            // Rollback happens at most once; a second Dispose or a dispose after Commit does
            // nothing.
            if (_rollbackOnDispose) {
                // Only rollback if commit wasn't called.
                _database.RollbackTransaction();
                _rollbackOnDispose = false;
            }

            base.DisposeManaged();
        }

        /// <seealso cref="IDbaTransaction.Commit"/>
        void IDbaTransaction.Commit() {
            _database.CommitTransaction();
            // The flag is cleared only after CommitTransaction returns; if commit throws, dispose
            // still tries a rollback.
            _rollbackOnDispose = false;
        }
    }
}
