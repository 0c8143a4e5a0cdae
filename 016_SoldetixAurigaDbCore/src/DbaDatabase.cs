using System;
using System.Data;
using System.Data.Common;

using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Db.Inter;
using Soldetix.Auriga.Db.Types;

namespace Soldetix.Auriga.Db.Core {
    /// <summary>
    ///   Class to represent a database connection.
    /// </summary>
    /// <remarks>
    ///   Used to create commands and transactions.
    /// </remarks>
    public abstract class DbaDatabase : DisposableOfManaged, IDbaDatabase {
        /// <summary>
        ///   Used to check state as function <see cref="CheckStateIsOpen"/>.
        /// </summary>
        private enum CheckStateLevel {
            /// <summary>
            ///   No check.
            /// </summary>
            None = 0,
            /// <summary>
            ///   Check whether connection exists.
            /// </summary>
            ConnectionExist = 1,
            /// <summary>
            ///   Check whether connection exists an is open.
            /// </summary>
            ConnectionIsOpen = 2
        }

        /// <summary>
        ///   Internal database connection object.
        /// </summary>
        private DbConnection _databaseConnection;
        /// <summary>
        ///   Internal transaction that is currently open.
        /// </summary>
        private DbTransaction _databaseTransaction;
        /// <summary>
        ///   Marks open database as encrypted.
        /// </summary>
        private bool _isEncrypted;

        /// <summary>
        /// Method to create a database command.
        /// </summary>
        /// <param name="nativeCommand">
        /// Native ADO.Net database command to be wrapped.
        /// </param>
        /// <returns>
        /// Database command encapsulating <paramref name="nativeCommand"/>.
        /// </returns>
        protected abstract IDbaCommand MakeCommand(DbCommand nativeCommand);

        protected abstract DbConnection MakeConnection();

        protected abstract Exception GetTransformedException(Exception ex);

        protected abstract string GetConnectionString(DbaSpecification specification);

        /// <seealso cref="DisposableOfManaged.DisposeManaged"/>
        protected override void DisposeManaged() {
            // Closing first rolls back any open transaction before the connection is disposed.
            CloseConnection();
            DisposeConnection();

            base.DisposeManaged();
        }

        /// <summary>
        ///   Dispose internal database connection object.
        /// </summary>
        private void DisposeConnection() {
            // The connection is cleared with the encryption flag, so a later Open builds a fresh
            // connection through MakeConnection.
            Disposer.Dispose(ref _databaseConnection);

            _isEncrypted = false;
        }

        /// <summary>
        ///   Close internal database connection object.
        /// </summary>
        private void CloseConnection() {
            // A pending transaction is rolled back even when the connection is already closed; it
            // is attempted before the state check.
            RollbackTransaction();

            // With no connection this returns false and does nothing. An invalid state such as
            // Connecting throws here.
            if (!CheckStateIsOpen()) {
                return;
            }

            _databaseConnection.Close();
            // The connection object is kept after closing so that Open can reuse it.
            _isEncrypted = false;
        }

        /// <seealso cref="IDbaDatabase.IsEncrypted"/>
        bool IDbaDatabase.IsEncrypted {
            get {
                return _isEncrypted;
            }
        }

        /// <seealso cref="IDbaDatabase.IsOpen"/>
        bool IDbaDatabase.IsOpen {
            get {
                return CheckStateIsOpen();
            }
        }

        /// <seealso cref="IDbaDatabase.Source"/>
        string IDbaDatabase.Source {
            get {
                // Source is empty unless the connection is open; a broken state still throws from
                // the check.
                if (!CheckStateIsOpen()) {
                    return String.Empty;
                }

                return _databaseConnection.DataSource;
            }
        }

        /// <seealso cref="IDbaDatabase.Open"/>
        void IDbaDatabase.Open(DbaSpecification specification) {
            OpenConnection(specification);
        }

        /// <seealso cref="IDbaDatabase.Close"/>
        void IDbaDatabase.Close() {
            CloseConnection();
        }

        /// <seealso cref="IDbaDatabase.CreateCommand"/>
        IDbaCommand IDbaDatabase.CreateCommand(string commandText) {
            return CreateCommandImpl(commandText);
        }

        /// <seealso cref="IDbaDatabase.GetIdentity"/>
        DbInt IDbaDatabase.GetIdentity() {
            DbDecimalWn identity;

            // @@IDENTITY belongs to the SQL Server family. It is read as a decimal and then
            // narrowed to DbInt, which can fail for identities beyond the int range.
            using (IDbaCommand command = CreateCommandImpl("SELECT @@IDENTITY")) {
                identity = command.GetScalar<DbDecimalWn>();
            }

            // Null means no identity was generated in this session scope; see IdentityIsNull.
            if (identity.IsNull) {
                throw Exceptions.IdentityIsNull();
            }

            return DbTypeConverter.Convert<DbInt>(identity.ValueNative);
        }

