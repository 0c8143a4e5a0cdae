using System;

namespace Soldetix.Builder.Serialization
{
    /// <summary>
    /// Converts whole objects to and from a single string.
    /// </summary>
    public
    interface
    IQsSerializer
    {
        /// <summary>
        /// Сериализация в строку
        /// </summary>
        String Serialize(Object sourceObject);

        /// <summary>
        /// Дсериализация из строки
        /// </summary>
        T Deserialize<T>(String sString);

        /// <summary>
        /// Non-generic overload, for when the target type is known only at run time.
        /// </summary>
        Object Deserialize(Type type, String sString);
    }
}
