using System;

namespace Soldetix.Builder.Serialization
{
    /// <summary>
    /// Для классов, находящихся в корневом объекте.
    /// </summary>
    public
    interface
    ICustomSerializer
    {
        /// <summary>
        /// Сереализация
        /// </summary>
        /// <param name="serialContext">Контекст для сериализации</param>
        /// <param name="obj">Объект на сериализацию</param>
        void Serialize(ISerializationContext serialContext, Object obj);

        /// <summary>
        /// Десереализация
        /// </summary>
        /// <param name="deserialContext">Контекст десериализации</param>
        /// <returns>Десериализованный объект</returns>
        Object Deserialize(IDeserializationContext deserialContext);
    }
}
