using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Tools.Collections;
using Soldetix.Auriga.Bs.Tools.Extensions;
using Soldetix.Auriga.Db.Inter;
using Soldetix.Auriga.Db.Types;

namespace Soldetix.Auriga.Db.Core {
    /// <summary>
    ///   Class to represent a database command.
    /// </summary>
    /// <remarks>
    ///   These commands are created by a database object.
    /// </remarks>
    public abstract class DbaCommand : DisposableOfManaged, IDbaCommand {
        /// <summary>
        ///   Ado.Net command wrapped by this adapter class.
        /// </summary>
        private DbCommand _dbCommand;

        /// <summary>
        ///   Initializes a new instance of the <see cref="DbaCommand"/> class.
        /// </summary>
        /// <param name="dbCommand">
        /// Ado.Net object to be wrapped in this new command object.
        /// </param>
        protected DbaCommand(DbCommand dbCommand) {
            // The wrapped command becomes owned by this object and is disposed with it, so callers
            // must not dispose it separately.
            _dbCommand = dbCommand;
        }

        /// <seealso cref="DisposableOfManaged.DisposeManaged"/>
        protected override void DisposeManaged() {
            // Disposer takes the field by reference, so it is cleared here and any later call
            // fails in CheckCommandObject instead of touching a disposed command.
            Disposer.Dispose(ref _dbCommand);

            base.DisposeManaged();
        }
        /// <seealso cref="IDbaCommand.AddParam{T}"/>
        DbParameter IDbaCommand.AddParam<T1>(string parameterName, T1 parameterValue) {
            // The parameter is created with Input direction and added to the command before its
            // value is set, so a failing SetParamValue still leaves it in the collection.
            return SetParamValue(CreateParameter(parameterName), parameterValue);
        }

        /// <summary>
        ///   In derived classes, set <paramref name="dbParameter"/> value.
        /// </summary>
        /// <typeparam name="T1">
        ///   Type of the value being set.
        /// </typeparam>
        /// <param name="dbParameter">
        ///   Database parameter where the value will be set.
        /// </param>
        /// <param name="paramValue">
        ///   Variable to be assigned to <paramref name="dbParameter"/>.
        /// </param>
        /// <returns>
        ///   The original <paramref name="dbParameter"/>.
        /// </returns>
        protected abstract DbParameter SetParamValue<T1>(
            DbParameter dbParameter,
            T1          paramValue
        ) where T1 : struct, IDbType;

        /// <summary>
        ///   Creates a parameter and adds it to the command.
        /// </summary>
        /// <param name="paramName">
        ///   Name of the parameter. If <c>null</c> or an empty string, then 
        ///   parameter will be created with an empty name.
        /// </param>
        /// <returns>
        ///   A newly created parameter.
        /// </returns>
        private DbParameter CreateParameter(string paramName) {
            // Command text is not required here, so parameters may be added before or after the
            // text is set.
            CheckCommandObject(false);

            DbParameter dbParameter = _dbCommand.CreateParameter();

            // The parameter is added before it is named, so the name given here does not take part
            // in the Add call.
            _dbCommand.Parameters.Add(dbParameter);

            // A null or empty name leaves the provider's default name, which suits positional
            // placeholders.
            if (!String.IsNullOrEmpty(paramName)) {
                dbParameter.ParameterName = paramName;
            }

            dbParameter.Direction = ParameterDirection.Input;

            return dbParameter;
        }
        /// <seealso cref="IDbaCommand.RunQuery"/>
        IDbaDirective IDbaCommand.RunQuery(params IDbaDirective[] directives) {
            CheckCommandObject();

            int recordsProcessed;

            try {
                // CheckCommandObject runs before the try, so a missing command or missing text is
                // never matched against directives.
                recordsProcessed = _dbCommand.ExecuteNonQuery();
            } catch (Exception exception) {
                // Only unique-kind directives are tried, and the first one the driver recognises
                // is returned in place of the exception.
                IDbaDirective directive = MatchesException(directives, exception);

                if (directive != null) {
                    return directive;
                }

                // A bare throw keeps the original stack trace when no directive matches.
                throw;
            }

            uint recordsExpected = 0;

            // Every records directive must match. For example, with directives expecting 1 and 2
            // and 1 row processed, the check fails and reports 2 as expected.
            if (!MatchesNumberOfRecords(directives, recordsProcessed, out recordsExpected)) {
                throw Exceptions.InvalidNumberOfRecordsProcessed(recordsProcessed, recordsExpected);
            }

            // Null means success with no matched error; a non-null result means the error was
            // absorbed.
            return null;
        }

