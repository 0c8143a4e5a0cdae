/*
 * Decides, per menu command, whether a menu or ribbon item is enabled, checked or visible, and
 * what caption it shows. The static constructor fills an array indexed by each command's integer
 * value with one update delegate per command. The array is sized once from the largest enum value,
 * before any Add call writes into it. Callers pass Update a command id, a MenuContext describing
 * the current task and work-item selection, and a MenuUIProxy wrapping the control. Update looks
 * up the delegate and runs it, and the delegate writes its results through the proxy. Several
 * delegates also read global client state for the clipboard and the running job.
 */
using System;
using System.Linq;
using CyroRo.Apps.Config.Specific;
using CyroRo.Apps.Extensions;
using CyroRo.Server;
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Apps
{
    public static class MenuManager
    {
        /// <summary>
        /// Slot i holds the update delegate for the command whose integer value is i; slots for
        /// values never passed to Add stay null, and Update throws for them.
        /// </summary>
        private static readonly Action<MenuContext, MenuUIProxy>[] MenuActions;

        static MenuManager()
        {
            // Sizing has to happen before the Add calls below, because Add writes straight into
            // this array.
            MenuActions = new          Action<MenuContext, MenuUIProxy>[CalcActionTableSize()];

            #region CollapseAllTasks
            Add(MenuCommandId.CollapseAllTasks, (ctx, proxy) =>
            {
                // Expand, collapse and sort share this rule: they are enabled only when there is a
                // task provider whose selection has children, and they are disabled when the
                // context has no task provider.
                proxy.Enabled = ctx.TaskSelectionProvider != null && ctx.TaskSelectionProvider.HasSelectedChildren;
            });
            #endregion

            Add(MenuCommandId.ContainerTask, (ctx, proxy) =>
            {
                proxy.Enabled = ctx.TaskSelectionType == TaskSelectionType.RegularTask;
                // The && short-circuit reads ProjectSelection only when a regular task is
                // selected, so a root or empty selection shows unchecked without touching it.
                proxy.Checked = ctx.TaskSelectionType == TaskSelectionType.RegularTask && ctx.ProjectSelection.IsContainer.ValueNative;
            });

            Add(MenuCommandId.CopyStructure, (ctx, proxy) =>
            {
                proxy.Enabled = ctx.TaskSelectionType == TaskSelectionType.RegularTask;
            });

            Add(MenuCommandId.DeleteTask, (ctx, proxy) =>
            {
                proxy.Enabled = ctx.TaskSelectionType == TaskSelectionType.RegularTask;
            });

            #region ExpandAllTasks
            Add(MenuCommandId.ExpandAllTasks, (ctx, proxy) =>
            {
                proxy.Enabled = ctx.TaskSelectionProvider != null && ctx.TaskSelectionProvider.HasSelectedChildren;
            });
            #endregion

            #region HiddenTask
            Add(MenuCommandId.HiddenTask, (ctx, proxy) =>
            {
                // A task whose parent is hidden cannot toggle its own hidden flag. A null parent
                // counts as not hidden, so a regular task without a parent selection stays
                // enabled.
                proxy.Enabled = ctx.TaskSelectionType == TaskSelectionType.RegularTask
                    && !(ctx.ParentTaskSelection != null && ctx.ParentTaskSelection.IsHidden.ValueNative);
                proxy.Checked = ctx.TaskSelectionType == TaskSelectionType.RegularTask && ctx.ProjectSelection.IsHidden.ValueNative;
            });
            #endregion

            #region ModifyTask
            Add(MenuCommandId.ModifyTask, (ctx, proxy) =>
            {
                proxy.Enabled = ctx.TaskSelectionType == TaskSelectionType.RegularTask;
            });
            #endregion

            #region NewTask
            Add(MenuCommandId.NewTask, (ctx, proxy) =>
            {
                // Unlike most task commands, this one is also enabled when the root node is
                // selected.
                proxy.Enabled = ctx.TaskSelectionType == TaskSelectionType.RegularTask ||
                ctx.TaskSelectionType == TaskSelectionType.RootTask;
            });
            #endregion

            #region NewWorkItemFromTask
            Add(MenuCommandId.NewWorkItemFromTask, (ctx, proxy) =>
            {
                // Here and in the pin, favourite, start and continue-start commands, a container
                // task disables the item.
                proxy.Enabled = ctx.TaskSelectionType == TaskSelectionType.RegularTask && !ctx.ProjectSelection.IsContainer.ValueNative;
            });
            #endregion

            #region PasteStructure
            Add(MenuCommandId.PasteStructure, (ctx, proxy) =>
            {
                // Pasting needs an active clipboard in ClientCtx.VTasks and any task selection,
                // including the root.
                proxy.Enabled = ClientCtx.VTasks.IsClipboardActive
                    && ctx.TaskSelectionType != TaskSelectionType.None;
            });
            #endregion

            #region PinnedTask
            Add(MenuCommandId.PinnedTask, (ctx, proxy) =>
            {
                proxy.Enabled = ctx.TaskSelectionType == TaskSelectionType.RegularTask && !ctx.ProjectSelection.IsContainer.ValueNative;
                // Pinned and Favourite read the same Favourite field, so at most one of the two
                // items is checked for a given task.
                proxy.Checked = ctx.TaskSelectionType == TaskSelectionType.RegularTask && ctx.ProjectSelection.Favourite == ProjectFavourite.Pinned;
            });
            #endregion

            #region FavouriteTask
            Add(MenuCommandId.FavouriteTask, (ctx, proxy) =>
            {
                proxy.Enabled = ctx.TaskSelectionType == TaskSelectionType.RegularTask && !ctx.ProjectSelection.IsContainer.ValueNative;
                proxy.Checked = ctx.TaskSelectionType == TaskSelectionType.RegularTask && ctx.ProjectSelection.Favourite == ProjectFavourite.Favourite;
            });
            #endregion

            #region RenameTask
            Add(MenuCommandId.RenameTask, (ctx, proxy) =>
            {
                proxy.Enabled = ctx.TaskSelectionType == TaskSelectionType.RegularTask;
            });
            #endregion

            #region ReParentTask
            Add(MenuCommandId.ReparentTask, (ctx, proxy) =>
            {
                proxy.Enabled = ctx.TaskSelectionType == TaskSelectionType.RegularTask;
            });
            #endregion

            #region SortTask
            Add(MenuCommandId.SortTask, (ctx, proxy) =>
            {
                proxy.Enabled = ctx.TaskSelectionProvider != null && ctx.TaskSelectionProvider.HasSelectedChildren;
            });
            #endregion

            #region StartTask
            Add(MenuCommandId.StartTask, (ctx, proxy) =>
            {
                proxy.Enabled = ctx.TaskSelectionType == TaskSelectionType.RegularTask && !ctx.ProjectSelection.IsContainer.ValueNative;
            });
            #endregion

            Add(MenuCommandId.StartTaskCont, (ctx, proxy) =>
            {
                proxy.Enabled = ctx.TaskSelectionType == TaskSelectionType.RegularTask && !ctx.ProjectSelection.IsContainer.ValueNative;
            });

            #region StopReviewTask
            Add(MenuCommandId.StopReviewTask, (ctx, proxy) =>
            {
                // This item is enabled only for the task id the running job reports through
                // TaskIdRunning; selecting any other task disables it.
                proxy.Enabled = ctx.TaskSelectionType == TaskSelectionType.RegularTask && ctx.TaskSelectionId == ClientCtx.VJob.QrJob.TaskIdRunning();
            });
            #endregion

            #region StopTask
            Add(MenuCommandId.StopTask, (ctx, proxy) =>
            {
                proxy.Enabled = ctx.TaskSelectionType == TaskSelectionType.RegularTask && ctx.TaskSelectionId == ClientCtx.VJob.QrJob.TaskIdRunning();
            });
            #endregion

            #region NewWorkItem
            Add(MenuCommandId.NewWorkItem, (ctx, proxy) =>
            {
                // Ribbon buttons also allow a new work item when a regular task is selected in the
                // task view, while context menus need a work-item provider in the context.
                if (proxy.IsRibbon)
                {
                    proxy.Enabled = ctx.WorkItemSelectionProvider != null || ctx.TaskSelectionType == TaskSelectionType.RegularTask;
                }
                else
                {
                    proxy.Enabled = ctx.WorkItemSelectionProvider != null;
                }
            });
            #endregion

            #region NewWorkItemDate
            Add(MenuCommandId.NewWorkItemDate, (ctx, proxy) =>
            {
                if (proxy.IsRibbon)
                {
                    proxy.Enabled = ctx.TaskSelection != null;
                    if (ctx.TaskSelection != null)
                    {
                        // The ribbon caption is the resource text, a space, the task's Started
                        // date in the "d" short-date pattern of the app's date format provider,
                        // and then "...".
                        proxy.Text = string.Format("{0} {1}...",
                            MenuManagerResx.NewWorkItemMenuRibbon,
                            ctx.TaskSelection.Started.ToString("d", FormattingCenter.Date.GetFormatProvider()));
                    }
                }
                else
                {
                    // In the context menu the item hides once more than one work item is selected.
                    // With no task selected the caption is left as it was.
                    proxy.Visible = ctx.WorkItemsSelectedCount <= 1;
                    proxy.Enabled = ctx.TaskSelection != null;
                    if (ctx.TaskSelection != null)
                    {
                        proxy.Text = FormatCaptionForRibbonNewWorkItem((DbDateWn)ctx.TaskSelection.Started);
                    }
                }
            });
            #endregion

            #region NewWorkItemCont
            Add(MenuCommandId.NewWorkItemCont, (ctx, proxy) =>
            {
                // Ribbon buttons stay visible whatever the selection count; only context-menu
                // items hide for a multi-selection.
                proxy.Visible = proxy.IsRibbon || ctx.WorkItemsSelectedCount <= 1;
                proxy.Enabled = ctx.TaskSelection != null;
            });
            #endregion

            #region ModifyWorkItem
            Add(MenuCommandId.ModifyWorkItem, (ctx, proxy) =>
            {
                // This pairs with ModifyWorkItems. With 0 or 1 work items selected this item shows
                // and the plural one hides, and with 2 or more it is the reverse, so exactly one
                // of the two is shown.
                proxy.Visible = ctx.WorkItemsSelectedCount <= 1;
                proxy.Enabled = ctx.TaskSelection != null;
            });
            #endregion

            #region ModifyWorkItems
            Add(MenuCommandId.ModifyWorkItems, (ctx, proxy) =>
            {
                // The chained assignment sets Visible first and then Enabled, both to the same
                // value.
                proxy.Enabled = proxy.Visible = ctx.WorkItemsSelectedCount > 1;
            });
            #endregion

            #region DeleteWorkItem
            Add(MenuCommandId.DeleteWorkItem, (ctx, proxy) =>
            {
                // This uses the same single/plural pairing as ModifyWorkItem and ModifyWorkItems.
                proxy.Visible = ctx.WorkItemsSelectedCount <= 1;
                proxy.Enabled = ctx.TaskSelection != null;
            });
            #endregion

            #region DeleteWorkItems
            Add(MenuCommandId.DeleteWorkItems, (ctx, proxy) =>
            {
                proxy.Enabled = proxy.Visible = ctx.WorkItemsSelectedCount > 1;
            });
            #endregion

            #region GroupDuplicate
            Add(MenuCommandId.GroupWiDuplicate, (ctx, proxy) =>
            {
                // Only Visible is set, so this id also works with a separator proxy, whose Checked
                // and Text throw.
                proxy.Visible = ctx.WorkItemsSelectedCount <= 1;
            });
            #endregion

            #region DuplicateWorkItem
            Add(MenuCommandId.DuplicateWorkItem, (ctx, proxy) =>
            {
                proxy.Visible = proxy.IsRibbon || ctx.WorkItemsSelectedCount <= 1;
                proxy.Enabled = ctx.TaskSelection != null;
            });
            #endregion

            #region DuplicateWorkItemToday
            Add(MenuCommandId.DuplicateWorkItemToday, (ctx, proxy) =>
            {
                proxy.Visible = proxy.IsRibbon || ctx.WorkItemsSelectedCount <= 1;
                // The ?. and ?? operators turn a null selection into false instead of calling
                // CanBeDuplicatedForToday.
                proxy.Enabled = ctx.TaskSelection?.CanBeDuplicatedForToday() ?? false;
            });
            #endregion

            #region GroupWiStart
            Add(MenuCommandId.GroupWiStart, (ctx, proxy) =>
            {
                proxy.Visible = ctx.WorkItemsSelectedCount <= 1;
            });
            #endregion

            #region StartSameTask
            Add(MenuCommandId.StartSameTask, (ctx, proxy) =>
            {
                proxy.Visible = proxy.IsRibbon || ctx.WorkItemsSelectedCount <= 1;
                proxy.Enabled = ctx.TaskSelection != null;
            });
            #endregion

            #region StartSameTaskCont
            Add(MenuCommandId.StartSameTaskCont, (ctx, proxy) =>
            {
                proxy.Visible = proxy.IsRibbon || ctx.WorkItemsSelectedCount <= 1;
                proxy.Enabled = ctx.TaskSelection != null;
            });
            #endregion

            #region RestartWorkItem
            Add(MenuCommandId.RestartWorkItem, (ctx, proxy) =>
            {
                proxy.Visible = proxy.IsRibbon || ctx.WorkItemsSelectedCount <= 1;
                // Restarting is blocked while the job reports that it is running, even when a work
                // item is selected.
                proxy.Enabled = ctx.TaskSelection != null && (!ClientCtx.VJob.QrJob.IsRunning());
            });
            #endregion

            #region CopyToClipboardWorkItems
            Add(MenuCommandId.CopyWorkItemsToClipboard, (ctx, proxy) =>
            {
                // The total count is used, not the selected count, so copying is enabled with
                // nothing selected as long as the list has items.
                proxy.Enabled = ctx.WorkItemsCount > 0;
            });
            #endregion

            #region GroupWiModifyTask
            Add(MenuCommandId.GroupWiModifyTask, (ctx, proxy) =>
            {
                proxy.Visible = ctx.WorkItemsSelectedCount <= 1;
            });
            #endregion

            #region ModifyTaskFromWorkItem
            Add(MenuCommandId.ModifyTaskFromWorkItem, (ctx, proxy) =>
            {
                proxy.Visible = ctx.WorkItemsSelectedCount <= 1;
                // The item is visible for 0 or 1 selected but enabled only for exactly 1, so an
                // empty selection shows it greyed out.
                proxy.Enabled = ctx.WorkItemsSelectedCount == 1;
            });
            #endregion

            #region ModifyTaskRibbon
            Add(MenuCommandId.ModifyTaskRibbon, (ctx, proxy) =>
            {
                // When both providers are present the task provider takes precedence; the
                // work-item branch runs only when no task provider is set.
                if (ctx.TaskSelectionProvider != null)
                {
                    proxy.Enabled = ctx.TaskSelectionType == TaskSelectionType.RegularTask;
                }
                else if (ctx.WorkItemSelectionProvider != null)
                {
                    proxy.Enabled = ctx.WorkItemsSelectedCount == 1;
                }
                else
                {
                    proxy.Enabled = false;
                }
            });
            #endregion

            #region ModifyWorkItemRibbon
            Add(MenuCommandId.ModifyWorkItemRibbon, (ctx, proxy) =>
            {
                var count = ctx.WorkItemsSelectedCount;
                // One ribbon button covers both cases: 3 selected gives an enabled button with the
                // plural caption, 1 gives the singular, and 0 disables it with the singular
                // caption.
                proxy.Enabled = count > 0;
                proxy.Text = count > 1 ? MenuManagerResx.ModifyWorkItems : MenuManagerResx.ModifyWorkItem;
            });
            #endregion

            #region DeleteWorkItemRibbon
            Add(MenuCommandId.DeleteWorkItemRibbon, (ctx, proxy) =>
            {
                var count = ctx.WorkItemsSelectedCount;
                proxy.Enabled = count > 0;
                proxy.Text = count > 1 ? MenuManagerResx.DeleteWorkItems : MenuManagerResx.DeleteWorkItem;
            });
            #endregion

            Add(MenuCommandId.GotoPeriodPrev, (ctx, proxy) =>
            {
                // A missing work-item list counts as PolicyAnalysisPeriod.Independent, so period navigation is
                // disabled rather than throwing.
                proxy.Enabled = (ctx.AdapterWorkItemList?.AnalysisPeriod ?? PolicyAnalysisPeriod.Independent) != PolicyAnalysisPeriod.Independent;
            });

            Add(MenuCommandId.GotoPeriodNext, (ctx, proxy) =>
            {
                proxy.Enabled = (ctx.AdapterWorkItemList?.AnalysisPeriod ?? PolicyAnalysisPeriod.Independent) != PolicyAnalysisPeriod.Independent;
            });
        }
        
        private static int CalcActionTableSize()
        {
            // Cast<int> unboxes each enum value, so the enum must be int-backed. For example, a
            // largest value of 40 gives 41 slots, indexed 0 to 40.
            return Enum.GetValues(typeof(MenuCommandId)).Cast<int>().Max() + 1;
        }

        private static void Add(MenuCommandId menuCommandId, Action<MenuContext, MenuUIProxy> menuUpdateAction)
        {
            // If an id is registered twice, the later delegate replaces the earlier one.
            MenuActions[(int)menuCommandId] = menuUpdateAction;
        }

        /// <summary>
        /// Throws when the id is past the end of the table or has no delegate registered; otherwise
        /// the delegate runs synchronously on the caller's thread.
        /// </summary>
        public static void Update(MenuCommandId menuCommandId, MenuContext menuContext, MenuUIProxy uiProxy)
        {
            if (MenuActions.Length <= (int)menuCommandId)
                throw ExceptionFactory.MenuManager_CommandIndexOutOfRange(menuCommandId, MenuActions.Length);

            var action = MenuActions[(int) menuCommandId];
            if (action == null)
                throw ExceptionFactory.MenuManager_NoMenuAction(menuCommandId);

            action(menuContext, uiProxy);
        }

        /// <summary>
        /// Builds the caption from the resource text, a space, the short date and "..."; the
        /// context-menu branch of NewWorkItemDate calls it.
        /// </summary>
        public static string FormatCaptionForRibbonNewWorkItem(DbDateWn date)
        {
            return string.Format("{0} {1}...", MenuManagerResx.NewWorkItemMenuRibbon,
                date.ToString("d", FormattingCenter.Date.GetFormatProvider()));
        }
    }
}