        /// <seealso cref="IDbaDatabase.CreateCommand"/>
        private IDbaCommand CreateCommandImpl(string commandText) {
            // Only the connection object must exist; a closed connection still yields a command
            // and fails at execution.
            CheckStateIsOpen(CheckStateLevel.ConnectionExist);

            DbCommand nativeCommand = _databaseConnection.CreateCommand();

            // The command joins the transaction open at creation time. A command created before
            // OpenTransaction stays outside it, and one kept after commit keeps a disposed
            // transaction.
            nativeCommand.Transaction = _databaseTransaction;
            nativeCommand.CommandType = CommandType.Text;
            nativeCommand.CommandText = commandText;

            return MakeCommand(nativeCommand);
        }

        /// <seealso cref="IDbaDatabase.Open"/>
        private void OpenConnection(DbaSpecification specification) {
            // Level None never throws on a missing connection, so Open works on a new instance and
            // also after Close.
            if (CheckStateIsOpen(CheckStateLevel.None)) {
                throw Exceptions.DbAlreadyOpen ();
            }

            try {
                // A connection left from an earlier Close is reused, so only its connection string
                // is replaced.
                _databaseConnection        = _databaseConnection ?? MakeConnection();
                _databaseConnection.ConnectionString = GetConnectionString(specification);
                _databaseConnection.Open();
                // Encryption is inferred from a usable password, not from the engine. It is set
                // only after Open succeeds.
                _isEncrypted               = specification.Password.IsRegular ();
            } catch (Exception exception) {
                // The driver may map the exception to a known one; null means the original is
                // rethrown unchanged.
                Exception exceptionReturn  = GetTransformedException(exception);

                // Disposal happens before rethrowing, so a failed Open leaves no connection and a
                // retry starts clean.
                DisposeConnection();

                if (exceptionReturn != null) {
                    throw exceptionReturn;
                }

                throw; 
            }
        }

        /// <seealso cref="IDbaTransaction.Rollback"/>
        internal void RollbackTransaction() {
            if (_databaseTransaction == null) {
                return;
            }

            // Disposal follows rollback, so if rollback throws, the field remains set and a later
            // rollback tries again.
            _databaseTransaction.Rollback();

            Disposer.Dispose(ref _databaseTransaction);
        }

        /// <seealso cref="IDbaTransaction.Commit"/>
        internal void CommitTransaction() {
            if (_databaseTransaction == null) {
                // Commit with no transaction is an error, unlike rollback, which is silently
                // ignored.
                throw Exceptions.NoTransactionToCommit();
            }

            _databaseTransaction.Commit();

            // The field is cleared only after a successful commit, so a failed commit still leaves
            // the transaction for rollback on dispose.
            Disposer.Dispose(ref _databaseTransaction);
        }

        /// <summary>
        ///   Open a database operation transaction.
        /// </summary>
        /// <returns>
        ///   Object to control the transaction.
        /// </returns>
        /// <seealso cref="DbaTransaction"/>
        public IDbaTransaction OpenTransaction() {
            // The connection must exist and be open; a closed connection throws NotConnected.
            CheckStateIsOpen(CheckStateLevel.ConnectionIsOpen);

            // Only one transaction at a time; the field is cleared only on commit or rollback.
            if (_databaseTransaction != null) {
                throw Exceptions.NestedTransaction();
            }

            _databaseTransaction = _databaseConnection.BeginTransaction();

            // The returned object rolls back on dispose unless committed, so a using block gives
            // rollback on any failure.
            return new DbaTransaction(this);
        }

        /// <summary>
        ///   Check whether database connection has the requested states.
        /// </summary>
        /// <param name="level">
        ///   Check status minimum level.
        /// </param>
        /// <returns>
        ///   <c>true</c> if database is connected; <c>false</c> if database is not connected.
        /// </returns>
        private bool CheckStateIsOpen(CheckStateLevel level = CheckStateLevel.None) {
            if (_databaseConnection == null) {
                if ((level == CheckStateLevel.ConnectionExist) || (level == CheckStateLevel.ConnectionIsOpen)) {
                    throw Exceptions.NoDbConnection();
                }

                return false;
            }

            ConnectionState state = _databaseConnection.State;

            // Transient states such as Connecting, Executing, Fetching or Broken are treated as
            // errors, not as closed.
            if ((state != ConnectionState.Closed) && (state != ConnectionState.Open)) {
                throw Exceptions.InvalidConnectionState(state);
            }

            bool isOpen = state == ConnectionState.Open;

            // Level ConnectionExist accepts a closed connection; only ConnectionIsOpen requires
            // Open.
            if (!isOpen && (level == CheckStateLevel.ConnectionIsOpen)) {
                throw Exceptions.NotConnected();
            }

            return isOpen;
        }
    }
}
