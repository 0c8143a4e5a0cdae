namespace CyroRo.Apps
{
    /// <summary>
    /// One safe switch for all main context menu items.
    /// </summary>
    internal interface IMenuContextItem
    {
        // Check if the item has been set by linked views.
        bool IsSet { set; }

        // Set all dependants of the current item as unset (but don't change the current item itself).
        void ResetDependants();
    }
}
