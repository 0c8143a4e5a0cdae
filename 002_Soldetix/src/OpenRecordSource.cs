using
System.Linq;

namespace
Soldetix.Builder.Framework.DvExpress
{
    /// <summary> Источник вызова создания подокон приложения,
    /// для универсального подокна создания документа
    /// Порядок перечисления не менять !</summary>
    public
    enum OpenRecordSource
    {
        /// <summary>Текущая запись в грид
        /// контрол-е</summary>
        Enter,

        /// <summary>Текущая запись грид
        /// полкон-а </summary>
        DoubleClick,
    }
}
