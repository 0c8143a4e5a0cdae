namespace CyroRo.Apps
{
    /// <summary>
    /// Extended reason of database close.
    /// </summary>
    /// <remarks>General-purpose Server.DbCloseReason enumeration can't be extended.</remarks>
    public enum DbCloseReasonEx
    {
        /// <summary>
        /// Members take implicit values 0 to 3 in declared order; inserting one renumbers every
        /// later member.
        /// </summary>
        DatabaseClose,
        ApplicationQuit,
        ApplicationRestart,
        SystemShutdown
    }
}
