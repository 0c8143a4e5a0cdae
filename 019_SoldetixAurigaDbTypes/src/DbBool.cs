/*
 * Wraps a single non-nullable bool as a database value that reports the SQL Bit type through
 * IDbType. Values come in through the implicit conversion from bool or through FromObject for
 * boxed input. Equality, hashing and the NOT operator all work on the wrapped ValueNative alone.
 */
using System;
using System.Data;

namespace Soldetix.Auriga.Db.Types {

	// * ================================================================================ *

	[System.Diagnostics.DebuggerDisplay("{ValueNative}")]
	public readonly struct DbBool: IDbType {
		/// <summary>
		/// Shared instances that operator ! returns; because equality compares ValueNative, any
		/// DbBool holding false equals False.
		/// </summary>
		public readonly static DbBool False = new DbBool(false);
		public readonly static DbBool True  = new DbBool(true);

		// * -------------------------------------------------------------------------------- *

		public override string ToString() => ValueNative.ToString();

		// * -------------------------------------------------------------------------------- *
		// * IDbType Membes                                                                   *
		// * -------------------------------------------------------------------------------- *

		object IDbType.ValueDatabase    => ValueNative;
		/// <summary>
		/// IDbType consumers see this value as SQL Bit, and the boxed ValueNative is handed over as
		/// the database value.
		/// </summary>
		SqlDbType IDbType.SqlDbType     => SqlDbType.Bit;
		/// <summary>
		/// Nulls are not representable, which matches FromObject throwing for null or DBNull
		/// instead of producing a value.
		/// </summary>
		bool      IDbType.SupportsNull  => false;

		// * -------------------------------------------------------------------------------- *

		public bool ValueNative { get; }

		// * -------------------------------------------------------------------------------- *
		// * Init, Assign                                                                     *
		// * -------------------------------------------------------------------------------- *

		private DbBool(bool initializer) => ValueNative = initializer;

		/// <summary>
		/// Lets a plain bool stand wherever a DbBool is expected, so DbBool b = true gives
		/// ValueNative true.
		/// </summary>
		public static implicit operator DbBool(bool initializer) => new DbBool(initializer); 

		/// <summary>
		/// Checks run in order: a boxed DbBool is returned unchanged and a boxed bool is wrapped.
		/// Any other type is rejected without conversion, so an int 1 throws InvalidTypeInitializer
		/// with typeof(int).
		/// </summary>
		public static DbBool FromObject(object initializer) {
			if      ( initializer is DbBool) return (DbBool)initializer;
			else if ( initializer is bool)   return new DbBool((bool)initializer);
			else if (initializer is System.DBNull || initializer == null) throw Exceptions.NullInitializer();
			else throw Exceptions.InvalidTypeInitializer(initializer.GetType());
			}

		// * -------------------------------------------------------------------------------- *
		// * logical NOT (!)                                                                  *
		// * -------------------------------------------------------------------------------- *

		public static DbBool operator ! (DbBool op) => ! op.ValueNative ? True : False;

		// * -------------------------------------------------------------------------------- *
		// * Comparison                                                                       *
		// * -------------------------------------------------------------------------------- *

		public static bool operator == (DbBool op1, DbBool op2) => op1.ValueNative   == op2.ValueNative;
		/// <summary>
		/// Defined as the negation of == so the two operators cannot disagree.
		/// </summary>
		public static bool operator != (DbBool op1, DbBool op2) => !(op1.ValueNative == op2.ValueNative);

		// * -------------------------------------------------------------------------------- *
		// * Object Methods                                                                   *
		// * -------------------------------------------------------------------------------- *

		public override int  GetHashCode() => ValueNative.GetHashCode();
		/// <summary>
		/// Only a boxed DbBool can compare equal, so Equals((object)true) returns false even when
		/// ValueNative is true.
		/// </summary>
		public override bool Equals(object op) { if (op is DbBool o) return ValueNative == o.ValueNative; else return false;}

		// * -------------------------------------------------------------------------------- *
		} // DbBool
	// * ================================================================================ *
	} // Soldetix.Auriga.Db.Types
