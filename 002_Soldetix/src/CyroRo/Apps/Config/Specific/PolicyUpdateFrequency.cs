namespace CyroRo.Apps.Config.Specific
{
    /// <summary> Периодичность обновить </summary>
    public
    enum
    PolicyUpdateFrequency
    {
        /// <summary> Час </summary>
        Hourly,

        /// <summary> День</summary>
        Daily,

        /// <summary> Полдня</summary>
        TwoDaily,

        /// <summary> Неделя</summary>
        Weekly,
    }
}
