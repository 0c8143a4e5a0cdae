/*
 * Wraps a decimal that can never be a database null and hands it to the database layer through
 * IDbType as a Decimal column value. FromObject turns boxed values into the wrapper and throws on
 * null or DBNull. Arithmetic, comparison, equality, hashing, rounding and formatting all pass
 * through to the wrapped decimal and return new instances.
 */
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
  /// Represents a <see cref="SqlDbType.Decimal"/> type which cannot be <see cref="DBNull"/>.
  /// </summary>
  [DebuggerDisplay ("{ValueNative}")]
  public readonly struct DbDecimal : IDbType,
                                    IComparable<DbDecimal>, IEquatable<DbDecimal>,
                                    IFormattable
  {
    /// <summary>
    /// Zero is never assigned, so it is the default struct, whose ValueNative is 0m.
    /// </summary>
    [SuppressMessage ("Usage", "CA2211:Non-constant fields should not be visible", Justification = "No. This is the decimal zero.")]
    public static readonly
    DbDecimal Zero;

    ////////////////////////////////////////////////////////////////////////////////

    object IDbType.ValueDatabase => ValueNative;
    SqlDbType IDbType.SqlDbType => SqlDbType.Decimal;
    /// <summary>
    /// ValueDatabase always returns the boxed decimal and never DBNull.Value, so this stays false.
    /// </summary>
    bool IDbType.SupportsNull => false;

    public decimal ValueNative { get; }

    //-------------------------------------------------------------------------

    private DbDecimal (decimal initializer) => ValueNative = initializer;

    public static implicit operator DbDecimal (decimal initializer) => new DbDecimal (initializer);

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
    /// <see cref="DbDecimal"/>.
    /// </exception>
    public static DbDecimal FromObject (object obj)
    {
      // Cases are tried in order, so null and DBNull are caught before default; obj therefore
      // cannot be null when default calls GetType.
      switch (obj)
      {
        case DbDecimal v:
          return v;

        case decimal v:
          return new DbDecimal (v);

        case int v:
          // An int converts to decimal exactly, e.g. 42 becomes 42m.
          return new DbDecimal ((decimal) v);

        case DbInt v:
          return new DbDecimal ((decimal) v.ValueNative);

        case DBNull _:
        case
        null:
          throw Exceptions.NullInitializer ();

        default:
          throw Exceptions.InvalidTypeInitializer (obj.GetType ());
      }
    }

    //-------------------------------------------------------------------------

    public static DbDecimal operator + (DbDecimal op1, DbDecimal op2) => new DbDecimal (op1.ValueNative + op2.ValueNative);
    /// <summary>
    /// Decimal arithmetic throws OverflowException when a result leaves the decimal range, so + and
    /// - can throw for values near decimal.MaxValue.
    /// </summary>
    public static DbDecimal operator - (DbDecimal op1, DbDecimal op2) => new DbDecimal (op1.ValueNative - op2.ValueNative);
    /// <summary>
    /// Negation is computed as 0 minus the value, e.g. 2.5m becomes -2.5m.
    /// </summary>
    public static DbDecimal operator - (DbDecimal op) => new DbDecimal (0 - op.ValueNative);

    //---------

    public static bool operator < (DbDecimal op1, DbDecimal op2) => op1.ValueNative < op2.ValueNative;
    public static bool operator <=(DbDecimal op1, DbDecimal op2) => op1.ValueNative <= op2.ValueNative;

    public static bool operator > (DbDecimal op1, DbDecimal op2) => op1.ValueNative > op2.ValueNative;
    public static bool operator >=(DbDecimal op1, DbDecimal op2) => op1.ValueNative >= op2.ValueNative;

    /// <summary>
    /// Compares numeric value and ignores scale, so 1.0m == 1.00m is true.
    /// </summary>
    public static bool operator == (DbDecimal op1, DbDecimal op2) => op1.ValueNative == op2.ValueNative;
    public static bool operator != (DbDecimal op1, DbDecimal op2) => op1.ValueNative != op2.ValueNative;

    /// <summary>
    /// Decimal hashing agrees with numeric equality, so 1.0m and 1.00m hash alike, as == requires.
    /// </summary>
    public override int GetHashCode () => ValueNative.GetHashCode ();

    public override bool Equals (object op)
    {
      switch (op)
      {
        case DbDecimal d:
          return this == d;

        default:
          return false;
      }
    }

    public int CompareTo (DbDecimal op) => ValueNative.CompareTo (op.ValueNative);

    /// <summary>
    /// Delegates to == so both Equals overloads and GetHashCode agree.
    /// </summary>
    public bool Equals ([AllowNull]DbDecimal other) => this == other;


    public string ToString (string format, IFormatProvider formatProvider) => ValueNative.ToString (format, formatProvider);
    public string ToString (string format) => ValueNative.ToString (format);
    /// <summary>
    /// Uses the current culture, so 1234.5m can print as "1234,5" where the comma is the decimal
    /// separator.
    /// </summary>
    public override string ToString () => ValueNative.ToString (CultureInfo.CurrentCulture);

    //-------------------------------------------------------------------------

    public static DbDecimal Min (DbDecimal op1, DbDecimal op2) => op1.ValueNative <= op2.ValueNative ? op1 : op2;
    /// <summary>
    /// On a tie Min and Max return op1, e.g. Max(1.0m, 1.00m) returns the first and keeps its
    /// scale.
    /// </summary>
    public static DbDecimal Max (DbDecimal op1, DbDecimal op2) => op1.ValueNative >= op2.ValueNative ? op1 : op2;

    /// <summary>
    /// Midpoints round away from zero: 2.345m to two places gives 2.35m and -2.345m gives -2.35m,
    /// where decimal.Round's default would give 2.34m.
    /// </summary>
    public DbDecimal Round (int decimalPlaces) => new DbDecimal (decimal.Round (ValueNative, decimalPlaces, MidpointRounding.AwayFromZero));
  }

  //---------------------------------------------------------------------------
}
