/*
 * Defines the enums for export choices and for the policy settings that ConfigProxy exposes, which
 * refers to the second namespace as Specific. No member has an explicit value, so each takes its
 * declaration position counting from 0.
 */
namespace CyroRo.Apps.Config.Export {
    /// <summary>
    /// Custom is 0 and AllData is 1. ThisYear through Today are 2 to 5, and LastYear through
    /// Yesterday are 6 to 9. Inserting or reordering members shifts these numbers.
    /// </summary>
    public enum StdExportedPeriod {
        Custom,
        AllData,
        ThisYear, ThisMonth, ThisWeek, Today,
        LastYear, LastMonth, LastWeek, Yesterday,
    }

    public enum StxExportedTasks {
        All,
        Selected,
    }

    public enum StxExportedWorkItems {
        Summary,
        Individual,
    }

    public enum StxExportedDurationFormatting {
        Hours,
        Minutes,
        Readable,
    }

    public enum StxExportedOutputFormatting {
        SeparatorComma,
        SeparatorSemicolon,
    }
}

namespace CyroRo.Apps.Config.Specific {
    /// <summary>
    /// Ask is 3 and CancelAction is 4, and default(PolicyRunningTask) is Leave.
    /// </summary>
    public enum PolicyRunningTask : int {
        Leave,
        Stop,
        Cancel,
        Ask,
        CancelAction,
    }

    public enum PolicyShortJob : int {
        RegisterAll,
        AskBeforeAbandon,
        SilentAbandon
    }

    public enum PolicyQuantumFormula : int {
        Ceil,
        Round,
        Floor,
    }

    public enum PolicyTaskbarPresence : int {
        Taskbar,
        TaskBarAndSysTray,
        SysTrayOnly,
    }

    public enum PolicyTaskToFollowProject : int {
        Never,
        NotModified,
        Always,
    }

    public enum PolicyCopyPropertiesFrom : int {
        DoNotCopy,
        FromReferenceTask,
        FromRespectiveProject,
    }

    public enum PolicyDeleteTask: int {
        AlwaysAsk,
        AskIfBusy,
        NeverAsk,
    }

    public enum PolicyDeleteWorkItem : int {
        AlwaysAsk,
        NeverAsk,
    }

    public enum PolicyCancelJob : int {
        AlwaysAsk,
        NeverAsk,
    }

    /// <summary>
    /// Eleven members, from Independent at 0 up to YearAligned at 10.
    /// </summary>
    public enum PolicyAnalysisPeriod : int {
        Independent,
        Day,
        Week,
        WeekFromSun,
        WeekFromMon,
        Month,
        MonthAligned,
        Quarter,
        QuarterAligned,
        Year,
        YearAligned
    }

    public enum PolicyIconDoubleClick : int {
        OpenMainWindow,
        OpenTaskController,
    }
}
