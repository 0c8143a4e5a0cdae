namespace CyroRo.Apps.Config.Specific
{
    /// <summary> Квант времени </summary>
    public
    enum
    PolicyTimeQuantum
    {
        /// <summary> 1 сек. </summary>
        Q1s,

        /// <summary> 5 сек.</summary>
        Q5s,

        /// <summary> 10 сек</summary>
        Q10s,

        /// <summary> 15 сек </summary>
        Q15s,

        /// <summary> 20 сек</summary>
        Q20s,

        /// <summary> 30 сек</summary>
        Q30s,

        /// <summary> 1мин.</summary>
        Q1m,

        /// <summary> 2 мин</summary>
        Q2m,

        /// <summary> 5 мин</summary>
        Q5m,

        /// <summary> 6 мин</summary>
        Q6m,

        /// <summary> 10 мин </summary>
        Q10m,

        /// <summary> 15 мин</summary>
        Q15m,

        /// <summary> 20 мин</summary>
        Q20m,

        /// <summary> 30 мин</summary>
        Q30m,

        /// <summary> 60 мин</summary>
        Q1h,
    }
}
