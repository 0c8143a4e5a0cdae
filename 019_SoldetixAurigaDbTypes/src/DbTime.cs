/*
 * Wraps a DateTime as a non-nullable database value of SqlDbType.DateTime. Every instance,
 * including Now and the results of adding or subtracting a TimeSpan, passes through the private
 * constructor, which stores the input only after RoundToSeconds. Comparisons, equality and hashing
 * all work on that stored value. FromObject accepts DbTime, DbDate and DateTime, and throws
 * NullInitializer for null or DBNull.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Soldetix.Auriga.Bs.Core.Extensions;
using SqlDbType = System.Data.SqlDbType;

namespace Soldetix.Auriga.Db.Types
{
    [DebuggerDisplay ("{ValueNative:yyyy-MM-dd HH:mm:ss}")]
    public readonly struct DbTime : IDbType, IComparable<DbTime>, IEquatable<DbTime>, IFormattable
    {
        object IDbType.ValueDatabase  => ValueNative;
        SqlDbType IDbType.SqlDbType   => SqlDbType.DateTime;
        bool      IDbType.SupportsNull => false;

        public DateTime ValueNative { get; }

        /// <summary>
        /// Reads the local clock on each access, and the value goes through the same RoundToSeconds
        /// step as every other instance.
        /// </summary>
        public static DbTime Now => new DbTime (DateTime.Now);

        public DbDate Date          => (DbDate) ValueNative.Date;
        public TimeSpan      TimeOfDay => ValueNative.TimeOfDay;


        /// <summary>
        /// This is the only place ValueNative is set, so the RoundToSeconds result is what all
        /// operators and conversions see.
        /// </summary>
        private DbTime (DateTime initializer) { ValueNative = initializer.RoundToSeconds(); }


        public static implicit operator DbTime (DateTime initializer) => new DbTime (initializer);

        public static explicit operator DbTime (DbDate initializer) => new DbTime (initializer.ValueNative);


        public static DbTime FromObject (object obj)
        {
            switch (obj)
            {
                case DbTime native: return native;
                // A DbDate goes through the explicit conversion below, which rebuilds the value
                // from the DbDate's ValueNative.
                case DbDate native: return (DbTime) native;
                case DateTime native: return new DbTime (native);
                case DBNull _:
                case null:            throw Exceptions.NullInitializer();
            }

            throw Exceptions.InvalidTypeInitializer (obj.GetType());
        }


        /// <summary>
        /// The difference of two stored values is returned as a TimeSpan without being wrapped
        /// again. Adding or subtracting a TimeSpan instead builds a new DbTime through the
        /// constructor.
        /// </summary>
        public static TimeSpan operator - (DbTime op1, DbTime op2) { return op1.ValueNative - op2.ValueNative; }

        public static DbTime operator + (DbTime op1, TimeSpan op2) { return new DbTime (op1.ValueNative + op2); }

        public static DbTime operator - (DbTime op1, TimeSpan op2) { return new DbTime (op1.ValueNative - op2); }


        public static bool operator < (DbTime op1, DbTime op2) { return op1.ValueNative < op2.ValueNative; }

        public static bool operator <= (DbTime op1, DbTime op2) { return op1.ValueNative <= op2.ValueNative; }

        public static bool operator > (DbTime op1, DbTime op2) { return op1.ValueNative > op2.ValueNative; }

        public static bool operator >= (DbTime op1, DbTime op2) { return op1.ValueNative >= op2.ValueNative; }

        /// <summary>
        /// DateTime equality compares ticks only, so two values that differ only in DateTimeKind
        /// are equal.
        /// </summary>
        public static bool operator == (DbTime op1, DbTime op2) { return op1.ValueNative == op2.ValueNative; }

        public static bool operator != (DbTime op1, DbTime op2) { return op1.ValueNative != op2.ValueNative; }


        public override int GetHashCode() { return ValueNative.GetHashCode(); }

        public override bool Equals (object op) { return op is DbTime dbTime && dbTime == this; }

        public int CompareTo (DbTime op) { return ValueNative.CompareTo (op.ValueNative); }

        public bool Equals (DbTime other) { return ValueNative == other.ValueNative; }


        public string ToString (string format, IFormatProvider formatProvider) { return ValueNative.ToString (format, formatProvider); }

        public string ToString (string format) { return ValueNative.ToString (format); }

        /// <summary>
        /// The format depends on the calling thread's current culture, whereas the format overloads
        /// above use whatever the caller passes.
        /// </summary>
        public override string ToString() { return ValueNative.ToString (Thread.CurrentThread.CurrentCulture); }


        /// <summary>
        /// On equal times Min and Max both return op1.
        /// </summary>
        public static DbTime Min (DbTime op1, DbTime op2) { return op1.ValueNative <= op2.ValueNative ? op1 : op2; }

        public static DbTime Max (DbTime op1, DbTime op2) { return op1.ValueNative >= op2.ValueNative ? op1 : op2; }
    }
}
