/*
 * Turns a ParsedObject tree back into an object of a requested Type. Deserialize tries its cases
 * in a fixed order: basic types, Nullable<T> of a basic type, one-dimensional arrays, List<T>, and
 * finally types with a custom serializer, recursing for elements. Custom serializers receive a
 * DeserializationContext that wraps this deserializer and the node, and they read named members
 * back through ContextDeserialize. The host QsSerializer supplies and caches the custom
 * serializers.
 */
using Soldetix.Auriga.Bs.Core;
using Soldetix.Builder.Serialization;
using System;
using System.Collections.Generic;


namespace Soldetix.Builder.Framework.Serial {


    internal sealed class TypeDeserializer {

        private QsSerializer host;

        internal TypeDeserializer( QsSerializer host ) {
            this.host = host;
        }

        internal T Deserialize<T>( ParsedObject parsedObject ) {
            // Only this generic overload rejects a null node up front.
            if ( parsedObject == null ) throw CheckPoint.ParameterIsNull( "parsedObject" );
            return (T) Deserialize( parsedObject, typeof ( T ) );
        }
        /// <summary>
        /// Basic types are handled before any null check, so a basic target receives the node as it
        /// is, while arrays, lists and custom types turn a parsed null into null.
        /// </summary>
        internal object Deserialize( ParsedObject parsedObject, Type objType ) {
            if ( BasicDeserializer.IsSupportedType( objType ) )
                return BasicDeserializer.Deserialize( parsedObject, objType );

            // nullable

            if ( objType.IsGenericType && objType.GetGenericTypeDefinition() == typeof ( Nullable<> ) ) {
                // A Nullable<T> is accepted only when T itself is basic, so int? works while a
                // nullable custom struct is rejected; a parsed null gives null, and anything else
                // is parsed as T.
                Type elementType = objType.GetGenericArguments()[0];
                if ( !BasicDeserializer.IsSupportedType( elementType ) ) throw ExceptionFactory.TypeDeserializer_NullableNotSupported( elementType.Name );
                return ( parsedObject.IsNull ) ? null : BasicDeserializer.Deserialize( parsedObject, elementType );
            }

            // array

            if ( objType.IsArray && objType.GetArrayRank() != 1 ) throw ExceptionFactory.TypeDeserializer_ArrayRank();
            // Only rank-1 arrays and non-array types get here, since the rank check runs first and
            // fails even for a null node.
            if ( parsedObject.IsNull ) return null;
            if ( objType.IsArray ) return DeserializeObjectArr( parsedObject, objType );

            // generic or complex type.

            if ( objType.IsGenericType && objType.GetGenericTypeDefinition() == typeof ( List<> ) ) return DeserializeList( parsedObject, objType );
            // The custom serializer gets the node wrapped in a new DeserializationContext; its
            // result must be non-null and of exactly objType, so a subclass instance is rejected.
            ICustomSerializer customSerializer = host.GetCustomSerializer( objType );
            if ( customSerializer != null ) {
                object res = customSerializer.Deserialize( new DeserializationContext( this, parsedObject ) );
                if ( res == null ) throw ExceptionFactory.TypeDeserializer_Custom_NullObject( objType.FullName );
                if ( res.GetType() != objType ) throw ExceptionFactory.TypeDeserializer_Custom_InvalidType( objType.FullName, res.GetType().FullName );
                return res;
            }
            // Any type matched by none of the cases above ends here.
            throw ExceptionFactory.TypeDeserializer_UnknownType( objType.FullName );
        }

        /// <summary>
        /// The node must be a parsed array. For int[] and a node with three unnamed children, a
        /// length-3 int array is created and each slot is filled by recursing with typeof(int).
        /// </summary>
        private object DeserializeObjectArr( ParsedObject parsedObject, Type objType ) {
            if ( parsedObject.Type != ParsedObject.ParsedType.Array ) throw ExceptionFactory.TypeDeserializer_NotArrayParsed( objType.FullName, parsedObject.Type );
            Type elementType = objType.GetElementType();
            int len = parsedObject.Length;
            Array arr = Array.CreateInstance( elementType, len );
            for ( int index = 0; index < len; index++ ) {
                // Children must be unnamed; a named child raises an error that names it.
                if ( parsedObject[index].IsNamed ) throw ExceptionFactory.TypeDeserializer_NamedObjectInArray( parsedObject[index].Name );
                arr.SetValue( Deserialize( parsedObject[index], elementType ), index );
            }
            return arr;
        }

        private object DeserializeList( ParsedObject parsedObject, Type objType ) {
            if ( parsedObject.Type != ParsedObject.ParsedType.Array ) throw ExceptionFactory.TypeDeserializer_NotListParsed( objType.FullName, parsedObject.Type );
            // The list is created through TypeFactory and filled through the non-generic IList,
            // each element deserialized as the single generic argument; named children are refused
            // as in arrays.
            System.Collections.IList list = (System.Collections.IList) TypeFactory.CreateInstance( objType, false );
            Type elementType = objType.GetGenericArguments()[0];
            for ( int index = 0; index < parsedObject.Length; index++ ) {
                if ( parsedObject[index].IsNamed ) throw ExceptionFactory.TypeDeserializer_NamedObjectInList( parsedObject[index].Name );
                list.Add( this.Deserialize( parsedObject[index], elementType ) );
            }
            return list;
        }

        internal T ContextDeserialize<T>( DeserializationContext deserializationContext, string name ) {
            return (T) ContextDeserialize( deserializationContext, name, typeof ( T ) );
        }
        /// <summary>
        /// Requires the context's node to be a parsed object, then takes its first child whose Name
        /// equals name exactly and deserializes it as type; a missing member raises an error
        /// instead of giving a default.
        /// </summary>
        internal object ContextDeserialize( DeserializationContext deserializationContext, string name, Type type ) {
            ParsedObject parsedObject = deserializationContext.ParsedObject;
            if ( parsedObject.Type != ParsedObject.ParsedType.Object ) throw ExceptionFactory.TypeDeserializer_Ctx_NoObjectParsed();
            ParsedObject propertyObj = parsedObject[name];
            if ( propertyObj == null ) throw ExceptionFactory.TypeDeserializer_Ctx_NoNamedComponent( name );
            return Deserialize( propertyObj, type );
        }
    }
}
