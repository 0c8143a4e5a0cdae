/*
 * Wraps a plain int as a database value that can never be NULL, reported as SqlDbType.Int with the
 * boxed int as its database value. FromObject accepts ints directly and accepts decimals only when
 * they hold an exact integer within the Int32 range. It rejects null and DBNull with
 * NullInitializer. Arithmetic, comparison and formatting delegate straight to the int in
 * ValueNative.
 */
using System;
using System.Diagnostics;
using SqlDbType = System.Data.SqlDbType;

namespace Soldetix.Auriga.Db.Types
{
    [DebuggerDisplay ("{ValueNative}")]
    public readonly struct DbInt : IDbType, IComparable<DbInt>, IEquatable<DbInt>, IFormattable
    {
        /// <summary>
        /// Left uninitialised, so ValueNative is 0.
        /// </summary>
        public static readonly DbInt Zero;


        object IDbType.ValueDatabase => ValueNative;

        SqlDbType IDbType.SqlDbType => SqlDbType.Int;

        bool IDbType.SupportsNull => false;

        public int ValueNative { get; }


        private DbInt (int initializer) { ValueNative = initializer; }


        public static implicit operator DbInt (int initializer) { return new DbInt (initializer); }


        /// <summary>
        /// DBNull and null throw, because this type has no null state; DbDecimalWn is not accepted
        /// at all and reaches InvalidTypeInitializer.
        /// </summary>
        public static DbInt FromObject (object obj)
        {
            switch (obj)
            {
                case DbInt native:     return native;
                case int native:       return new DbInt (native);
                case decimal native:   return FromDecimal (native);
                case DbDecimal native: return FromDecimal (native.ValueNative);
                case DBNull:
                case null:              throw Exceptions.NullInitializer();
            }

            throw Exceptions.InvalidTypeInitializer (obj.GetType());
        }

        /// <summary>
        /// Both checks have to pass: 3.0m yields 3, 3.5m fails because truncating changes it, and
        /// 3000000000m fails the range check. The int result converts implicitly to DbInt.
        /// </summary>
        private static DbInt FromDecimal (decimal value)
        {
            var truncated = Decimal.Truncate (value);

            if (truncated != value)
                throw Exceptions.DecimalToIntFailed (value);

            if (truncated < Int32.MinValue || truncated > Int32.MaxValue)
                throw Exceptions.DecimalToIntFailed (value);

            return (int) truncated;
        }


        public static DbInt operator + (DbInt op1, DbInt op2) { return new DbInt (op1.ValueNative + op2.ValueNative); }

        public static DbInt operator - (DbInt op1, DbInt op2) { return new DbInt (op1.ValueNative - op2.ValueNative); }

        public static DbInt operator - (DbInt op) { return new DbInt (-op.ValueNative); }

        /// <summary>
        /// Returns a new instance one greater, since the struct is readonly and cannot be changed
        /// in place.
        /// </summary>
        public static DbInt operator ++ (DbInt op1) { return new DbInt (op1.ValueNative + 1); }

        public static DbInt operator -- (DbInt op1) { return new DbInt (op1.ValueNative - 1); }


        public static bool operator < (DbInt op1, DbInt op2) { return op1.ValueNative < op2.ValueNative; }

        public static bool operator <= (DbInt op1, DbInt op2) { return op1.ValueNative <= op2.ValueNative; }

        public static bool operator > (DbInt op1, DbInt op2) { return op1.ValueNative > op2.ValueNative; }

        public static bool operator >= (DbInt op1, DbInt op2) { return op1.ValueNative >= op2.ValueNative; }

        public static bool operator == (DbInt op1, DbInt op2) { return op1.ValueNative == op2.ValueNative; }

        public static bool operator != (DbInt op1, DbInt op2) { return op1.ValueNative != op2.ValueNative; }


        public override int GetHashCode() { return ValueNative.GetHashCode(); }

        public override bool Equals (object op) { return op is DbInt int32 && int32 == this; }

        /// <summary>
        /// Orders by the int value, unlike the nullable types, which have a Null case to place.
        /// </summary>
        public int CompareTo (DbInt op) { return ValueNative.CompareTo (op.ValueNative); }

        public bool Equals (DbInt other) { return ValueNative == other.ValueNative; }


        public string ToString (string format, IFormatProvider formatProvider) { return ValueNative.ToString (format, formatProvider); }

        public string ToString (string format) { return ValueNative.ToString (format); }

        public override string ToString() { return ValueNative.ToString(); }


        /// <summary>
        /// On equal values Min and Max both return op1.
        /// </summary>
        public static DbInt Min (DbInt op1, DbInt op2) { return op1.ValueNative <= op2.ValueNative ? op1 : op2; }

        public static DbInt Max (DbInt op1, DbInt op2) { return op1.ValueNative >= op2.ValueNative ? op1 : op2; }
    }
}
