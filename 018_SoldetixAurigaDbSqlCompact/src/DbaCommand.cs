/*
 * SQL Server Compact command that passes parameter values to the engine together with their
 * SqlDbType and recognises engine exceptions that correspond to a DbaDirectiveUnique.
 */
using System;
using System.Data.Common;
using System.Data.SqlServerCe;
using Soldetix.Auriga.Db.Core;
using Soldetix.Auriga.Db.Inter;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools.Extenders;

namespace Soldetix.Auriga.Db.SqlCompact
{
	internal sealed class DbaCommand : Core.DbaCommand
	{
		internal DbaCommand(DbCommand nativeCommand)
			: base(nativeCommand)
		{
		}

		protected override DbParameter SetParamValue<T>(DbParameter dbParameter, T paramValue)
		{
			dbParameter.Value = paramValue.ValueDatabase;
			dbParameter.Casted<SqlCeParameter>().SqlDbType = paramValue.SqlDbType;

			return dbParameter;
		}

		protected override Boolean MatchesDirectiveNatively(DbaDirectiveUnique directive, Exception exception)
		{
			SqlCeException sqlCeException;

			if (directive == null)
			{
				throw CheckPoint.ParameterIsNull("directive");
			}

			if (exception == null)
			{
				throw CheckPoint.ParameterIsNull("exception");
			}

			// An exception not raised by the engine cannot match, so the method returns false
			// instead of throwing.
			if ((sqlCeException = exception as SqlCeException) == null)
			{
				return false;
			}

			try
			{
				// Only a duplicate-key error matches, and only when its second error parameter
				// equals the directive's constraint name, ignoring case; any failure while reading
				// these entries is rethrown as MatchDirectiveFailed.
				return sqlCeException.NativeError == (int)NativeErrorCodes.SSCE_M_KEYDUPLICATE && sqlCeException.Errors[0].ErrorParameters[1].EqualsCaseInsensitive(directive.ConstraintName);
			}
			catch (Exception ex)
			{
				throw Exceptions.MatchDirectiveFailed(ex);
			}
		}
	}
}
