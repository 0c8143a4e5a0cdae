namespace Soldetix.Builder.Framework.Serial
{
    /// <summary> Литералы токенов </summary>
    static
    class NoxaSerializationConstants
    {
        /// <summary> Жетон запятой </summary>
        internal
        const
        char CharComma = ',';

        /// <summary>Жетон точки/десятичного разделителя</summary>
        internal
        const
        char CharPoint = '.';

        /// <summary>Жетон двоеточия</summary>
        internal
        const
        char CharColon = ':';

        /// <summary>Жетон пробела</summary>
        internal
        const
        char CharSpace = ' ';

        /// <summary> Жетон табуляции</summary>
        internal
        const
        char CharTab = '\t';


        /// <summary>Жетон здесь обозначает открывающую скобку объекта</summary>
        internal
        const
        char CharObjOpen = '(';

        /// <summary>Жетон здесь обозначает закрывающую скобку объекта</summary>
        internal
        const
        char CharObjClose = ')';

        /// <summary> Жетон здесь обозначает открывающую скобку массива </summary>
        internal
        const
        char CharArrayOpen = '[';

        /// <summary> Жетон здесь обозначает закрывающую скобку массива</summary>
        internal
        const
        char CharArrayClose = ']';

        /// <summary> Жетон кавычки </summary>
        internal
        const
        char CharQuote = '\"';

        /// <summary> Жетон подчеркивания</summary>
        internal
        const
        char CharUnderscore = '_';

        /// <summary> Строковое литерал ноля </summary>
        internal
        const
        string NullStr = "null";

        /// <summary> Строковое литерал ноля </summary>
        internal
        const
        string NullStrTrace = "#null";

        /// <summary> Строковое литерал ложного значения</summary>
        internal
        const
        string BoolObjFalse = "0";

        /// <summary> Строковое литерал истиного значения</summary>
        internal
        const
        string BoolObjTrue = "1";

        /// <summary>
        /// Формат сериализации дат
        /// </summary>
        internal
        const
        string DateTimeFormatter = "yyyyMMddHHmmss";

        /// <summary>
        /// Формат сериализации дат
        /// </summary>
        internal
        const
        string DateOnlyFormatter = "yyyyMMdd";

        /// <summary>
        /// Односимвольные жетоны
        /// </summary>
        internal
        const
        string OneCharTokens = ":,[]()";

        /// <summary> Жетон минуса </summary>
        internal
        const
        char CharMinus = '-';

        /// <summary> Жетон плюса </summary>
        internal
        const
        char CharPlus = '+';

    }
}
