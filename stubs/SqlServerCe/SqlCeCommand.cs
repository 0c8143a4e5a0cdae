// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which can't be had here: the
// command and its parameters. Each execution runs the text on SQLite, translating only the parts
// of SQL Server Compact's dialect that the project's texts use.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeCommand : DbCommand
	{
		private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

		public override string CommandText { get; set; }

		public override int CommandTimeout { get; set; }

		/// <summary>
		/// CommandType is stored but never read, so the text always runs as SQL, whereas SQL Server
		/// Compact opens a table by name under TableDirect.
		/// </summary>
		public override CommandType CommandType { get; set; }

		public override bool DesignTimeVisible { get; set; }

		public override UpdateRowSource UpdatedRowSource { get; set; }

		protected override DbConnection DbConnection { get; set; }

		protected override DbParameterCollection DbParameterCollection => parameters;

		protected override DbTransaction DbTransaction { get; set; }

		public override void Cancel()
		{
		}

		public override void Prepare()
		{
		}

		protected override DbParameter CreateDbParameter()
		{
			return new SqlCeParameter();
		}

		public override int ExecuteNonQuery()
		{
			using (SqliteCommand native = MakeNative())
			{
				return Run(native.ExecuteNonQuery);
			}
		}

		public override object ExecuteScalar()
		{
			using (SqliteCommand native = MakeNative())
			{
				return SqlCeDataReader.Coerce(Run(native.ExecuteScalar), null);
			}
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			SqliteCommand native = MakeNative();
			try
			{
				return new SqlCeDataReader(Run(() => native.ExecuteReader(behavior)), native);
			}
			catch
			{
				native.Dispose();
				throw;
			}
		}

		private SqliteCommand MakeNative()
		{
			SqliteConnection connection = (Connection as SqlCeConnection)?.Native;
			if (connection == null)
			{
				throw new InvalidOperationException("The connection is not open.");
			}

			SqliteCommand native = connection.CreateCommand();
			native.CommandText = Translate(CommandText);
			native.Transaction = (Transaction as SqlCeTransaction)?.Native;
			foreach (SqlCeParameter parameter in parameters)
			{
				// Only each parameter's name and value reach SQLite; SqlDbType, DbType and Size
				// are kept but not read, whereas SQL Server Compact types the parameter by them.
				native.Parameters.Add(new SqliteParameter(parameter.ParameterName, parameter.Value ?? DBNull.Value));
			}
			return native;
		}

		private static T Run<T>(Func<T> execute)
		{
			try
			{
				return execute();
			}
			catch (SqliteException ex)
			{
				throw SqlCeException.From(ex);
			}
		}

		private static readonly Regex TableDefinition = new Regex(@"^\s*(CREATE|ALTER)\s+TABLE\b", RegexOptions.IgnoreCase);
		private static readonly Regex Identity = new Regex(@"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)([^,]*?\bPRIMARY\s+KEY)", RegexOptions.IgnoreCase);
		private static readonly Regex TextType = new Regex(@"\b(nvarchar\s*\(\s*\d+\s*\)|ntext)", RegexOptions.IgnoreCase);
		private static readonly Regex UniqueIndex = new Regex(@"^(\s*CREATE\s+UNIQUE\s+INDEX\s+\S+\s+ON\s+\S+\s*\()(.*)\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

		/// <summary>
		/// @@IDENTITY, @@DBTS (a fresh 8-byte value each time), IDENTITY columns, text compared
		/// without case, and unique indexes in which NULLs are equal, as in SQL Server Compact.
		/// </summary>
		internal static string Translate(string text)
		{
			text = Regex.Replace(text, "@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
			// In SQL Server Compact @@DBTS gives the database's last rowversion value, which grows
			// with each change; here each evaluation gives an unrelated random value that cannot
			// be compared for order.
			text = Regex.Replace(text, "@@DBTS", "randomblob(8)", RegexOptions.IgnoreCase);

			if (TableDefinition.IsMatch(text))
			{
				text = Identity.Replace(text, "INTEGER$1 AUTOINCREMENT");
				text = TextType.Replace(text, "$1 COLLATE NOCASE");
			}

			Match index = UniqueIndex.Match(text);
			if (index.Success)
			{
				text = index.Groups[1].Value + String.Join(", ", index.Groups[2].Value.Split(',').Select(column => "IFNULL(" + column.Trim() + ", '') COLLATE NOCASE")) + ")";
			}
			return text;
		}
	}

	public sealed class SqlCeParameter : DbParameter
	{
		public SqlDbType SqlDbType { get; set; }

		public override DbType DbType { get; set; }

		public override ParameterDirection Direction { get; set; }

		public override bool IsNullable { get; set; }

		public override string ParameterName { get; set; }

		public override int Size { get; set; }

		public override string SourceColumn { get; set; }

		public override bool SourceColumnNullMapping { get; set; }

		public override DataRowVersion SourceVersion { get; set; }

		public override object Value { get; set; }

		public override void ResetDbType()
		{
		}
	}

	public sealed class SqlCeParameterCollection : DbParameterCollection
	{
		private readonly List<SqlCeParameter> items = new List<SqlCeParameter>();

		public override int Count => items.Count;

		public override object SyncRoot => items;

		public override bool IsFixedSize => false;

		public override bool IsReadOnly => false;

		public override bool IsSynchronized => false;

		public override int Add(object value)
		{
			items.Add((SqlCeParameter)value);
			return items.Count - 1;
		}

		public override void AddRange(Array values)
		{
			foreach (object value in values)
			{
				Add(value);
			}
		}

		public override void Clear() => items.Clear();

		public override bool Contains(object value) => items.Contains(value);

		public override bool Contains(string value) => IndexOf(value) >= 0;

		public override void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);

		public override IEnumerator GetEnumerator() => items.GetEnumerator();

		public override int IndexOf(object value) => items.IndexOf((SqlCeParameter)value);

		public override int IndexOf(string parameterName) => items.FindIndex(p => String.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));

		public override void Insert(int index, object value) => items.Insert(index, (SqlCeParameter)value);

		public override void Remove(object value) => items.Remove((SqlCeParameter)value);

		public override void RemoveAt(int index) => items.RemoveAt(index);

		public override void RemoveAt(string parameterName) => items.RemoveAt(IndexOf(parameterName));

		protected override DbParameter GetParameter(int index) => items[index];

		protected override DbParameter GetParameter(string parameterName) => items[IndexOf(parameterName)];

		protected override void SetParameter(int index, DbParameter value) => items[index] = (SqlCeParameter)value;

		protected override void SetParameter(string parameterName, DbParameter value) => items[IndexOf(parameterName)] = (SqlCeParameter)value;
	}
}
