/*
 * Wraps a string as an NVarChar database value in which both null and the empty string are stored
 * as NULL, so the two compare equal and both reach the database as DBNull.Value. ValueNative,
 * Length, ToString and the hash read an empty string in place of null, so none of them throws on
 * Null. Values come from an implicit string conversion, an explicit Guid conversion or FromObject.
 */
using System;
using System.Diagnostics;
using SqlDbType = System.Data.SqlDbType;

namespace Soldetix.Auriga.Db.Types
{
    [DebuggerDisplay ("{ValueNative}")]
    public readonly struct DbString : IDbType
    {
        /// <summary>
        /// Default instance with no stored string; DbString "" is equal to it because of the
        /// normalisation in the constructor.
        /// </summary>
        public static readonly DbString Null;

        private readonly string _native;

        public override string ToString() { return ValueNative; }

        object IDbType.ValueDatabase  => (object) _native ?? DBNull.Value;
        SqlDbType IDbType.SqlDbType   => SqlDbType.NVarChar;
        bool      IDbType.SupportsNull => true;


        public bool IsNull        => _native == null;
        public bool IsNotNull     => _native != null;
        public string ValueNative => _native ?? string.Empty;
        public int      Length      => ValueNative.Length;

        /// <summary>
        /// Normalises "" to null, so IsNull is true for both and the database never receives an
        /// empty string from this type.
        /// </summary>
        private DbString (string initializer)
        {
            _native = String.IsNullOrEmpty (initializer)
                          ? null
                          : initializer;
        }

        public static implicit operator DbString (string initializer) => new DbString (initializer);

        /// <summary>
        /// The "N" format writes the Guid as 32 hex digits with no hyphens or braces.
        /// </summary>
        public static explicit operator DbString (Guid initializer) => new DbString (initializer.ToString ("N"));

        public static DbString FromObject (object obj)
        {
            switch (obj)
            {
                case DbString native: return native;
                case Guid native:     return (DbString) native;
                case string native:   return new DbString (native);
                case DBNull _:
                case null:            return Null;
            }

            throw Exceptions.InvalidTypeInitializer (obj.GetType());
        }

        /// <summary>
        /// String.Equals is ordinal and case-sensitive, so "abc" != "ABC"; Null equals Null because
        /// both store null.
        /// </summary>
        public static bool operator == (DbString op1, DbString op2) { return String.Equals (op1._native, op2._native); }

        public static bool operator != (DbString op1, DbString op2) { return !String.Equals (op1._native, op2._native); }


        public override int GetHashCode() { return ValueNative.GetHashCode(); }

        public override bool Equals (object op) { return op is DbString && (DbString) op == this; }
    }
}
