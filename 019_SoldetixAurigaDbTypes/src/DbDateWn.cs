using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using Soldetix.Auriga.Bs.Core;

namespace Soldetix.Auriga.Db.Types
{
  //---------------------------------------------------------------------------

  /// <summary>
  /// Represents a <see cref="SqlDbType.DateTime"/> type.
  /// </summary>
  [DebuggerDisplay ("{_native?.ToString (\"yyyy-MM-dd\") ?? \"(null)\"}")]
  public readonly struct DbDateWn : IDbType,
                                   IComparable<DbDateWn>, IEquatable<DbDateWn>,
                                   IFormattable
  {
    /// <summary>
    /// Left at default, so it holds no date; default(DbDateWn) is also Null.
    /// </summary>
    public static readonly DbDateWn Null;

    ////////////////////////////////////////////////////////////////////////////////

    object IDbType.ValueDatabase => _native == null ? DBNull.Value : (object) _native.Value;
    SqlDbType IDbType.SqlDbType => SqlDbType.DateTime;
    bool IDbType.SupportsNull => true;

    public bool IsNull => _native == null;

    public bool IsNotNull => _native != null;

    /// <summary>
    /// Throws when the value is null, so callers must test IsNull first.
    /// </summary>
    public DateTime ValueNative {
      get
      {
        if (_native == null)
          throw Exceptions.NoNativeValue ();

        return _native.Value;
      }
    }

    /// <summary>
    /// Today at midnight, the same value as DbDate.Today.
    /// </summary>
    public static DbDateWn Today => new DbDateWn (DateTime.Today);

    //-------------------------------------------------------------------------

    private readonly DateTime? _native;

    //-------------------------------------------------------------------------

    private DbDateWn (DateTime initializer) => _native = initializer.Date;

    private DbDateWn (DateTime? initializer)
    {
      // Null stays null; a value is cut to its date part, so the midnight rule of DbDate holds
      // here too.
      _native = initializer.HasValue ? initializer.Value.Date : (DateTime?) null;
    }

    public static implicit operator DbDateWn (DateTime initializer) => new DbDateWn (initializer);
    /// <summary>
    /// A null DateTime? converts to Null without a check by the caller.
    /// </summary>
    public static implicit operator DbDateWn (DateTime? initializer) => new DbDateWn (initializer);

    public static implicit operator DbDateWn (DbDate initializer) => new DbDateWn (initializer.ValueNative);

    /// <summary>
    /// Explicit because the time of day is dropped; a DbTimeWn that is null becomes Null.
    /// </summary>
    public static explicit operator DbDateWn (DbTimeWn op) => op.IsNotNull ? new DbDateWn (op.ValueNative.Date) : Null;
    public static explicit operator DbDateWn (DbTime op) => new DbDateWn (op.ValueNative.Date);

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
    /// <see cref="DbDateWn"/>.
    /// </exception>
    public static DbDateWn FromObject (object obj)
    {
      // Accepts the nullable and non-null date and time wrappers and DateTime; time values lose
      // their time of day. DBNull and null give Null, and any other type throws.
      switch (obj)
      {
        case DbDateWn v:
          return v;

        case DbTimeWn v:
          return (DbDateWn) v;

        case DbDate v:
          return new DbDateWn (v.ValueNative);

        case DbTime v:
          return (DbDateWn) v;

        case DateTime v:
          return new DbDateWn (v);

        case DBNull _:
        case
        null:
          return Null;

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
    public static int operator - (DbDateWn op1, DbDateWn op2)
    {
      // A day count has no meaning with a missing date, so both operands must hold values. Adding
      // or subtracting days passes Null through instead.
      if (op1._native == null)
        throw Exceptions.NullOperand (nameof (op1));

      if (op2._native == null)
        throw Exceptions.NullOperand (nameof (op2));

      var result = op1.ValueNative - op2.ValueNative;
      // The result is whole days because both operands are at midnight: the 10th minus the 3rd
      // gives 7.
      return result.Days;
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
    public static DbDateWn operator + (DbDateWn op1, int op2) => op1._native == null
                                             ? Null
                                             : new DbDateWn (op1._native.Value.AddDays (op2));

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
    public static DbDateWn operator - (DbDateWn op1, int op2) => op1._native == null
                                             ? Null
                                             : new DbDateWn (op1._native.Value.AddDays (0 - op2));

    //-------------------------------------------------------------------------

    public static bool operator < (DbDateWn op1, DbDateWn op2)
    {
      // The ordering operators throw on Null instead of returning false; CompareTo is the way to
      // order values that may be null.
      if (op1._native == null)
        throw Exceptions.NullOperand (nameof (op1));
      if (op2._native == null)
        throw Exceptions.NullOperand (nameof (op2));
      return op1._native.Value < op2._native.Value;
    }

    public static bool operator <=(DbDateWn op1, DbDateWn op2)
    {
      if (op1._native == null)
        throw Exceptions.NullOperand (nameof (op1));
      if (op2._native == null)
        throw Exceptions.NullOperand (nameof (op2));
      return op1._native.Value <= op2._native.Value;
    }

    public static bool operator > (DbDateWn op1, DbDateWn op2)
    {
      if (op1._native == null)
        throw Exceptions.NullOperand (nameof (op1));
      if (op2._native == null)
        throw Exceptions.NullOperand (nameof (op2));
      return op1._native.Value > op2._native.Value;
    }

    public static bool operator >=(DbDateWn op1, DbDateWn op2)
    {
      if (op1._native == null)
        throw Exceptions.NullOperand (nameof (op1));
      if (op2._native == null)
        throw Exceptions.NullOperand (nameof (op2));
      return op1._native.Value >= op2._native.Value;
    }

    //---------

    public static bool operator == (DbDateWn op1, DbDateWn op2)
    {
      // Two Null values are equal and Null never equals a date, so Null == Null is true, unlike in
      // SQL.
      var left  = op1._native;
      var right = op2._native;

      /// We cannot negate the found result but have to check 
      /// all combinations manually!

      if (left.HasValue != right.HasValue)
        return false;

      if (!left.HasValue)
        return true;

      return left.Value == right.Value;
    }

    /// <summary>
    /// Must stay the exact opposite of ==, including the rule that two Null values are equal.
    /// </summary>
    public static bool operator != (DbDateWn op1, DbDateWn op2)
    {
      var left  = op1._native;
      var right = op2._native;

      /// We cannot negate the value found below,
      /// we have to check all combinations manually!

      if (left.HasValue != right.HasValue)
        return true;

      if (!left.HasValue)
        return false;

      return left.Value != right.Value;
    }

    /// <summary>
    /// Null hashes to 0 and equal dates hash alike, which keeps the hash consistent with ==.
    /// </summary>
    public override int GetHashCode () => _native.GetHashCode ();

    public override bool Equals (object op)
    {
      // Only another DbDateWn can be equal; a boxed DateTime or DbDate never is.
      return op is DbDateWn d ? this == d : false;
    }

    /// <summary>
    /// Null sorts before every date and two Null values compare as 0, so a sort puts Null first.
    /// Unlike &lt; and &gt;, this never throws.
    /// </summary>
    public int CompareTo ([AllowNull]DbDateWn op)
    {
      if (_native.HasValue && op._native.HasValue)
        return _native.Value.CompareTo (op._native.Value);

      if (!_native.HasValue && !op._native.HasValue)
        return 0;

      return IsNull ? -1 : 1;
    }

    /// <summary>
    /// Follows the same rules as ==, so a generic collection sees the same equality as the
    /// operators.
    /// </summary>
    public bool Equals ([AllowNull]DbDateWn other)
    {
      var left  = _native;
      var right = other._native;

      /// We cannot negate the found result but have to check 
      /// all combinations manually!

      if (left.HasValue != right.HasValue)
        return false;

      if (!left.HasValue)
        return true;

      return left.Value == right.Value;
    }


    /// <summary>
    /// Null gives an empty string in every overload, whatever the format.
    /// </summary>
    public string ToString (string format, IFormatProvider formatProvider)
      => (_native == null) ? string.Empty : _native.Value.ToString (format, formatProvider);

    public string ToString (string format)
      => (_native == null) ? string.Empty : _native.Value.ToString (format);

    public override string ToString ()
      => (_native == null) ? string.Empty : _native.Value.ToString ();

    //-------------------------------------------------------------------------

    public static DbDateWn Min (DbDateWn op1, DbDateWn op2) => op1._native == null
                                     ? throw CheckPoint.ParameterDataTypeIsNull (nameof (op1))
                                     : op2._native == null
                                       ? throw CheckPoint.ParameterDataTypeIsNull (nameof (op2))
                                       : op1._native.Value <= op2._native.Value
                                         ? op1
                                         : op2;

    /// <summary>
    /// Min and Max both throw on a Null operand and return op1 when the dates are equal.
    /// </summary>
    public static DbDateWn Max (DbDateWn op1, DbDateWn op2) => op1._native == null
                                     ? throw CheckPoint.ParameterDataTypeIsNull (nameof (op1))
                                     : op2._native == null
                                       ? throw CheckPoint.ParameterDataTypeIsNull (nameof (op2))
                                       : op1._native.Value >= op2._native.Value
                                         ? op1
                                         : op2;
  }
}
