/*
 * Builds ApplicationException objects whose message text comes from the ExceptionFactoryResx entry
 * named exactly like each method. Where the method takes arguments, String.Format fills them into
 * that entry's placeholders in parameter order. Members are grouped in regions by the component
 * that reports the error. Two behaviours coexist. The TaskCache members only create and return the
 * exception, leaving the throw to the caller. All other members throw it themselves, so a caller
 * written as throw ExceptionFactory.X(...) stops inside the factory call and its own throw is
 * never reached. Ids, enum values and numbers are converted to text by String.Format.
 */
using System;
using Soldetix.Auriga.Db.Types;
using System.Resources;
using CyroRo.Server;

namespace CyroRo.Apps
{
    static partial class ExceptionFactory
    {

        #region TaskTreeView
        /// <summary>
        /// Throws rather than returns, so the stack trace starts in this method and execution never
        /// returns to the caller. The task id goes into placeholder {0} of the resource text.
        /// </summary>
        internal static Exception TaskTreeView_MissingNode(DbIntWn taskId)
        {
            throw new System.ApplicationException(String.Format(ExceptionFactoryResx.TaskTreeView_MissingNode, taskId));
        }

        internal static Exception TaskTreeView_MissingNodeInList(DbIntWn taskId)
        {
            throw new System.ApplicationException(String.Format(ExceptionFactoryResx.TaskTreeView_MissingNodeInList, taskId));
        }

        internal static Exception TaskTreeView_NoDeletingNodeInMapper(DbIntWn taskId)
        {
            throw new System.ApplicationException(String.Format(ExceptionFactoryResx.TaskTreeView_NoDeletingNodeInMapper, taskId));
        }

        /// <summary>
        /// Both arguments are enum values, so the message shows their member names, or bare numbers
        /// for undefined values. The previous status fills {0} and the current one fills {1}.
        /// </summary>
        internal static Exception TaskTreeView_InvalidTaskVisStatus(TaskVisibilityStatus statusPre, TaskVisibilityStatus statusNow)
        {
            throw new System.ApplicationException(string.Format(ExceptionFactoryResx.TaskTreeView_InvalidTaskVisStatus, statusPre, statusNow));
        }

        internal static Exception TaskTreeView_NotInSortList(DbIntWn taskId)
        {
            throw new System.ApplicationException(string.Format(ExceptionFactoryResx.TaskTreeView_NotInSortList, taskId));
        }

        /// <summary>
        /// {0} is the task being checked and {1} the id it collided with. The companion method
        /// below reports the colliding id together with its position in the sort list instead.
        /// </summary>
        internal static Exception TaskTreeView_SortListIdCollision1(DbIntWn taskId, DbIntWn chkTaskId)
        {
            throw new System.ApplicationException(string.Format(ExceptionFactoryResx.TaskTreeView_SortListIdCollision1, taskId, chkTaskId));
        }

        /// <summary>
        /// {0} is the colliding task id and {1} the integer position at which it was found, as
        /// passed by the caller.
        /// </summary>
        internal static Exception TaskTreeView_SortListIdCollision2(DbIntWn chkTaskId, int index)
        {
            throw new System.ApplicationException(string.Format(ExceptionFactoryResx.TaskTreeView_SortListIdCollision2, chkTaskId, index));
        }

        /// <summary>
        /// The excluded variant reports two ids, the excluded task in {0} and the root in {1}. The
        /// included variant below reports only the root.
        /// </summary>
        internal static Exception TaskTreeView_NoPartialReinitWhileExcluded(DbIntWn excludeTaskId, DbIntWn rootTaskId)
        {
            throw new System.ApplicationException(string.Format(ExceptionFactoryResx.TaskTreeView_NoPartialReinitWhileExcluded, excludeTaskId, rootTaskId));
        }

