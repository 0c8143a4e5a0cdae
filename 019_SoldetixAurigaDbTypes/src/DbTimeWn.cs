using System;
using System.Data;
using System.Diagnostics;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;

namespace Soldetix.Auriga.Db.Types {

    ///<summary>
    /// Represents a database side date-time. Maximum accuracies in seconds.
    ///</summary>
    [DebuggerDisplay( "{_native?.ToString (\"yyyy-MM-dd HH:mm:ss\") ?? \"(null)\"}" )]
    public readonly partial struct DbTimeWn : IDbType, IComparable< DbTimeWn >, IEquatable< DbTimeWn >, IFormattable {

        ///<summary>
        /// NULL instance.
        ///</summary>
        public static readonly DbTimeWn Null = new DbTimeWn();

        /// <summary>
        /// Null maps to DBNull so an ADO.NET parameter receives SQL NULL rather than a default
        /// DateTime.
        /// </summary>
        object IDbType.ValueDatabase => _native.HasValue ? _native.Value : DBNull.Value;
        SqlDbType IDbType.SqlDbType { get { return SqlDbType.DateTime; } }
        bool IDbType.SupportsNull { get { return true; } }

        // This is native type representation.
        private readonly DateTime? _native;

        /// <summary>
        /// Gets whether the instance is empty, i.e. this class has no value underlying.
        /// </summary>
        public bool IsNull { get { return _native == null; } }

        /// <summary>
        /// Gets whether the instance is not empty, i.e. this class instance has a value.
        /// </summary>
        public bool IsNotNull { get { return _native.HasValue; } }

        /// <summary>
        /// Native value.
        /// </summary>
        public DateTime ValueNative {
            // Throws when null, so callers should test IsNotNull first.
            get {
                if ( !_native.HasValue )
                    throw Exceptions.NoNativeValue();
                return _native.Value;
            }
        }

        /// <summary>
        /// Takes local time, not UTC, and passes it through RoundToSeconds like any other DateTime.
        /// </summary>
        public static DbTimeWn Now { get { return new DbTimeWn( DateTime.Now ); } }

        ///<summary>
        /// The date part of the time object
        ///</summary>
        public DbDateWn Date { get { return _native.HasValue ? (DbDateWn)_native.Value.Date : DbDateWn.Null; } }

        ///<summary>
        /// Time part of the object
        ///</summary>
        public TimeSpan TimeOfDay { get { return _native?.TimeOfDay ?? TimeSpan.Zero; } }

        // Initialize time from DateTime and round it down to seconds
        private DbTimeWn( DateTime initializer ) { _native = initializer.RoundToSeconds(); }

        // Initialize time from DateTime?
        private DbTimeWn( DateTime? initializer ) { _native = initializer?.RoundToSeconds() ?? (DateTime?)null; }

        /// <summary>
        /// Implicit operator. Used for assigning a <see cref="System.DateTime"/> value to <see cref="DbTimeWn"/> wihtout cast
        /// Note: Implementation that does not allow time accuracy beyond 1 second.
        /// </summary>
        public static implicit operator DbTimeWn( DateTime initializer ) { return new DbTimeWn( initializer ); }
        /// <summary>
        /// Implicit operator. Used for assigning a <see cref="System.DateTime"/>? value to <see cref="DbTimeWn"/> wihtout cast
        /// Note: Implementation that does not allow time accuracy beyond 1 second.
        /// </summary>
        public static implicit operator DbTimeWn( DateTime? initializer ) { return new DbTimeWn( initializer ); }

        /// <summary>
        /// Implicit operator. Used for assigning a <see cref="DbTime"/> value to <see cref="DbTimeWn"/> wihtout cast
        /// Note: Data model supports stateless time values which cannot be assigned implicitly
        /// so we convert the DbTime to a native type and create an instance using it as an initialization value.
        /// This allows properly offset times.
        /// </summary>
        public static implicit operator DbTimeWn( DbTime initializer ) { return new DbTimeWn( initializer.ValueNative ); }

        /// <summary>
        /// Explicit operator. Used for creating a <see cref="DbTimeWn"/> from an object of another type with a cast
        /// <remarks>
        /// Accepts instances of <see cref="DbDateWn" />
        /// and returns an instance of <see cref="DbTimeWn"/> which represents the 12:00 AM (00:00 hrs)
        /// of the date represented by the argument. If the argument is an empty instance, then
        /// the result will be an empty instance.
        /// </remarks>
        /// </summary>
        public static explicit operator DbTimeWn( DbDateWn op ) {
            // A null date gives Null instead of reading ValueNative, which would throw.
            if ( !op.IsNotNull )
                return Null;
            return new DbTimeWn( op.ValueNative );
        }

        /// <summary>
        /// Explicit operator. Used for assigning a <see cref="DbDate"/> value to <see cref="DbTimeWn"/> with a cast.
        /// <remarks>
        /// Accepts instances of <see cref="DbDate" />
        /// and returns an instance of <see cref="DbTimeWn"/> which represents the 12:00 AM (00:00 hrs)
        /// of the date represented by the argument.
        /// </remarks>
        /// </summary>
        public static explicit operator DbTimeWn( DbDate op ) { return new DbTimeWn( op.ValueNative ); }

        /// <summary>
        /// Creates a DbTimeWn instance from a object. Must be: DbTimeWn, DbTime, DbDateWn, DbDate, DateTime,
        /// DateTime?, DBNull or null. Otherwise an exception raised
        /// </summary>
        public static DbTimeWn FromObject( object obj ) {
            // A boxed DateTime? arrives as either a DateTime or null, so the DateTime and null
            // branches cover it.
            if ( obj is DbTimeWn )
                // DbTimeWn?
                return (DbTimeWn)obj;
            if ( obj is DbTime )
                // DbTime?
                return (DbTimeWn)(DbTime)obj;
            if ( obj is DbDateWn )
                // DbDateWn?
                return (DbTimeWn)(DbDateWn)obj;
            if ( obj is DbDate )
                // DbDate?
                return (DbTimeWn)(DbDate)obj;
            if ( obj is DateTime )
                // DateTime?
                return new DbTimeWn( (DateTime)obj );
            // The `is` tests above are false for null, so null reaches this check safely; it must
            // stay before the throw, which calls obj.GetType().
            if ( obj is DBNull || obj == null )
                // DbNull?
                return Null;
            // Incompatible type of the object exception
            throw Exceptions.InvalidTypeInitializer( obj.GetType() );
        }

        /// <summary>
        /// Both operands must hold a value. For example, 10:00:30 minus 10:00:00 gives a TimeSpan
        /// of 30 seconds.
        /// </summary>
        public static TimeSpan operator -( DbTimeWn op1, DbTimeWn op2 ) {
            if ( !op1._native.HasValue )
                throw Exceptions.NullOperand( "op1" );
            if ( !op2._native.HasValue )
                throw Exceptions.NullOperand( "op2" );

            return op1.ValueNative - op2.ValueNative;
        }

        public static DbTimeWn operator +( DbTimeWn op1, TimeSpan op2 ) {
            if ( !op1.IsNotNull )
                return Null;

            // The sum goes through DbTime and back; that conversion ends in the DateTime
            // constructor, so the result passes through RoundToSeconds again. A null op1 yields
            // Null here rather than throwing.
            return (DbTimeWn)(DbTime)(op1.ValueNative + op2);
        }

        public static DbTimeWn operator -( DbTimeWn op1, TimeSpan op2 ) {
            if ( !op1.IsNotNull )
                return Null;

            // Same path as addition: a null op1 gives Null, and the difference is passed through
            // RoundToSeconds again.
            return (DbTimeWn)(DbTime)(op1.ValueNative - op2);
        }

        /// <summary>
        /// Ordering operators throw on null; sort through CompareTo when null values are possible.
        /// </summary>
        public static bool operator <( DbTimeWn op1, DbTimeWn op2 ) {
            if ( !op1._native.HasValue )
                throw Exceptions.NullOperand( "op1" );
            if ( !op2._native.HasValue )
                throw Exceptions.NullOperand( "op2" );

            return op1._native < op2._native;
        }
        public static bool operator <=( DbTimeWn op1, DbTimeWn op2 ) {
            if ( !op1._native.HasValue )
                throw Exceptions.NullOperand( "op1" );
            if ( !op2._native.HasValue )
                throw Exceptions.NullOperand( "op2" );

            return op1._native <= op2._native;
        }
        public static bool operator >( DbTimeWn op1, DbTimeWn op2 ) {
            if ( !op1._native.HasValue )
                throw Exceptions.NullOperand( "op1" );
            if ( !op2._native.HasValue )
                throw Exceptions.NullOperand( "op2" );

            return op1._native > op2._native;
        }
        public static bool operator >=( DbTimeWn op1, DbTimeWn op2 ) {
            if ( !op1._native.HasValue )
                throw Exceptions.NullOperand( "op1" );
            if ( !op2._native.HasValue )
                throw Exceptions.NullOperand( "op2" );

            return op1._native >= op2._native;
        }
        /// <summary>
        /// Two nulls are equal, and null never equals a value. This matches Equals and GetHashCode,
        /// so the type works as a dictionary key.
        /// </summary>
        public static bool operator ==( DbTimeWn op1, DbTimeWn op2 ) { return op1._native == op2._native; }
        public static bool operator !=( DbTimeWn op1, DbTimeWn op2 ) { return op1._native != op2._native; }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode() { return _native.GetHashCode(); }
        /// <summary>
        /// Any other type returns false, including a DateTime holding the same moment.
        /// </summary>
        public override bool Equals(object op) {
            // Check for type match.
            if (op is DbTimeWn) {
                // Get typed.
                DbTimeWn opTyped = (DbTimeWn)op;
                // Check for typed match.
                return this == opTyped;
            }
            // Is not a matching type.
            return false;
        }

        /// <summary>
        /// Null sorts before every value, and two nulls compare as 0, so sorting a list that holds
        /// nulls does not throw.
        /// </summary>
        public int CompareTo( DbTimeWn op ) {
            if ( _native != null && op._native != null )
                return _native.Value.CompareTo( op._native.Value );
            if ( _native == null && op._native == null )
                return 0;
            // Here only op is null, so this instance sorts after it.
            if ( !IsNull )
                return 1;
            return -1;
        }

        public bool Equals( DbTimeWn other ) { return _native == other._native; }

        #region Formatting
        /// <summary>
        /// Null formats as an empty string, not as the "(null)" shown in the debugger.
        /// </summary>
        public string ToString( string format, IFormatProvider formatProvider ) { return _native?.ToString( format, formatProvider )
                                                                               ?? string.Empty; }
        public string ToString( string format ) { return _native?.ToString( format ) ?? string.Empty; }
        public override string ToString() { return _native?.ToString() ?? string.Empty; }
        #endregion
    }
}