        void IDbaCommand.RunBatchQuery() {
            CheckCommandObject();

            // The text is split before the loop starts, so overwriting CommandText inside it does
            // not change the list. Afterwards the command keeps the last query, and the row counts
            // are not checked.
            foreach (string query in DbaCommandSplitter.Split(_dbCommand.CommandText)) {
                _dbCommand.CommandText = query;
                _dbCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        ///   Check whetther the driver knows the exception received.
        /// </summary>
        /// <param name="directive">
        ///   Directive object to check the exception against.
        /// </param>
        /// <param name="exception">
        ///   Exception being checked.
        /// </param>
        /// <returns>
        ///   <c>true</c> if driver knows <paramref name="exception"/>; <c>false</c> otherwise.
        /// </returns>
        protected abstract bool MatchesDirectiveNatively(
            DbaDirectiveUnique directive,
            Exception          exception
        );

        /// <seealso cref="IDbaCommand.Select"/>
        IDataReader IDbaCommand.Select(bool selectFirstRecord) {
            CheckCommandObject();

            IDataReader result = _dbCommand.ExecuteReader();

            // With selectFirstRecord the reader is returned already on the first row, so the
            // caller must read the current row before calling Read again.
            if (selectFirstRecord && !result.Read()) {
                // The reader is disposed here because the caller never receives it when the
                // exception is thrown.
                Disposer.Dispose(ref result);

                throw Exceptions.NoRecordsOnReader();
            }

            return result;
        }

        /// <summary>
        ///   Check whether <see cref="_dbCommand"/> is a proper object and is initialized.
        /// </summary>
        /// <param name="checkCommandText">
        ///   Whether verification of command text being present is desired. If text is missing it 
        ///   raises an exception if this parameter has value <c>true</c>.
        /// </param>
        private void CheckCommandObject(bool checkCommandText = true) {
            if (_dbCommand == null) {
                throw CheckPoint.VariableIsNull("_dbCommand");
            }

            if (checkCommandText && String.IsNullOrEmpty(_dbCommand.CommandText)) {
                throw Exceptions.NoCommandText();
            }
        }

        /// <seealso cref="IDbaCommand.GetScalar()"/>
        object IDbaCommand.GetScalar() {
            CheckCommandObject();

            return _dbCommand.ExecuteScalar();
        }

        IDbaDirective MatchesException(
            IEnumerable<IDbaDirective> directives,
            Exception                  exception
        ) {
            // Nnc handles a null directive array, so params called with null behaves as if no
            // directives were given.
            return directives.Nnc().OfType<DbaDirectiveUnique>().FirstOrDefault(
                (DbaDirectiveUnique directive) => MatchesDirectiveNatively(directive, exception)
            );
        }

        private static bool MatchesNumberOfRecords(
            IEnumerable<IDbaDirective> directives,
            int                        recordsProcessed,
            out uint                   recordsExpected
        ) {
            // Zero is reported when everything matches; the value only means something when false
            // is returned.
            recordsExpected = 0;

            foreach (DbaDirectiveRecords directive in directives.Nnc().OfType<DbaDirectiveRecords>()) {
                // A negative count, which ADO.NET gives for statements with no affected rows,
                // never equals an unsigned expectation, so it always fails when a records
                // directive is present.
                if (recordsProcessed != directive.ExpectedNumberOfRecords) {
                    recordsExpected = directive.ExpectedNumberOfRecords;

                    return false;
                }
            }

            return true;
        }

        /// <seealso cref="IDbaCommand.GetScalar{T}"/>
        T1 IDbaCommand.GetScalar<T1>() {
            // A DBNull or null scalar is converted by DbaTypeConverter; a missing command or text
            // throws before conversion.
            return DbaTypeConverter.Convert<T1>(((IDbaCommand) this).GetScalar());
        }
    }
}