        internal static Exception TaskTreeView_NoPartialReinitWhileIncluded(DbIntWn rootTaskId)
        {
            throw new System.ApplicationException(string.Format(ExceptionFactoryResx.TaskTreeView_NoPartialReinitWhileIncluded, rootTaskId));
        }

        /// <summary>
        /// procedureName is inserted as given. String.Format renders a null argument as an empty
        /// string, so a null name yields a message with a gap rather than a failure.
        /// </summary>
        internal static Exception TaskTreeView_InvalidOpForPartialExc(string procedureName)
        {
            throw new System.ApplicationException(String.Format(ExceptionFactoryResx.TaskTreeView_InvalidOpForPartialExc, procedureName));
        }

        internal static Exception TaskTreeView_InvalidOpForPartialInc(string procedureName)
        {
            throw new System.ApplicationException(String.Format(ExceptionFactoryResx.TaskTreeView_InvalidOpForPartialInc, procedureName));
        }
        #endregion

        #region ViewBase

        /// <summary>
        /// viewType is free text chosen by the caller, usually a type name, placed in {0}.
        /// </summary>
        internal static Exception ViewBase_NoLink(string viewType)
        {
            throw new System.ApplicationException(String.Format(ExceptionFactoryResx.ViewBase_NoLink, viewType));
        }

        internal static Exception ViewBase_NotInitialized(string viewType)
        {
            throw new System.ApplicationException(String.Format(ExceptionFactoryResx.ViewBase_NotInitialized, viewType));
        }
        #endregion

        #region ServerLink

        /// <summary>
        /// Has no placeholders, so the resource text becomes the message unchanged without passing
        /// through String.Format. Any braces in it are therefore not interpreted.
        /// </summary>
        internal static Exception ViewBase_NoLinkedOnClose()
        {
            throw new System.ApplicationException(ExceptionFactoryResx.ViewBase_NoLinkedOnClose);
        }

        internal static Exception ViewBase_LinkedOnOpened()
        {
            throw new System.ApplicationException(ExceptionFactoryResx.ViewBase_LinkedOnOpened);
        }

        /// <summary>
        /// ServerLink.UnregisterView passes the view's short GetType().Name here.
        /// ServerLink.RegisterView passes GetType().FullName to the already-registered variant
        /// below, so the two messages name types differently.
        /// </summary>
        internal static Exception ServerLink_ViewNotRegistered(string viewType)
        {
            throw new System.ApplicationException(string.Format(ExceptionFactoryResx.ServerLink_ViewNotRegistered, viewType));
        }

        internal static Exception ServerLink_ViewAlreadyRegistered(string viewType)
        {
            throw new System.ApplicationException(string.Format(ExceptionFactoryResx.ServerLink_ViewAlreadyRegistered, viewType));
        }
        #endregion

        #region TaskCache

        /// <summary>
        /// From this method through the end of the TaskCache region, the exception is only
        /// returned. The caller must throw it; a call without throw has no effect.
        /// </summary>
        internal static Exception TaskCache_AddNullTaskOrder(DbIntWn taskId)
        {
            return new ApplicationException(string.Format(ExceptionFactoryResx.TaskCache_AddNullTaskOrder, taskId));
        }

        internal static Exception TaskCache_AddOrderDuplicated(DbIntWn taskId, DbIntWn taskOrder)
        {
            return new ApplicationException(String.Format(ExceptionFactoryResx.TaskCache_AddOrderDuplicated, taskId, taskOrder));
        }

        internal static Exception TaskCache_NoTaskParent(DbIntWn taskId, DbIntWn parentTaskId)
        {
            return new ApplicationException(String.Format(ExceptionFactoryResx.TaskCache_NoTaskParent, taskId, parentTaskId));
        }

        internal static Exception TaskCache_TaskNotFound(DbIntWn taskId)
        {
            return new ApplicationException(String.Format(ExceptionFactoryResx.TaskCache_TaskNotFound, taskId));
        }

        internal static Exception TaskCache_NullTaskNotFound()
        {
            return new ApplicationException(ExceptionFactoryResx.TaskCache_NullTaskNotFound);
        }

