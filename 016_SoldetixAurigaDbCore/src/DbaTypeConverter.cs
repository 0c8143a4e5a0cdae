using System;

using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Db.Types;

namespace Soldetix.Auriga.Db.Core {
    /// <summary>
    ///   Utility class to convert between database types <see cref="Soldetix.Auriga.Db.Types"/>
    ///   and true types.
    /// </summary>
    public static class DbaTypeConverter {
        /// <summary>
        ///   Given an object, return one of the database types represented by it.
        /// </summary>
        /// <typeparam name="T1">
        ///   Desired database type. Only supports <see cref="IDbType"/>
        ///   and <see cref="T:System.String"/> (because it's immutable)
        /// </typeparam>
        /// <param name="obj">
        ///   Object containing a value that one of the database types supports.
        /// </param>
        /// <returns>
        ///   Database type converted from <paramref name="obj"/>.
        /// </returns>
        /// <exception cref="Exception">
        ///   No conversion known. Only raised when, for speed, the object inside
        ///   <paramref name="obj"/> is not the described in <typeparamref name="T1"/>
        /// </exception>
        public static T1 Convert<T1>(object obj) {
            Type type = typeof(T1);

            if (obj != null) {
                // The match is on the exact runtime type, so derived types and boxed nullables
                // fall through to the later branches.
                if (obj.GetType() == type) {
                    // Object already is of the requested type, only perform cast for speed.
                    return (T1) obj;
                }
            }

            if (typeof(IDbType).IsAssignableFrom(type)) {
                // Every IDbType target, including null input, goes to DbTypeConverter, so the null
                // handling below applies only to other types.
                return DbTypeConverter.Convert<T1>(obj);
            }

            if (obj == null) {
                // A null reaches here only from a plain null, not DBNull; reference and Nullable
                // targets give default, while a value type throws below.
                if (type.IsClass || (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(Nullable <>)))) { 
                    // If no value returned from database, and target type is nullable object.
                    return default(T1);
                }
            } else if ((obj is IConvertible) && typeof(IConvertible).IsAssignableFrom(type)) {
                // The null format provider means the current culture is used, for example when
                // strings are converted to numbers.
                return (T1) ((IConvertible) obj).ToType(type, null);
            }

            // On the null path, obj.GetFullTypeName is an extension call, so it must handle a null
            // receiver.
            throw Exceptions.UnknownTypeConversion(type, obj.GetFullTypeName());
        }
    }
}
