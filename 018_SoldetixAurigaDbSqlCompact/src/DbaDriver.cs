using System;
using System.Data.SqlServerCe;
using Soldetix.Auriga.Db.Inter;
using Soldetix.Auriga.Bs.Tools.Extenders;

namespace Soldetix.Auriga.Db.SqlCompact
{
	/// <summary>
	/// Driver registered for DbaEngine.MsSqlCompact; handles file-level operations through
	/// SqlCeEngine.
	/// </summary>
	internal sealed class DbaDriver : IDbaDriver
	{
		IDbaDatabase IDbaDriver.GetDatabase()
		{
			return new DbaDatabase();
		}

		/// <summary>
		/// Re-keys the file by compacting it in place (the destination names no file) with the new
		/// password; a null or empty new password yields an unencrypted database.
		/// </summary>
		void IDbaDriver.ChangePassword(DbaSpecification dbSpecification, String newPassword)
		{
			ConnectionStringBuilder.CheckSpec(dbSpecification, newPassword);

			try
			{
				using (SqlCeEngine engine = new SqlCeEngine())
				{
					// The source is opened Exclusive so no other connection uses the file while it
					// is rewritten.
					engine.LocalConnectionString = ConnectionStringBuilder.Calc(dbSpecification.Location, dbSpecification.Password, DbaOpenMode.Exclusive);
					engine.Compact(ConnectionStringBuilder.Calc(String.Empty, newPassword, DbaOpenMode.Unspecified));
				}
			}
			catch (SqlCeException ex)
			{
				if (ex.NativeError == (int)NativeErrorCodes.SSCE_M_INVALIDPASSWORD || ex.NativeError == (int)NativeErrorCodes.SSCE_M_INVALIDSRCPASSWORD)
				{
					throw Exceptions.InvalidPassword(ex);
				}

				throw;
			}
		}

		void IDbaDriver.CreateDatabase(DbaSpecification dbSpecification)
		{
			ConnectionStringBuilder.CheckSpec(dbSpecification);

			using (SqlCeEngine engine = new SqlCeEngine())
			{
				engine.LocalConnectionString = ConnectionStringBuilder.Calc(dbSpecification.Location, dbSpecification.Password);
				engine.CreateDatabase();
			}
		}

		/// <summary>
		/// Deletion only removes the file at Location; the password is validated but never checked
		/// against the file.
		/// </summary>
		void IDbaDriver.DeleteDatabase(DbaSpecification dbSpecification)
		{
			ConnectionStringBuilder.CheckSpec(dbSpecification);
			dbSpecification.Location.DeleteWithoutException();
		}
	}
}
