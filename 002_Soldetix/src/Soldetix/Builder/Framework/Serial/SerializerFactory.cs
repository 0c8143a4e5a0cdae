/*
 * Public way to obtain a serializer; each call returns a separate QsSerializer with its own empty
 * custom-serializer cache.
 */
using Soldetix.Builder.Framework.Serial;
using Soldetix.Builder.Serialization;


namespace Soldetix.Builder.Framework.Serial {
    
    
    public static class SerializerFactory {
        public static IQsSerializer MakeInstance() {
            return new QsSerializer();
        }
    }
}
