/*
 * Validates database specifications and builds SQL Server Compact connection strings from them.
 * CheckSpec rejects a null specification, an empty location, or a current or new password longer
 * than the MsSqlCompact MaxPasswordLength from DbaMetrics. Calc does no checks of its own, so
 * callers run CheckSpec first. Calc writes a quoted Data Source, an Encrypt flag that follows
 * whether a password is given, the password quoted by GetQuotedPassword, and a Mode key only when
 * a mode is set.
 */
using System;
using System.Text;
using Soldetix.Auriga.Db.Inter;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;

namespace Soldetix.Auriga.Db.SqlCompact
{
	internal static class ConnectionStringBuilder
	{
		internal static void CheckSpec(DbaSpecification dbSpecification, String newPassword = null)
		{
			Int32 maxPasswordLength = DbaMetrics.Instance[DbaEngine.MsSqlCompact].MaxPasswordLength;

			if (dbSpecification == null)
			{
				throw CheckPoint.ParameterIsNull("dbSpecification");
			}

			if (dbSpecification.Location.IsEmpty())
			{
				throw Exceptions.DbaSpecNoLocation();
			}

			// An empty current password skips the length check; in Calc an empty password gives an
			// unencrypted connection.
			if (!dbSpecification.Password.IsEmpty() && dbSpecification.Password.Length > maxPasswordLength)
			{
				throw Exceptions.DbaSpecLongPassword(dbSpecification.Password.Length, maxPasswordLength);
			}

			if (!newPassword.IsEmpty() && newPassword.Length > maxPasswordLength)
			{
				throw Exceptions.DbaSpecLongNewPassword(newPassword.Length, maxPasswordLength);
			}
		}

		internal static String Calc(String dbLocation, String dbPassword, DbaOpenMode mode = DbaOpenMode.Unspecified)
		{
			StringBuilder connectionString = new StringBuilder(250);
			connectionString.AppendFormat("Data Source=\"{0}\";", dbLocation);

			// A null or empty password sets Encrypt=false with an empty quoted password.
			if (String.IsNullOrEmpty(dbPassword))
			{
				connectionString.Append("Encrypt=false;");
				connectionString.Append("Password='';");
			}
			else
			{
				connectionString.Append("Encrypt=true;");
				connectionString.AppendFormat("Password={0};", GetQuotedPassword(dbPassword));
			}

			// Unspecified adds no Mode key, leaving the engine's own default.
			if (mode != DbaOpenMode.Unspecified)
			{
				connectionString.AppendFormat("Mode=\"{0}\";", OpenModeToString(mode));
			}

			return connectionString.ToString();
		}

		private static String GetQuotedPassword(String dbPassword)
		{
			if (dbPassword == null)
			{
				throw CheckPoint.ParameterIsNull("dbPassword");
			}

			// The first form that needs no escaping is used: abc becomes "abc", a"b becomes 'a"b',
			// and a"b'c, which holds both quote kinds, becomes "a""b'c" with the inner double
			// quote doubled.
			if (!dbPassword.Contains("\""))
			{
				return '\"' + dbPassword + '\"';
			}
			
			if (!dbPassword.Contains("'"))
			{
				return "'" + dbPassword + '\'';
			}
			
			return '\"' + dbPassword.Replace("\"", "\"\"") + '\"';
		}

		private static String OpenModeToString(DbaOpenMode databaseOpenMode)
		{
			switch (databaseOpenMode)
			{
				case DbaOpenMode.Exclusive: return "Exclusive";
				case DbaOpenMode.ReadWrite: return "Read Write";
				case DbaOpenMode.ReadOnly: return "Read Only";

				default:
					throw Exceptions.DbaSpecInvalidMode(databaseOpenMode);
			}
		}
	}
}
