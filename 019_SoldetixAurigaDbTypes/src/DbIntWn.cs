/*
 * Wraps a nullable int as a database value in which a missing value means SQL NULL, reported as
 * SqlDbType.Int with DBNull.Value in place of a null. It is built by implicit conversion from
 * DbInt, int and int?, or by FromObject, which also narrows decimal inputs when they hold an exact
 * Int32 value. The +, - and unary operators, ++ and -- return Null when any operand is Null. AddEx
 * and SubEx read Null as 0. The ordering operators, Min and Max throw on Null, while ==, Equals
 * and CompareTo handle it.
 */
using System;
using System.Diagnostics;
using Soldetix.Auriga.Bs.Core;
using SqlDbType = System.Data.SqlDbType;

namespace Soldetix.Auriga.Db.Types
{
    [DebuggerDisplay ("{_native?.ToString () ?? \"(null)\"}")]
    public readonly struct DbIntWn : IDbType, IComparable<DbIntWn>, IEquatable<DbIntWn>, IFormattable
    {
        /// <summary>
        /// The default value, with no int stored; default(DbIntWn) equals it.
        /// </summary>
        public static readonly DbIntWn Null;
        public static readonly DbIntWn Zero = new DbIntWn (0);


        private readonly int? _native;
        object IDbType.ValueDatabase => (object)_native ?? DBNull.Value;
        SqlDbType     IDbType.SqlDbType => SqlDbType.Int;
        bool          IDbType.SupportsNull => true;


        public bool IsNull => !_native.HasValue;

        public bool IsNotNull => _native.HasValue;


        /// <summary>
        /// Throws NoNativeValue on Null, so every operator checks IsNotNull before reading this.
        /// </summary>
        public int ValueNative
        {
            get
            {
                if (!_native.HasValue)
                    throw Exceptions.NoNativeValue();

                return _native.Value;
            }
        }


        private DbIntWn (int initializer) { _native = initializer; }

        private DbIntWn (int? initializer) { _native = initializer; }


        /// <summary>
        /// DbInt always holds an int, so this conversion never produces Null.
        /// </summary>
        public static implicit operator DbIntWn (DbInt initializer) => new DbIntWn (initializer.ValueNative);

        public static implicit operator DbIntWn (int initializer) => new DbIntWn (initializer);

        public static implicit operator DbIntWn (int? initializer) => new DbIntWn (initializer);



        /// <summary>
        /// Null and DBNull are matched before the final throw, which calls obj.GetType() and would
        /// fail on a null reference. A decimal-based input goes through FromDecimal and can throw
        /// DecimalToIntFailed.
        /// </summary>
        public static DbIntWn FromObject (object obj)
        {
            switch (obj)
            {
                case DbIntWn     native: return native;
                case DbInt       native: return new DbIntWn (native.ValueNative);
                case int         native: return new DbIntWn (native);
                case decimal     native: return FromDecimal (native);
                case DbDecimal   native: return FromDecimal (native.ValueNative);
                // This guard keeps the code from calling DbDecimalWn.ValueNative, which throws on
                // a null instance; that null variant falls through to Null.
                case DbDecimalWn native when native.IsNotNull: return FromDecimal (native.ValueNative);
                case DbDecimalWn native when native.IsNull:
                case DBNull _:
                case null:               return Null;
            }

            throw Exceptions.InvalidTypeInitializer (obj.GetType());
        }


        /// <summary>
        /// 7.0m becomes 7, while 7.2m and 2147483648m both throw DecimalToIntFailed. The int result
        /// converts implicitly to DbIntWn.
        /// </summary>
        private static DbIntWn FromDecimal (decimal value)
        {
            var truncated = Decimal.Truncate (value);

            if (truncated != value)
                throw Exceptions.DecimalToIntFailed (value);

            if (truncated < Int32.MinValue || truncated > Int32.MaxValue)
                throw Exceptions.DecimalToIntFailed (value);

            return (int) truncated;
        }

        /// <summary>
        /// Either operand Null gives Null, so ValueNative is read only after both have been
        /// checked.
        /// </summary>
        public static DbIntWn operator + (DbIntWn op1, DbIntWn op2)
        {
            if (!op1.IsNotNull || !op2.IsNotNull)
                return Null;

            return new DbIntWn (op1.ValueNative + op2.ValueNative);
        }

        public static DbIntWn operator - (DbIntWn op1, DbIntWn op2)

        {
            if (!op1.IsNotNull || !op2.IsNotNull)
                return Null;

            return new DbIntWn (op1.ValueNative - op2.ValueNative);
        }

        /// <summary>
        /// ++ on Null stays Null and does not start counting from 0; -- behaves the same way.
        /// </summary>
        public static DbIntWn operator ++ (DbIntWn op1)
        {
            if (!op1.IsNotNull)
                return Null;

            return new DbIntWn (op1.ValueNative + 1);
        }

        public static DbIntWn operator -- (DbIntWn op1)

        {
            if (!op1.IsNotNull)
                return Null;

            return new DbIntWn (op1.ValueNative - 1);
        }

        /// <summary>
        /// Null stays Null; otherwise 4 becomes -4.
        /// </summary>
        public static DbIntWn operator - (DbIntWn op)
        {
            if (!op._native.HasValue)
                return Null;

            return new DbIntWn (-op._native.Value);
        }


        /// <summary>
        /// Adds two instances, same as +, but NULL values are treated as zero.
        /// </summary>
        /// <param name="op1">First operand, NULL allowed.</param>
        /// <param name="op2">Second operand, NULL allowed.</param>
        /// <returns>Returns op1 + op2, where NULL operands cause a zero value.</returns>
        public static DbIntWn AddEx (DbIntWn op1, DbIntWn op2)
        {
            // Unlike +, a missing operand counts as 0: AddEx(Null, 5) is 5, and AddEx(Null, Null)
            // is a non-null 0.
            return new DbIntWn (op1._native.GetValueOrDefault() + op2._native.GetValueOrDefault());
        }


        /// <summary>
        /// Subtracts two instances, same as -, but NULL is allowed and treated as zero.
        /// </summary>
        /// <param name="op1">First operand, NULL allowed.</param>
        /// <param name="op2">Second operand, NULL allowed.</param>
        /// <returns>Returns op1 - op2, where NULL operands cause a zero value.</returns>
        public static DbIntWn SubEx (DbIntWn op1, DbIntWn op2)
        {
            // SubEx(Null, 5) is -5, because op1 reads as 0.
            return new DbIntWn (op1._native.GetValueOrDefault() - op2._native.GetValueOrDefault());
        }


        /// <summary>
        /// op1 is checked before op2, so when both are Null the exception names op1; all four
        /// ordering operators follow this pattern.
        /// </summary>
        public static bool operator < (DbIntWn op1, DbIntWn op2)
        {
            if (op1._native is not { } op1Native)
                throw Exceptions.NullOperand("op1");

            if (op2._native is not { } op2Native)
                throw Exceptions.NullOperand("op2");

            return op1Native < op2Native;
        }

        public static bool operator <= (DbIntWn op1, DbIntWn op2)
        {
            if (op1._native is not { } op1Native)
                throw Exceptions.NullOperand("op1");

            if (op2._native is not { } op2Native)
                throw Exceptions.NullOperand("op2");

            return op1Native <= op2Native;
        }

        public static bool operator > (DbIntWn op1, DbIntWn op2)
        {
            if (op1._native is not { } op1Native)
                throw Exceptions.NullOperand("op1");

            if (op2._native is not { } op2Native)
                throw Exceptions.NullOperand("op2");

            return op1Native > op2Native;
        }

        public static bool operator >= (DbIntWn op1, DbIntWn op2)
        {
            if (op1._native is not { } op1Native)
                throw Exceptions.NullOperand("op1");

            if (op2._native is not { } op2Native)
                throw Exceptions.NullOperand("op2");

            return op1Native >= op2Native;
        }

        /// <summary>
        /// Two Nulls are equal, and Null is never equal to Zero.
        /// </summary>
        public static bool operator == (DbIntWn op1, DbIntWn op2) { return op1._native ==  op2._native; }

        public static bool operator != (DbIntWn op1, DbIntWn op2) { return op1._native != op2._native; }


        public override int GetHashCode() { return _native.GetHashCode(); }

        public override bool Equals (object op) { return op is DbIntWn && (DbIntWn) op == this; }

        /// <summary>
        /// Null sorts first: comparing 3 with Null gives 1, comparing Null with 3 gives -1, and two
        /// Nulls give 0.
        /// </summary>
        public int CompareTo (DbIntWn op)
        {
            if (_native.HasValue && op._native.HasValue)
                return _native.Value.CompareTo (op._native.Value);

            if (!_native.HasValue && !op._native.HasValue)
                return 0;

            if (!IsNull)
                return 1;

            return -1;
        }

        public bool Equals (DbIntWn other) { return _native == other._native; }

        /// <summary>
        /// Null formats as an empty string for each overload.
        /// </summary>
        public string ToString (string format, IFormatProvider formatProvider) { return _native?.ToString (format, formatProvider) ?? string.Empty; }

        public string ToString (string format) { return _native?.ToString (format) ?? string.Empty; }

        public override string ToString() { return _native?.ToString() ?? string.Empty; }


        /// <summary>
        /// Both operands must be non-null, or CheckPoint.ParameterDataTypeIsNull is thrown. On a
        /// tie, Min and Max return op1.
        /// </summary>
        public static DbIntWn Min (DbIntWn op1, DbIntWn op2)
        {
            if (op1._native is not { } op1Native)
                throw CheckPoint.ParameterDataTypeIsNull("op1");

            if (op2._native is not { } op2Native)
                throw CheckPoint.ParameterDataTypeIsNull("op2");

            return op1Native <= op2Native ? op1 : op2;
        }


        public static DbIntWn Max (DbIntWn op1, DbIntWn op2)
        {
            if (op1._native is not { } op1Native)
                throw CheckPoint.ParameterDataTypeIsNull("op1");

            if (op2._native is not { } op2Native)
                throw CheckPoint.ParameterDataTypeIsNull("op2");

            return op1Native >= op2Native ? op1 : op2;
        }
    }
}
