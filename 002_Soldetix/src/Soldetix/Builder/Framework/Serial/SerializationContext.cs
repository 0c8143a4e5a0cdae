/*
 * Passed to a custom serializer so it can write named members; each Serialize call is forwarded to
 * the owning TypeSerializer, which reads and updates Status.
 */
using Soldetix.Builder.Framework.Serial;
using Soldetix.Builder.Serialization;


namespace Soldetix.Builder.Framework.Serial {


    internal class SerializationContext : ISerializationContext {

        internal enum ContextStatus {
            None,
            Named,
            Grouped,
        }

        private TypeSerializer typeSerializer;
        
        /// <summary>
        /// Starts as None; after the first named write it becomes Named, so each later write is
        /// preceded by a comma and a space.
        /// </summary>
        internal ContextStatus Status;

        internal SerializationContext( TypeSerializer typeSerializer ) {
            this.typeSerializer = typeSerializer;
        }

        public void Serialize( string name, object obj ) {
            typeSerializer.ContextSerialize( this, name, obj );
        }
    }
}
