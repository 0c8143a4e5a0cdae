/*
 * Implements IQsSerializer by giving each call to a fresh TypeSerializer or, after parsing, to a
 * fresh TypeDeserializer; both call back into GetCustomSerializer. Custom serializers are resolved
 * once per type and cached in a dictionary owned by this instance.
 */
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools.Extensions;
using Soldetix.Builder.Framework.Serial.Parsing;
using Soldetix.Builder.Serialization;
using System;
using System.Collections.Generic;
using System.Drawing;


namespace Soldetix.Builder.Framework.Serial {


    internal sealed class QsSerializer : IQsSerializer {

        private Dictionary<Type, ICustomSerializer> customSerializers;

        internal QsSerializer() {
            customSerializers = new Dictionary<Type, ICustomSerializer>();
        }

        string IQsSerializer.Serialize( object obj ) {
            return new TypeSerializer( this ).SerializeObject( obj );
        }
        T IQsSerializer.Deserialize<T>( string sString ) {
            // The untyped result is cast to T, which unboxes value types.
            return (T) ( (IQsSerializer) this ).Deserialize( typeof ( T ), sString );
        }
        object IQsSerializer.Deserialize( Type type, string sString ) {
            ParsedObject parsedObj = new Parser().Parse( sString );
            // Blank input yields the type's default: a new zeroed instance for value types and
            // null otherwise, so Deserialize<int> on a blank string gives 0.
            if ( parsedObj == null ) return type.IsValueType ? Activator.CreateInstance( type ) : null;
            return new TypeDeserializer( this ).Deserialize( parsedObj, type );
        }

        /// <summary>
        /// Resolution order is the cache, then the built-in automated types, then a
        /// QsSerializerAttribute on the type whose SerializerType is instantiated.
        /// </summary>
        internal ICustomSerializer GetCustomSerializer( Type objType ) {
            if ( objType == null ) throw CheckPoint.ParameterIsNull( "objType" );

            if ( customSerializers.ContainsKey( objType ) ) return customSerializers[objType];

            ICustomSerializer res = GetAutomatedSerializer( objType );
            if ( res != null ) {
                customSerializers[objType] = res;
                return res;
            }

            // Storing null before the attribute lookup means a type without the attribute is
            // cached as null and is not inspected again on later calls.
            customSerializers[objType] = null;
            // Any failure here is rethrown wrapped with the type name, including a created object
            // that is not an ICustomSerializer, which fails the cast.
            try {
                QsSerializerAttribute serializerAttrib = objType.GetSingleAttribute<QsSerializerAttribute>( false );
                if ( serializerAttrib == null ) return null;

                ICustomSerializer serializerObj = (ICustomSerializer) TypeFactory.CreateInstance( serializerAttrib.SerializerType, false );
                return customSerializers[objType] = serializerObj;
            }
            catch ( Exception exc ) { throw ExceptionFactory.NoxaSerializer_Custom_NotConstructed( exc, objType ); }
        }

        /// <summary>
        /// Size and Point get an AutomatedSerializer without needing an attribute; one is created
        /// per type and then cached like any other serializer.
        /// </summary>
        private static HashSet<Type> automatedTypes = new HashSet<Type> { typeof ( Size ), typeof ( Point ) };
        private ICustomSerializer GetAutomatedSerializer( Type objType ) {
            return automatedTypes.Contains( objType ) ? new AutomatedSerializer( objType ) : null;
        }
    }
}