        internal static Exception TaskCache_DuplicatedIdOnAdd(DbIntWn taskId)
        {
            return new ApplicationException(String.Format(ExceptionFactoryResx.TaskCache_DuplicatedIdOnAdd, taskId));
        }

        internal static Exception TaskCache_DuplicatedIdOnStructureAdd(DbIntWn taskId)
        {
            return new ApplicationException(String.Format(ExceptionFactoryResx.TaskCache_DuplicatedIdOnStructureAdd, taskId));
        }

        /// <summary>
        /// The TaskChangedFields value is formatted by its enum ToString into {0}.
        /// </summary>
        internal static Exception TaskCache_ProhibitedTaskFieldChange(TaskChangedFields taskChangedFields)
        {
            return new ApplicationException(String.Format(ExceptionFactoryResx.TaskCache_ProhibitedTaskFieldChange, taskChangedFields));
        }

        /// <summary>
        /// Reports which task ({0}) had which prohibited fields ({1}), unlike the method above,
        /// which names only the fields.
        /// </summary>
        internal static Exception TaskCache_ProhibitedTaskFieldChangeForOrder(DbIntWn taskId, TaskChangedFields taskChangedFields)
        {
            return new ApplicationException(String.Format(ExceptionFactoryResx.TaskCache_ProhibitedTaskFieldChangeForOrder, taskId, taskChangedFields));
        }

        /// <summary>
        /// changedFields fills {0} and changedFieldsSrv fills {1}, following the parameter order.
        /// </summary>
        internal static Exception TaskCache_InvalidTaskFieldChange(TaskChangedFields changedFields, TaskChangedFields changedFieldsSrv)
        {
            return new ApplicationException(String.Format(ExceptionFactoryResx.TaskCache_InvalidTaskFieldChange, changedFields, changedFieldsSrv));
        }

        internal static Exception TaskCache_NoTaskInInternalList(DbIntWn taskId)
        {
            return new ApplicationException(String.Format(ExceptionFactoryResx.TaskCache_NoTaskInInternalList, taskId));
        }

        internal static Exception TaskCache_NoInternalListForTask(DbIntWn taskId)
        {
            return new ApplicationException(String.Format(ExceptionFactoryResx.TaskCache_NoInternalListForTask, taskId));
        }

        internal static Exception TaskCache_RemoveNonExistingFromDict(DbIntWn taskId)
        {
            return new ApplicationException(String.Format(ExceptionFactoryResx.TaskCache_RemoveNonExistingFromDict, taskId));
        }

        internal static Exception TaskCache_UpdateNullTaskOrder(DbIntWn taskId)
        {
            return new ApplicationException(String.Format(ExceptionFactoryResx.TaskCache_UpdateNullTaskOrder, taskId));
        }

        /// <summary>
        /// The two lengths are passed to String.Format in the reverse of the parameter order. For
        /// example, taskId 12 with internalTaskArrayLen 5 and taskArrayLen 7 puts 7 into {1} and 5
        /// into {2}.
        /// </summary>
        internal static Exception TaskCache_OrderInvalidArrayLength(DbIntWn taskId, int internalTaskArrayLen, int taskArrayLen)
        {
            return new ApplicationException(
                String.Format(ExceptionFactoryResx.TaskCache_OrderInvalidArrayLength, taskId, taskArrayLen, internalTaskArrayLen));
        }
        #endregion

        #region AdapterStatistics

        /// <summary>
        /// Throwing resumes here and continues to the end of the class. The message has no
        /// placeholders.
        /// </summary>
        internal static Exception AdapterStatistics_ControlsNotInitialized()
        {
            throw new ApplicationException(ExceptionFactoryResx.AdapterStatistics_ControlsNotInitialized);
        }
        #endregion

        #region AdapterWorkItems

