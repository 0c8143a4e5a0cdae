// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which can't be had here: the
// connection, the engine and the errors that 018 uses. An .sdf file is an SQLite file opened
// through Mono.Data.Sqlite; a password encrypts it with SQLCipher (sqlite3_key).
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeConnection : DbConnection
	{
		private string connectionString = String.Empty;

		internal SqliteConnection Native { get; private set; }

		public override string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value ?? String.Empty; }
		}

		public override string Database => String.Empty;

		/// <summary>
		/// The path as the connection string gives it.
		/// </summary>
		public override string DataSource => Setting(Parse(connectionString), "Data Source");

		public override string ServerVersion => Native?.ServerVersion ?? String.Empty;

		public override ConnectionState State => Native == null ? ConnectionState.Closed : Native.State;

		public override void Open()
		{
			Native = OpenNative(connectionString, false);
		}

		public override void Close()
		{
			Native?.Dispose();
			Native = null;
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return new SqlCeTransaction(this, Native.BeginTransaction());
		}

		protected override DbCommand CreateDbCommand()
		{
			return new SqlCeCommand { Connection = this };
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Close();
			}
			base.Dispose(disposing);
		}

		internal static DbConnectionStringBuilder Parse(string connectionString)
		{
			return new DbConnectionStringBuilder { ConnectionString = connectionString };
		}

		internal static string Setting(DbConnectionStringBuilder settings, string key)
		{
			object value;
			return settings.TryGetValue(key, out value) ? Convert.ToString(value) : String.Empty;
		}

		/// <summary>
		/// Opens (or, for CreateDatabase, creates) the file and touches it, so that a missing file,
		/// a wrong password or a lock held by another connection fails here as in SQL Server Compact.
		/// Mode "Exclusive" keeps every other connection out until this one closes.
		/// </summary>
		internal static SqliteConnection OpenNative(string connectionString, bool create)
		{
			DbConnectionStringBuilder settings = Parse(connectionString);
			string path = Setting(settings, "Data Source");
			string mode = Setting(settings, "Mode");

			if (File.Exists(path) == create)
			{
				throw new SqlCeException(create ? 25114 : 25046, String.Format("The database file {0} '{1}'.", create ? "already exists" : "cannot be found", path), null);
			}

			DbConnectionStringBuilder native = new DbConnectionStringBuilder();
			native["Data Source"] = path;
			native["Default Timeout"] = 1;
			native["Read Only"] = mode.Equals("Read Only", StringComparison.OrdinalIgnoreCase);

			SqliteConnection connection = new SqliteConnection(native.ConnectionString);
			try
			{
				string password = Setting(settings, "Password");
				if (password.Length > 0)
				{
					connection.SetPassword(password);
				}
				connection.Open();
				using (SqliteCommand command = connection.CreateCommand())
				{
					command.CommandText = create ? "PRAGMA user_version = 1"
						: mode.Equals("Exclusive", StringComparison.OrdinalIgnoreCase) ? "PRAGMA locking_mode = EXCLUSIVE; BEGIN EXCLUSIVE; COMMIT"
						: "SELECT COUNT(*) FROM sqlite_master";
					command.ExecuteNonQuery();
				}
				return connection;
			}
			catch (Exception ex)
			{
				connection.Dispose();
				throw SqlCeException.From(ex);
			}
		}
	}

	public sealed class SqlCeEngine : IDisposable
	{
		public string LocalConnectionString { get; set; }

		public void CreateDatabase()
		{
			SqlCeConnection.OpenNative(LocalConnectionString, true).Dispose();
		}

		/// <summary>
		/// Copies the database into the destination with the destination's password (none gives a
		/// plain file); a destination that names no file rewrites the source in place, one that
		/// exists is refused.
		/// </summary>
		public void Compact(string destConnectionString)
		{
			string source = SqlCeConnection.Setting(SqlCeConnection.Parse(LocalConnectionString), "Data Source");
			DbConnectionStringBuilder destination = SqlCeConnection.Parse(destConnectionString);
			string target = SqlCeConnection.Setting(destination, "Data Source");
			if (File.Exists(target))
			{
				throw new SqlCeException(25114, String.Format("The database file already exists '{0}'.", target), null);
			}
			string copy = (target.Length > 0 ? target : source) + ".compact";

			File.Delete(copy);
			try
			{
				using (SqliteConnection connection = SqlCeConnection.OpenNative(LocalConnectionString, false))
				using (SqliteCommand command = connection.CreateCommand())
				{
					command.CommandText = "ATTACH DATABASE @File AS compacted KEY @Key; SELECT sqlcipher_export('compacted'); DETACH DATABASE compacted";
					command.Parameters.Add(new SqliteParameter("@File", copy));
					command.Parameters.Add(new SqliteParameter("@Key", SqlCeConnection.Setting(destination, "Password")));
					command.ExecuteNonQuery();
				}
			}
			catch (SqlCeException ex) when (ex.NativeError == 25028)
			{
				throw new SqlCeException(25140, "The source database password is not valid.", ex);
			}
			catch (SqliteException ex)
			{
				throw SqlCeException.From(ex);
			}
			File.Copy(copy, target.Length > 0 ? target : source, true);
			File.Delete(copy);
		}

		public void Dispose()
		{
		}
	}

	public sealed class SqlCeException : DbException
	{
		internal SqlCeException(int nativeError, string message, Exception innerException, params string[] errorParameters)
			: base(message, innerException)
		{
			NativeError = nativeError;
			Errors = new SqlCeErrorCollection(new SqlCeError(nativeError, message, errorParameters));
		}

		public int NativeError { get; }

		public SqlCeErrorCollection Errors { get; }

		/// <summary>
		/// Gives SQLite's failures the native error numbers of SQL Server Compact: 25016 a
		/// duplicate key (the index name in ErrorParameters[1]), 25028 a wrong or missing
		/// password, 25035 a file locked by another connection, 25039 access denied.
		/// </summary>
		internal static Exception From(Exception ex)
		{
			SqliteException sqlite = ex as SqliteException;

			if (sqlite == null)
			{
				return ex is UnauthorizedAccessException ? new SqlCeException(25039, ex.Message, ex) : ex;
			}

			switch (sqlite.ErrorCode)
			{
				case SQLiteErrorCode.Constraint:
					Match unique = Regex.Match(ex.Message, "UNIQUE constraint failed: (?:index '([^']+)'|(.+))");
					if (unique.Success)
					{
						return new SqlCeException(25016, ex.Message, ex, String.Empty, unique.Groups[1].Success ? unique.Groups[1].Value : unique.Groups[2].Value.Trim(), String.Empty);
					}
					break;

				case SQLiteErrorCode.NotADatabase:
					return new SqlCeException(25028, "The database password is not valid or is missing.", ex);

				case SQLiteErrorCode.Busy:
				case SQLiteErrorCode.Locked:
					return new SqlCeException(25035, "The database file is in use by another connection.", ex);

				case SQLiteErrorCode.CantOpen:
				case SQLiteErrorCode.ReadOnly:
				case SQLiteErrorCode.Perm:
				case SQLiteErrorCode.Auth:
					return new SqlCeException(25039, "Access to the database file is not allowed.", ex);
			}
			return new SqlCeException(0, ex.Message, ex);
		}
	}

	public sealed class SqlCeErrorCollection
	{
		private readonly SqlCeError[] errors;

		internal SqlCeErrorCollection(params SqlCeError[] errors)
		{
			this.errors = errors;
		}

		public int Count => errors.Length;

		public SqlCeError this[int index] => errors[index];
	}

	public sealed class SqlCeError
	{
		internal SqlCeError(int nativeError, string message, string[] errorParameters)
		{
			NativeError = nativeError;
			Message = message;
			ErrorParameters = errorParameters;
		}

		public int NativeError { get; }

		public string Message { get; }

		public string[] ErrorParameters { get; }
	}
}
