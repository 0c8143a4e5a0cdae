/*
 * Wraps a nullable decimal as a database value in which a missing value stands for SQL NULL, and
 * reports it to IDbType consumers as SqlDbType.Decimal, with DBNull.Value in place of a null.
 * Values come in through implicit conversions from DbDecimal, decimal and decimal?, or through
 * FromObject for boxed values. The arithmetic operators propagate null, while AddEx and SubEx
 * treat null as zero. The ordering operators, Min and Max throw on a null operand, whereas ==,
 * Equals and CompareTo accept nulls. The default value of the struct is the Null instance.
 */
using System;
using System.Diagnostics;
using Soldetix.Auriga.Bs.Core;
using SqlDbType = System.Data.SqlDbType;

namespace Soldetix.Auriga.Db.Types
{
    [DebuggerDisplay ("{_native?.ToString (CultureInfo.InvariantCulture) ?? \"(null)\"}")]
    public readonly struct DbDecimalWn : IDbType, IComparable<DbDecimalWn>, IEquatable<DbDecimalWn>, IFormattable
    {
        /// <summary>
        /// Left uninitialised, so it is default(DbDecimalWn) with no value; any default-constructed
        /// instance compares equal to it.
        /// </summary>
        public static readonly DbDecimalWn Null;
        public static readonly DbDecimalWn Zero = new DbDecimalWn(Decimal.Zero);


        /// <summary>
        /// No value here means database NULL; every member branches on HasValue before reading it.
        /// </summary>
        private readonly decimal? _native;
        object IDbType.ValueDatabase => (object)_native ?? DBNull.Value;
        SqlDbType     IDbType.SqlDbType => SqlDbType.Decimal;
        bool          IDbType.SupportsNull => true;


        public bool IsNull => !_native.HasValue;

        public bool IsNotNull => _native.HasValue;

        /// <summary>
        /// Throws on Null instead of returning a default, so callers that may hold Null check
        /// IsNotNull first or use AddEx/SubEx.
        /// </summary>
        public decimal ValueNative => _native ?? throw Exceptions.NoNativeValue ();


        private DbDecimalWn (decimal initializer) { _native = initializer; }

        private DbDecimalWn (decimal? initializer) { _native = initializer; }


        public static implicit operator DbDecimalWn (DbDecimal initializer) => new DbDecimalWn (initializer.ValueNative);

        public static implicit operator DbDecimalWn (decimal initializer) => new DbDecimalWn (initializer);

        public static implicit operator DbDecimalWn (decimal? initializer) => new DbDecimalWn (initializer);


        /// <summary>
        /// The case order matters: null and DBNull must map to Null before obj.GetType() in the
        /// throw below, which would fail on a null reference. An int widens exactly, so 5 becomes
        /// 5m. Any unlisted type, such as long or double, throws InvalidTypeInitializer.
        /// </summary>
        public static DbDecimalWn FromObject (object obj)
        {
            switch (obj)
            {
                case DbDecimalWn native:  return native;
                case DbDecimal native:    return new DbDecimalWn (native.ValueNative);
                case decimal native:      return new DbDecimalWn (native);
                case int native:          return new DbDecimalWn (native);
                case DbInt native:        return new DbDecimalWn (native.ValueNative);
                // The guard is required because DbIntWn.ValueNative throws on a null instance; the
                // null variant falls through to the Null result below.
                case DbIntWn native when native.IsNotNull: return new DbDecimalWn (native.ValueNative);
                case DbIntWn native when native.IsNull:
                case DBNull _:
                case null: return Null;
            }

            throw Exceptions.InvalidTypeInitializer (obj.GetType());
        }


        /// <summary>
        /// Null in either operand gives Null, so 2.5 + Null is Null. Decimal addition still throws
        /// OverflowException when the sum leaves the decimal range.
        /// </summary>
        public static DbDecimalWn operator + (DbDecimalWn op1, DbDecimalWn op2)
        {
            if (op1._native is not { } op1Native)
                return Null;

            if (op2._native is not { } op2Native)
                return Null;

            return new DbDecimalWn (op1Native + op2Native);
        }

        public static DbDecimalWn operator - (DbDecimalWn op1, DbDecimalWn op2)
        {
            if (op1._native is not { } op1Native)
                return Null;

            if (op2._native is not { } op2Native)
                return Null;

            return new DbDecimalWn (op1Native - op2Native);
        }

        public static DbDecimalWn operator - (DbDecimalWn op)
        {
            // Negating Null stays Null; otherwise 1.5 becomes -1.5.
            if (!op._native.HasValue)
                return Null;

            return new DbDecimalWn (-op._native.Value);
        }


        /// <summary>
        /// Adds two instances, same as +, but NULL values are treated as zero.
        /// </summary>
        /// <param name="op1">First operand, NULL allowed.</param>
        /// <param name="op2">Second operand, NULL allowed.</param>
        /// <returns>Returns op1 + op2, where NULL operands cause a zero value.</returns>
        public static DbDecimalWn AddEx (DbDecimalWn op1, DbDecimalWn op2)
        {
            // GetValueOrDefault turns a missing value into 0, so AddEx(Null, 3) is 3. AddEx(Null,
            // Null) is a non-null 0, whereas Null + Null is Null.
            return new DbDecimalWn (op1._native.GetValueOrDefault() + op2._native.GetValueOrDefault());
        }


        /// <summary>
        /// Subtracts two instances, same as -, but NULL is allowed and treated as zero.
        /// </summary>
        /// <param name="op1">First operand, NULL allowed.</param>
        /// <param name="op2">Second operand, NULL allowed.</param>
        /// <returns>Returns op1 - op2, where NULL operands cause a zero value.</returns>
        public static DbDecimalWn SubEx (DbDecimalWn op1, DbDecimalWn op2)
        {
            // With null read as 0, SubEx(Null, 3) gives -3 and SubEx(3, Null) gives 3.
            return new DbDecimalWn (op1._native.GetValueOrDefault() - op2._native.GetValueOrDefault());
        }


        /// <summary>
        /// op1 is checked first, so when both operands are Null the exception names op1; this holds
        /// for all four ordering operators.
        /// </summary>
        public static bool operator < (DbDecimalWn op1, DbDecimalWn op2)
        {
            if (op1._native is not { } op1Native)
                throw Exceptions.NullOperand("op1");

            if (op2._native is not { } op2Native)
                throw Exceptions.NullOperand("op2");

            return op1Native < op2Native;
        }

        public static bool operator <= (DbDecimalWn op1, DbDecimalWn op2)
        {
            if (op1._native is not { } op1Native)
                throw Exceptions.NullOperand ("op1");

            if (op2._native is not { } op2Native)
                throw Exceptions.NullOperand ("op2");

            return op1Native <= op2Native;
        }

        public static bool operator > (DbDecimalWn op1, DbDecimalWn op2)
        {
            if (op1._native is not { } op1Native)
                throw Exceptions.NullOperand("op1");

            if (op2._native is not { } op2Native)
                throw Exceptions.NullOperand("op2");

            return op1Native > op2Native;
        }

        public static bool operator >= (DbDecimalWn op1, DbDecimalWn op2)
        {
            if (op1._native is not { } op1Native)
                throw Exceptions.NullOperand ("op1");

            if (op2._native is not { } op2Native)
                throw Exceptions.NullOperand ("op2");

            return op1Native >= op2Native;
        }

        /// <summary>
        /// Compares the nullable values, so two Nulls are equal and Null differs from Zero. Decimal
        /// equality ignores scale, so 1.0 == 1.00, and decimal hash codes agree for such values.
        /// </summary>
        public static bool operator == (DbDecimalWn op1, DbDecimalWn op2) { return op1._native == op2._native; }

        public static bool operator != (DbDecimalWn op1, DbDecimalWn op2) { return op1._native != op2._native; }


        public override int GetHashCode() { return _native.GetHashCode(); }

        public override bool Equals (object op) { return op is DbDecimalWn && (DbDecimalWn) op == this; }

        /// <summary>
        /// Null sorts before every value: CompareTo(5, Null) is 1, CompareTo(Null, 5) is -1, and
        /// two Nulls compare as 0.
        /// </summary>
        public int CompareTo (DbDecimalWn op)
        {
            if (_native.HasValue && op._native.HasValue)
                return _native.Value.CompareTo (op._native.Value);

            if (!_native.HasValue && !op._native.HasValue)
                return 0;

            if (!IsNull)
                return 1;

            return -1;
        }

        public bool Equals (DbDecimalWn other) { return _native == other._native; }

        /// <summary>
        /// Null formats as an empty string, not as the "(null)" shown by the debugger display.
        /// </summary>
        public string ToString (string format, IFormatProvider formatProvider) { return _native?.ToString (format, formatProvider) ?? string.Empty; }

        public string ToString (string format) { return _native?.ToString (format) ?? string.Empty; }

        public override string ToString() { return _native?.ToString() ?? string.Empty; }

        /// <summary>
        /// Throws through CheckPoint rather than Exceptions on a null operand. When the values are
        /// equal, op1 is returned.
        /// </summary>
        public static DbDecimalWn Min (DbDecimalWn op1, DbDecimalWn op2)
        {
            if (op1._native is not { } op1Native)
                throw CheckPoint.ParameterDataTypeIsNull ("op1");

            if (op2._native is not { } op2Native)
                throw CheckPoint.ParameterDataTypeIsNull ("op2");

            return op1Native <= op2Native ? op1 : op2;
        }

        public static DbDecimalWn Max (DbDecimalWn op1, DbDecimalWn op2)
        {
            if (op1._native is not { } op1Native)
                throw CheckPoint.ParameterDataTypeIsNull ("op1");

            if (op2._native is not { } op2Native)
                throw CheckPoint.ParameterDataTypeIsNull ("op2");

            return op1Native >= op2Native ? op1 : op2;
        }

        /// <summary>
        /// Rounds midpoints away from zero, so 2.345 rounded to 2 places is 2.35 and -2.345 is
        /// -2.35. Decimal.Round throws ArgumentOutOfRangeException when decimalPlaces lies outside
        /// 0 to 28.
        /// </summary>
        public DbDecimalWn Round (int decimalPlaces)
        {
            if (!_native.HasValue)
                return Null;

            return new DbDecimalWn (Decimal.Round (_native.Value, decimalPlaces, MidpointRounding.AwayFromZero));
        }
    }
}