        /// <summary>
        /// Takes a WiColumnId enum value, shown by name. The next method takes a raw integer index
        /// instead.
        /// </summary>
        internal static Exception AdapterWorkItems_ColumnIndexNotExisting(WiColumnId columnId)
        {
            throw new ApplicationException(String.Format(ExceptionFactoryResx.AdapterWorkItems_ColumnIndexNotExisting, columnId));
        }

        /// <summary>
        /// {0} receives the out-of-range integer index as given.
        /// </summary>
        internal static Exception AdapterWorkItems_ColumnIndexOutOfRange(int index)
        {
            throw new ApplicationException(string.Format(ExceptionFactoryResx.AdapterWorkItems_ColumnIndexOutOfRange, index));
        }

        internal static Exception AdapterWorkItems_RecalcSelectedItemsTotal()
        {
            throw new ApplicationException(ExceptionFactoryResx.AdapterWorkItems_RecalcSelectedItemsTotal);
        }
        #endregion

        #region QuickTaskView

        /// <summary>
        /// The null-cache and null-update variants carry fixed texts. The size variants below add
        /// the offending count in {0}.
        /// </summary>
        internal static Exception QuickTaskView_NullCache()
        {
            throw new ApplicationException(ExceptionFactoryResx.QuickTaskView_NullCache);
        }

        internal static Exception QuickTaskView_CacheSize(int cacheSize)
        {
            throw new ApplicationException(string.Format(ExceptionFactoryResx.QuickTaskView_CacheSize, cacheSize));
        }

        internal static Exception QuickTaskView_NullUpdate()
        {
            throw new ApplicationException(ExceptionFactoryResx.QuickTaskView_NullUpdate);
        }

        internal static Exception QuickTaskView_UpdateSize(int updateSize)
        {
            throw new ApplicationException(string.Format(ExceptionFactoryResx.QuickTaskView_UpdateSize, updateSize));
        }

        /// <summary>
        /// sourceId fills {0} and targetId fills {1}, so the message shows both ids of the
        /// mismatched pair.
        /// </summary>
        internal static Exception QuickTaskView_UpdateId(DbIntWn sourceId, DbIntWn targetId)
        {
            throw new ApplicationException(string.Format(ExceptionFactoryResx.QuickTaskView_UpdateId, sourceId, targetId));
        }
        #endregion

        #region MenuManager

        /// <summary>
        /// {0} is the command id enum value and {1} the capacity it was checked against.
        /// </summary>
        internal static Exception MenuManager_CommandIndexOutOfRange(MenuCommandId menuCommandId, int maxCapacity)
        {
            throw new ApplicationException(string.Format(ExceptionFactoryResx.MenuManager_CommandIndexOutOfRange, menuCommandId, maxCapacity));
        }

        internal static Exception MenuManager_NoMenuAction(MenuCommandId menuCommandId)
        {
            throw new ApplicationException(string.Format(ExceptionFactoryResx.MenuManager_NoMenuAction, menuCommandId));
        }

        /// <summary>
        /// Only type.Name is used, so types with the same short name in different namespaces
        /// produce identical messages. A null type raises NullReferenceException before any
        /// ApplicationException is created.
        /// </summary>
        internal static Exception MenuManager_ProxyProperty(Type type, string propertyName)
        {
            throw new ApplicationException(string.Format(ExceptionFactoryResx.MenuManager_ProxyProperty, type.Name, propertyName));
        }

        internal static Exception MenuManager_ProxyPropertyCond(Type type, string propertyName)
        {
            throw new ApplicationException(string.Format(ExceptionFactoryResx.MenuManager_ProxyPropertyCond, type.Name, propertyName));
        }
        #endregion

        #region UICenter

        /// <summary>
        /// Fixed text with no arguments. Like the rest of this region it is thrown, not returned.
        /// </summary>
        internal static Exception UICenter_NoUIProvider()
        {
            throw new ApplicationException(ExceptionFactoryResx.UICenter_NoUIProvider);
        }
        #endregion
    }
}
