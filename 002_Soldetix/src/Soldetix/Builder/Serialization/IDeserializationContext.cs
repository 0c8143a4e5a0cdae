using System;

namespace Soldetix.Builder.Serialization
{
    /// <summary>
    /// Контекст для десериализации
    /// </summary>
    public
    interface
    IDeserializationContext
    {
        /// <summary>
        /// Дернуть
        /// </summary>
        T Deserialize<T>(String name);

        /// <summary>
        /// Дернуть
        /// </summary>
        Object Deserialize(String name, Type type);
    }
}
