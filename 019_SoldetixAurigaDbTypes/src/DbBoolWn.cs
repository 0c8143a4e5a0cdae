using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Soldetix.Auriga.Db.Types
{
  //---------------------------------------------------------------------------

  /// <summary>
  /// Represents a <see cref="SqlDbType.Bit"/> type which can also be <see cref="DBNull"/>.
  /// </summary>
  [DebuggerDisplay ("{_native?.ToString () ?? \"(null)\"}")]
  public readonly struct DbBoolWn : IDbType
  {
    /// <summary>
    /// All three instances use the nullable constructor; Null holds no value and equals
    /// default(DbBoolWn).
    /// </summary>
    public static readonly DbBoolWn Null = new DbBoolWn (null);
    public static readonly DbBoolWn False = new DbBoolWn (initializer: false);
    public static readonly DbBoolWn True = new DbBoolWn (initializer: true);

    ////////////////////////////////////////////////////////////////////////////////

    public override string ToString ()
      => (_native == null) ? string.Empty : _native.Value.ToString ();

    //-------------------------------------------------------------------------

    object IDbType.ValueDatabase => _native == null ? DBNull.Value : (object) _native.Value;
    SqlDbType IDbType.SqlDbType => SqlDbType.Bit;
    bool IDbType.SupportsNull => true;

    /// <summary>
    /// A missing value counts as null; check this or IsNotNull before reading ValueNative.
    /// </summary>
    public bool IsNull => _native == null;

    public bool IsNotNull => _native != null;

    /// <summary>
    /// Throws when the value is null, so callers must test IsNull first.
    /// </summary>
    public bool ValueNative {
      get
      {
        if (_native == null)
          throw Exceptions.NoNativeValue ();

        return _native.Value;
      }
    }

    //-------------------------------------------------------------------------

    private readonly bool? _native;

    //-------------------------------------------------------------------------

    private DbBoolWn (bool? initializer) => _native = initializer;


    public static implicit operator DbBoolWn (bool initializer)
      => new DbBoolWn (initializer);

    /// <summary>
    /// A null bool? becomes Null, so nullable values convert without a check by the caller.
    /// </summary>
    public static implicit operator DbBoolWn (bool? initializer)
      => new DbBoolWn (initializer);

    public static implicit operator DbBoolWn (DbBool initializer)
      => new DbBoolWn (initializer.ValueNative);

    public static DbBoolWn FromObject (object initializer)
    {
      // Only DbBoolWn, DbBool and bool are accepted. DBNull and a null reference both give Null,
      // and any other type throws, including integers such as 0 or 1.
      switch (initializer)
      {
        case DbBoolWn v:
          return v;

        case DbBool v:
          return new DbBoolWn (v.ValueNative);

        case bool v:
          return new DbBoolWn (v);

        case DBNull _:
        case
        null:
          return Null;

        default:
          throw Exceptions.InvalidTypeInitializer (initializer.GetType ());
      }
    }

    //-------------------------------------------------------------------------

    /// <summary>
    /// Negates the predicate.
    /// </summary>
    /// <param name="op">
    /// The right side operand.
    /// </param>
    /// <returns> 
    /// <para>
    /// The logical negation of <paramref name="op"/>.
    /// </para>
    /// <para>
    /// If the operand is an SQL NULL value, then the returned value is also an SQL NULL value.
    /// </para>
    /// </returns>
    /// <remarks>
    /// <para>
    /// This operator does not really negate the predicate - e.g. if the operand
    /// stands for "less" the result is not "greater or equal". This operator 
    /// negates only the logical value of a predicate and therefore has the same 
    /// meaning as the SQL NOT(). For a predicate the following conditions always
    /// are true:
    /// </para>
    /// <para>
    /// P(x) || ( P(x) == false) is always true.
    /// </para>
    /// <para>
    /// P(x) &amp;&amp; ( P(x) == true) is always true.
    /// </para>
    /// </remarks>
    public static DbBoolWn operator !(DbBoolWn op) => (op._native == null) ? Null : (op._native.Value == true) ? False : True;

    //-------------------------------------------------------------------------

    public static bool operator == (DbBoolWn op1, DbBoolWn op2) => op1._native == op2._native;
    /// <summary>
    /// This is lifted nullable comparison: two Null values are equal and Null never equals True or
    /// False. In SQL, NULL = NULL is unknown.
    /// </summary>
    public static bool operator != (DbBoolWn op1, DbBoolWn op2) => op1._native != op2._native;

    /// <summary>
    /// Null hashes to 0, which keeps the hash consistent with ==.
    /// </summary>
    public override int GetHashCode () => _native.GetHashCode ();

    public override bool Equals (object op)
    {
      // Only another DbBoolWn can be equal; a boxed bool never is.
      switch (op)
      {
        case DbBoolWn d:
          return this == d;

        default:
          return false;
      }
    }
  }

  //---------------------------------------------------------------------------
}
