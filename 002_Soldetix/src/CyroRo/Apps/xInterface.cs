/*
 * Declares shared contracts and constants: an interface for forms that report a help id, enums for
 * the update and info centers and for work-item columns, and two flag enums whose members combine
 * by bitwise OR into masks.
 */
using Belsavo.Help;
using System;

namespace CyroRo.Apps {
    // Interface for forms offering contextual help
    public interface IFormHelpIdProvider {
        BelsavoHelpId HelpContextId();
    }
    
    public enum UpdateCenterIcon : int {
        Disabled,
        Manual,
        Automatic,
        Available,
        Downloaded
    }

    public enum UpdateCenterStatus : int {
        None,
        Waiting,
        Checking,
        Installing
    }

    // Notices can be classified as 'notice' or 'warning'
    public enum InfoCenterItemType : int {
        Notice,
        Warning
    }

    public enum InfoCenterItemImage : int {
        Notice,
        Warning
    }

    /// <summary>
    /// Bits 0 and 1 choose rows (MaskSelection is 0b0011), bit 2 adds the header, and bits 4 to 15
    /// each add one column (MaskColumns is 0xFFF0). TotalClassic is 0xFFF0 | 0x4 | 0x1 = 0xFFF5,
    /// which is the header plus SelectedOnly plus all twelve columns.
    /// </summary>
    [Flags]
    public enum WorkItemCopyToClipboard : int {
        None = 0x0000,

        SelectedOnly = 0b0001,
        AllItems = 0b0010,
        MaskSelection = 0b0011,

        IncludeHeader = 0b0100,

        ColumnTaskPath = 0b000000010000,
        ColumnStarted = 0b000000100000,
        ColumnFinished = 0b000001000000,
        ColumnDurationExact = 0b000010000000,
        ColumnDurationQnt = 0b000100000000,
        ColumnRate = 0b001000000000,
        ColumnValueExact = 0b010000000000,
        ColumnValueQnt = 0b100000000000,
        ColumnInvoiced = 0b1000000000000,
        ColumnEvidence = 0b10000000000000,
        ColumnDescription = 0b100000000000000,
        ColumnTaskNickname = 0b1000000000000000,
        MaskColumns = 0b1111111111110000,

        TotalClassic = MaskColumns | IncludeHeader | SelectedOnly,
    }

    public enum WiColumnId : int {
        Project,
        Started,
        Finished,
        DurationExact,
        DurationQnt,
        Rate,
        ValueExact,
        ValueQnt,
        Invoiced,
        Evidence,
        Description,
        ProjectNickname,
        AdjacentGap,
    }

    internal static class LocationManagerSettings {
        internal const string
            FxSettingsUser = "obvavia.sts-user.xml",
            FxSettingsAuto = "obvavia.sts-auto.xml";
    }

    // Reason for restarting ObvaVia
    [Flags]
    public enum RestartManagerReason : int {
        None = 0x0000,

        License = 0b0001,
        NewVersion = 0b0010,
        Settings = 0b0100,

        /// <summary>
        /// AllValid is 1 | 2 | 4 = 7, covering every reason defined above.
        /// </summary>
        AllValid = License | NewVersion | Settings,
    }

    public static class SymbolsPublic {
        /// <summary>
        /// Being const, these strings are copied into each assembly that uses them at build time,
        /// so a change only reaches those assemblies when they are rebuilt.
        /// </summary>
        public const string
            TechCompanyName = "Soldetix Software",
            TechProductName = "ObvaVia 3",
            ProductName = "ObvaVia";
    }
}
