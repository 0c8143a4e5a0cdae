/*
 * Lists, as one enum, the named SQL queries for work items, jobs, database information, settings
 * and tasks, grouped by that name prefix.
 */
using Belsavo.Apps.Defs;
using Soldetix.Auriga.Bs.Tools;

namespace CyroRo.Server.Library {
    /// <summary>
    /// Members take implicit values from 0 in declaration order, so inserting one renumbers every
    /// later member.
    /// </summary>
    enum SqlQueryName {
        WorkItemAdd,
        WorkItemUpdate,
        WorkItemQuery,
        WorkItemQueryByFinishedTime,
        WorkItemQueryLastFinishedTime,
        WorkItemEnumerateAll,
        WorkItemEnumerateByTask,
        WorkItemDelete,
        WorkItemDeleteByTask,
        WorkItemExistsInTask,
        WorkItemCount,
        WorkItemUpdateTaskRate,
        JobAdd,
        JobUpdate,
        JobQuery,
        JobDelete,
        DatabaseQuery,
        DatabaseUpdate,
        SettingQuery,
        SettingCheck,
        SettingAdd,
        SettingUpdate,
        TaskAdd,
        TaskUpdate,
        TaskQuery,
        TaskCheck,
        TaskEnumerate,
        TaskEnumerateByParent,
        TaskEnumerateOrdered,
        TaskDelete,
        TaskCount,
    }
}
