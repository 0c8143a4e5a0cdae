namespace Soldetix.Builder.Framework.Serial.Parsing
{
    /// <summary> Продукция терминальных символов,
    /// лексем,токенов (лексическая единица языка).
    /// Гарантируется что цеобозначения любого токена не
    /// содержатся в обозначениях другого токена
    /// (не переупорядочивать!)</summary>
    internal
    enum
    TokenType
    {
        /// <summary> Конец входного потока </summary>
        Eof,

        /// <summary>
        /// Простое слово
        /// (без пробелов в кавычках)
        /// Параметр Value содержит тело слова
        /// </summary>
        WordSimple,

        /// <summary>
        /// Слово в кавычках может содержать
        /// пробелы a, а также "специальные"
        /// символы.
        /// В этом случае Value содержит
        /// тело слова без обрамления
        /// кавычками
        /// </summary>
        WordQuoted,

        /// <summary>
        /// Двоеточия
        /// </summary>
        Colon,

        /// <summary> Запятая </summary>
        Comma,

        /// <summary> Открывающаяся скобка массива</summary>
        ArrayOpen,

        /// <summary> Закрывающая скобка массива</summary>
        ArrayClose,

        /// <summary> Открывающаяся скобка суб объекта</summary>
        ObjectOpen,

        /// <summary> Закрывающая скобка суб объекта </summary>
        ObjectClose,
    }
}
