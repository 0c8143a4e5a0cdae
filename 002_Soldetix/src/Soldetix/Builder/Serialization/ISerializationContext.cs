using System;

namespace Soldetix.Builder.Serialization
{
    /// <summary>
    /// Контекст для сериализации
    /// </summary>
    public
    interface
    ISerializationContext
    {
        /// <summary>
        /// Сериализовать
        /// </summary>
        void Serialize(String name, Object obj);
    }
}
