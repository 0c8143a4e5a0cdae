using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Soldetix.Auriga.Db.Types
{
  //---------------------------------------------------------------------------

  /// <summary>
  /// Represents a <see cref="SqlDbType.DateTime"/> type which cannot be <see cref="DBNull"/>.
  /// </summary>
  [DebuggerDisplay ("{ValueNative:yyyy-MM-dd}")]
  [SuppressMessage ("Design", "CA1065:Throw exception from property", Justification = "Yes, but intended.")]
  public readonly struct DbDate : IDbType,
                                 IComparable<DbDate>, IEquatable<DbDate>,
                                 IFormattable
  {
    /// <summary>
    /// This is never DBNull because the type has no null state.
    /// </summary>
    object IDbType.ValueDatabase => ValueNative;
    SqlDbType IDbType.SqlDbType => SqlDbType.DateTime;
    bool IDbType.SupportsNull => false;

    /// <summary>
    /// Always midnight, because the constructor keeps only the date part: a value at 18:30 becomes
    /// 00:00 of that day. default(DbDate) holds DateTime.MinValue.
    /// </summary>
    public DateTime ValueNative { get; }
    public static DbDate Today => new DbDate (DateTime.Today);

    //-------------------------------------------------------------------------

    private DbDate (DateTime initializer) => ValueNative = initializer.Date;

    /// <summary>
    /// The time of day is dropped, so two DateTime values on the same day convert to equal DbDate
    /// values.
    /// </summary>
    public static implicit operator DbDate (DateTime initializer)
      => new DbDate (initializer);

    /// <summary>
    /// Creates a new instance from the supplied parameter.
    /// </summary>
    /// <remarks>
    /// This method is primary used when de-serializing array-types contructed
    /// by the ado.net-managed-provider. Due to performance reasons these arrays
    /// do not contain the native types, but a wrapper - see also ADO.NET 2.0, Pro
    /// Ado.NET.
    /// </remarks>
    /// <param name="obj">
    /// The initializer.
    /// </param>
    /// <exception cref="InvalidCastException">
    /// The type <paramref name="obj"/> cannot be converted into a
    /// <see cref="DbDate"/>.
    /// </exception>
    public static DbDate FromObject (object obj)
    {
      switch (obj)
      {
        case DbDate v:
          return v;

        case DbTime v:
          return v.Date;

        case DateTime v:
          return new DbDate (v);

        // Null and DBNull throw instead of giving a value, because this type has no null state;
        // DbDateWn handles nullable columns.
        case DBNull _:
        case
        null:
          throw Exceptions.NullInitializer ();

        default:
          throw Exceptions.InvalidTypeInitializer (obj.GetType ());
      }
    }

    //-------------------------------------------------------------------------

    /// <summary>
    /// Calculates the amount in days between two dates..
    /// </summary>
    /// <param name="op1">
    /// The left hand operand.
    /// </param>
    /// <param name="op2">
    /// The right hand operand
    /// </param>
    /// <returns> 
    /// The amount in days.
    /// </returns>
    public static int operator - (DbDate op1, DbDate op2)
    {
      // Both operands are at midnight, so the TimeSpan is a whole number of days and Days loses
      // nothing. A later op1 gives a positive result: the 10th minus the 3rd gives 7.
      return (op1.ValueNative - op2.ValueNative).Days;
    }

    /// <summary>
    /// Adds to the date a number of days.
    /// </summary>
    /// <param name="op1">
    /// The left operand.
    /// </param>
    /// <param name="op2">
    /// The operand to add.
    /// </param>
    /// <returns> 
    /// The calculated date.
    /// </returns>
    public static DbDate operator + (DbDate op1, int op2) => new DbDate (op1.ValueNative.AddDays (op2));

    /// <summary>
    /// Subtracts from the date a number of days.
    /// </summary>
    /// <param name="op1">
    /// The left operand.
    /// </param>
    /// <param name="op2">
    /// The operand to subtract.
    /// </param>
    /// <returns> 
    /// The calculated date.
    /// </returns>
    public static DbDate operator - (DbDate op1, int op2) => new DbDate (op1.ValueNative.AddDays (0 - op2));

    //-------------------------------------------------------------------------

    public static bool operator < (DbDate op1, DbDate op2) => op1.ValueNative < op2.ValueNative;
    public static bool operator <=(DbDate op1, DbDate op2) => op1.ValueNative <= op2.ValueNative;

    public static bool operator > (DbDate op1, DbDate op2) => op1.ValueNative > op2.ValueNative;
    public static bool operator >=(DbDate op1, DbDate op2) => op1.ValueNative >= op2.ValueNative;

    public static bool operator == (DbDate op1, DbDate op2) => op1.ValueNative == op2.ValueNative;
    public static bool operator != (DbDate op1, DbDate op2) => op1.ValueNative != op2.ValueNative;

    /// <summary>
    /// Equal dates carry equal ticks, so this stays consistent with ==.
    /// </summary>
    public override int GetHashCode () => ValueNative.GetHashCode ();
    public override bool Equals (object op)
    {
      switch (op)
      {
        case DbDate d:
          return this == d;

        default:
          return false;
      }
    }

    public int CompareTo (DbDate op) => ValueNative.CompareTo (op.ValueNative);

    public bool Equals ([AllowNull]DbDate other) => this.ValueNative == other.ValueNative;


    public string ToString (string format, IFormatProvider formatProvider) => ValueNative.ToString (format, formatProvider);
    public string ToString (string format) => ValueNative.ToString (format);
    /// <summary>
    /// Formats with the current culture and includes the midnight time part, so the text differs
    /// between machines.
    /// </summary>
    public override string ToString () => ValueNative.ToString (CultureInfo.CurrentCulture);

    //-------------------------------------------------------------------------

    public static DbDate Min (DbDate op1, DbDate op2) => op1.ValueNative <= op2.ValueNative ? op1 : op2;
    /// <summary>
    /// Like Min, this returns op1 when both dates are equal.
    /// </summary>
    public static DbDate Max (DbDate op1, DbDate op2) => op1.ValueNative >= op2.ValueNative ? op1 : op2;
  }

  //---------------------------------------------------------------------------
}
