/*
 * Supplies the SQL Server Compact parts the base database class asks for: a SqlCeConnection,
 * commands wrapped in this module's DbaCommand, and a connection string built from a checked
 * specification. It also translates selected engine errors into Auriga exceptions.
 */
using System;
using System.Data.Common;
using System.Data.SqlServerCe;
using Soldetix.Auriga.Db.Inter;

namespace Soldetix.Auriga.Db.SqlCompact
{
	internal sealed class DbaDatabase : Core.DbaDatabase
	{
		protected override IDbaCommand MakeCommand(DbCommand nativeCommand)
		{
			return new DbaCommand(nativeCommand);
		}

		protected override DbConnection MakeConnection()
		{
			return new SqlCeConnection();
		}

		protected override String GetConnectionString(DbaSpecification specification)
		{
			ConnectionStringBuilder.CheckSpec(specification);

			return ConnectionStringBuilder.Calc(specification.Location, specification.Password, specification.Mode);
		}

		protected override Exception GetTransformedException(Exception ex)
		{
			SqlCeException sqlCeException = ex as SqlCeException;

			// Missing-file, sharing-violation and access-denied errors carry the database Source,
			// so the message names the file.
			if (sqlCeException != null && sqlCeException.NativeError == (int)NativeErrorCodes.SSCE_M_FILENOTFOUND)
			{
				return Exceptions.DatabaseNotFound(sqlCeException, ((IDbaDatabase)this).Source);
			}

			if (sqlCeException != null && sqlCeException.NativeError == (int)NativeErrorCodes.SSCE_M_FILESHAREVIOLATION)
			{
				return Exceptions.FileSharingViolation(sqlCeException, ((IDbaDatabase)this).Source);
			}

			if (sqlCeException != null && sqlCeException.NativeError == (int)NativeErrorCodes.SSCE_M_FILEACCESSDENIED)
			{
				return Exceptions.FileAccessDenied(sqlCeException, ((IDbaDatabase)this).Source);
			}

			// A wrong password and a wrong source password both map to the same InvalidPassword
			// exception.
			if (sqlCeException != null && (sqlCeException.NativeError == (int)NativeErrorCodes.SSCE_M_INVALIDPASSWORD || sqlCeException.NativeError == (int)NativeErrorCodes.SSCE_M_INVALIDSRCPASSWORD))
			{
				return Exceptions.InvalidPassword(sqlCeException);
			}

			// Null means this class has no mapping for the exception.
			return null;
		}
	}
}
