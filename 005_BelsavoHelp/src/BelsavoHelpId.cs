namespace Belsavo.Help
{
    /// <summary>
    /// Help topics the program names. The help index maps each page to these names through its
    /// codes attribute, so a name here must be spelled as in the index.
    /// </summary>
    public enum BelsavoHelpId
    {
        None = 0,
        NONE = None,
        Root,

        APP_EXPORT_CLS,
        APP_EXPORT_SEL_TASK_CLS,
        ActivityRecord,
        BackStageUpdateCenter,
        CopyToClipboard,
        CyroRo_BackStage_UpdatesLogPart,
        CyroroStartTasks,
        Distribution,
        EXT_FallbackWelcomeDatabase,
        Feedback,
        FrmTaskInfo,
        LbrItemsUpdate,
        PasteStructureParamsForm,
        ProjMaintenanceDbRestore,
        QueryDbPassword,
        SettingsData,
        SettingsDatabase,
        SettingsGeneral,
        SettingsMessages,
        SettingsPolicies,
        SettingsProjects,
        SettingsQuantum,
        SettingsUpdates,
        SettingsWindows,
        SortTasks,
        Tasks,
        TasksCreate,
        TupMngrCreateDatabaseSqlCe,
        UMI16_DbProperties,
        UMI18_DbBackup,
        WiAbandonShortJobDialog,
        WiAskRunningPolicyTaskDialog,
        WiCancelJobDialog,
        WiDeleteTaskDialog,
        WiDeleteWorkItemDialog,
        WiDeleteWorkItemsDialog,
        WiUpdateDeleteOrphanedTaskDialog,
        WorkItemCreate,
        WorkItemModify,
        WorkItemReview,
    }
}
