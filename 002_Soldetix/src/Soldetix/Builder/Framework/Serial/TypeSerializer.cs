/*
 * Writes an object graph as text into a single StringBuilder. SerializeObjectPrv tries
 * BasicSerializer first, then writes rank-1 arrays and List<T> as bracketed, comma-separated
 * elements. Types with a custom serializer are wrapped in parentheses and built from name: value
 * pairs that come back through SerializationContext and ContextSerialize. The builder and the set
 * of custom objects already written belong to the instance and are never cleared, so each instance
 * serves one top-level serialization.
 */
using Soldetix.Auriga.Bs.Core;
using Soldetix.Builder.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;


namespace Soldetix.Builder.Framework.Serial {


    internal sealed class TypeSerializer {

        private QsSerializer host;
        private StringBuilder sBuilder;
        private HashSet<object> objSet;
        internal TypeSerializer( QsSerializer host ) {
            this.host = host;
            sBuilder = new StringBuilder();
            objSet = new HashSet<object>();
        }

        internal string SerializeObject( object obj ) {
            SerializeObjectPrv( obj );
            return sBuilder.ToString();
        }

        internal void SerializeObjectPrv( object obj ) {
            // Only a non-empty result counts as handled; a null or empty result falls through to
            // the remaining cases.
            string result = BasicSerializer.Serialize(obj);            
            if ( !string.IsNullOrEmpty( result ) ) {
                sBuilder.Append( result );
                return;
            }

            Type objType = obj.GetType();

            // array

            if ( objType.IsArray ) {
                if ( objType.GetArrayRank() != 1 ) throw ExceptionFactory.TypeSerializer_ArrayRank();
                SerializeObjectArr( obj );
                return;
            }
            
            // generic or complex type

            if ( objType.IsGenericType && objType.GetGenericTypeDefinition() == typeof ( List<> ) && objType.GetGenericArguments().Length == 1 ) {
                // Only a closed List<T> itself matches, since a class deriving from it is not
                // generic; such a subclass goes on to the custom-serializer lookup.
                SerializeList( (IList) obj );
                return;
            }
            ICustomSerializer customSerializer = host.GetCustomSerializer( objType );
            if ( customSerializer != null ) {
                // Each custom-serialized object may appear once per serialization, compared
                // through its own Equals and GetHashCode; arrays and lists are not tracked.
                if ( objSet.Contains( obj ) ) throw ExceptionFactory.TypeSerializer_DuplicateObject( obj );
                objSet.Add( obj );
                sBuilder.Append( '(' );
                // A fresh context per object restarts the separator status, so a nested object's
                // members begin without a leading comma; members x and y come out as (x: …, y: …).
                customSerializer.Serialize( new SerializationContext( this ), obj );
                sBuilder.Append( ')' );
                return;
            }

            // unknown type

            throw ExceptionFactory.TypeSerializer_UnknownType( objType.FullName );
        }

        private void SerializeObjectArr( object obj ) {
            SerializeList( (Array) obj );
        }
        /// <summary>
        /// Arrays arrive here as IList, which every Array implements; each element recurses through
        /// SerializeObjectPrv.
        /// </summary>
        private void SerializeList( IList enumerable ) {
            sBuilder.Append( '[' );
            // The flag is true once a value has been written; it puts ", " before every element
            // except the first, giving for example "[1, 2, 3]".
            bool anyWritten = false;
            foreach ( object elementObj in enumerable ) {
                if ( anyWritten ) {
                    sBuilder.Append( ',' );
                    sBuilder.Append( ' ' );
                }
                this.SerializeObjectPrv( elementObj );
                anyWritten = true;
            }
            sBuilder.Append( ']' );
        }

        internal void ContextSerialize( SerializationContext context, string name, object obj ) {
            // Named writes are refused once the context is Grouped, and the name must pass
            // ValidName before anything is appended.
            if ( context.Status == SerializationContext.ContextStatus.Grouped ) throw ExceptionFactory.TypeSerializer_Ctx_NamedAfterGrouped();
            if ( !ValidName( name ) ) throw ExceptionFactory.TypeSerializer_Ctx_InvalidName( name );
            if ( context.Status == SerializationContext.ContextStatus.Named ) {
                sBuilder.Append( ',' );
                sBuilder.Append( ' ' );
            }
            sBuilder.Append( name );
            sBuilder.Append( ':' );
            sBuilder.Append( ' ' );
            SerializeObjectPrv( obj );
            context.Status = SerializationContext.ContextStatus.Named;
        }
        /// <summary>
        /// Accepts names made of letters, digits and underscores that start with a letter or
        /// underscore: _a1 passes, while 1a, a-b and the empty string fail. char.IsLetter and
        /// IsLetterOrDigit follow Unicode categories, so non-ASCII letters are allowed.
        /// </summary>
        private bool ValidName( string name ) {
            if ( string.IsNullOrEmpty( name ) ) return false;
            foreach ( char c in name ) if ( !char.IsLetterOrDigit( c ) && c != '_' ) return false;
            if ( !char.IsLetter( name[0] ) && name[0] != '_' ) return false;
            return true;
        }
    }
}
