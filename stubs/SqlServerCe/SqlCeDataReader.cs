// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which can't be had here: the reader
// and the transaction over SQLite's. Values come back in the .NET types SQL Server Compact gives
// (int, decimal, DateTime) where SQLite would give Int64, Double or text.
using System.Collections;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeDataReader : DbDataReader
	{
		private readonly SqliteDataReader native;
		private readonly SqliteCommand command;

		internal SqlCeDataReader(SqliteDataReader native, SqliteCommand command)
		{
			this.native = native;
			this.command = command;
		}

		private static readonly Regex DateText = new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}(\.\d+)?$");

		/// <summary>
		/// A value without a declared type (an expression such as COUNT or MAX) is typed by its
		/// content: whole numbers as int, reals as decimal, date text as DateTime.
		/// </summary>
		internal static object Coerce(object value, string declaredType)
		{
			// Any Int64 within the Int32 range comes back as int, even from a bigint column, and
			// any double comes back as decimal; SQL Server Compact gives long for bigint and
			// double for float columns.
			if (value is long && (long)value >= Int32.MinValue && (long)value <= Int32.MaxValue)
			{
				return (int)(long)value;
			}
			if (value is double)
			{
				return (decimal)(double)value;
			}
			string text = value as string;
			if (text != null && String.IsNullOrEmpty(declaredType) && DateText.IsMatch(text))
			{
				return DateTime.Parse(text, CultureInfo.InvariantCulture);
			}
			return value;
		}

		public override object GetValue(int ordinal) => Coerce(native.GetValue(ordinal), native.GetDataTypeName(ordinal));

		public override object this[int ordinal] => GetValue(ordinal);

		public override object this[string name] => GetValue(GetOrdinal(name));

		public override int GetValues(object[] values)
		{
			int count = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < count; i++)
			{
				values[i] = GetValue(i);
			}
			return count;
		}

		public override int Depth => native.Depth;

		public override int FieldCount => native.FieldCount;

		public override bool HasRows => native.HasRows;

		public override bool IsClosed => native.IsClosed;

		public override int RecordsAffected => native.RecordsAffected;

		public override bool Read() => native.Read();

		public override bool NextResult() => native.NextResult();

		public override string GetName(int ordinal) => native.GetName(ordinal);

		public override int GetOrdinal(string name) => native.GetOrdinal(name);

		public override string GetDataTypeName(int ordinal) => native.GetDataTypeName(ordinal);

		/// <summary>
		/// The type is that of the current row's value, so it needs a row to have been read and
		/// gives DBNull for a null value; SQL Server Compact reports the column's declared type
		/// without reading a row.
		/// </summary>
		public override Type GetFieldType(int ordinal) => GetValue(ordinal).GetType();

		public override bool IsDBNull(int ordinal) => native.IsDBNull(ordinal);

		public override bool GetBoolean(int ordinal) => Convert.ToBoolean(GetValue(ordinal));

		public override byte GetByte(int ordinal) => Convert.ToByte(GetValue(ordinal));

		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => native.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);

		public override char GetChar(int ordinal) => Convert.ToChar(GetValue(ordinal));

		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => native.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);

		public override DateTime GetDateTime(int ordinal) => Convert.ToDateTime(GetValue(ordinal));

		public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(GetValue(ordinal));

		public override double GetDouble(int ordinal) => Convert.ToDouble(GetValue(ordinal));

		public override float GetFloat(int ordinal) => Convert.ToSingle(GetValue(ordinal));

		public override Guid GetGuid(int ordinal) => native.GetGuid(ordinal);

		public override short GetInt16(int ordinal) => Convert.ToInt16(GetValue(ordinal));

		public override int GetInt32(int ordinal) => Convert.ToInt32(GetValue(ordinal));

		public override long GetInt64(int ordinal) => Convert.ToInt64(GetValue(ordinal));

		public override string GetString(int ordinal) => Convert.ToString(GetValue(ordinal));

		public override IEnumerator GetEnumerator() => new DbEnumerator(this);

		public override void Close()
		{
			native.Close();
			command.Dispose();
		}
	}

	public sealed class SqlCeTransaction : DbTransaction
	{
		private readonly SqlCeConnection connection;

		internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction native)
		{
			this.connection = connection;
			Native = native;
		}

		internal SqliteTransaction Native { get; }

		protected override DbConnection DbConnection => connection;

		public override IsolationLevel IsolationLevel => Native.IsolationLevel;

		public override void Commit() => Native.Commit();

		public override void Rollback() => Native.Rollback();

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Native.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
