/*
 * Builds ApplicationException objects for internal server faults, each with a message taken from
 * ExceptionFactoryResx. When values are needed, they are merged in with string.Format, which calls
 * ToString on each argument. Like ExceptionBusiness, every method returns the exception without
 * throwing it. Because the return type is Exception, callers get no business code, unlike the
 * BusinessException cases.
 */
using System;
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Server
{
    internal static class ExceptionFactory
    {
        /// <summary>
        /// This method passes the resource text straight through with no formatting.
        /// </summary>
        internal static Exception Business_NoLogicLayer()
        {
            return (new ApplicationException(ExceptionFactoryResx.Business_NoLogicLayer));
        }

        /// <summary>
        /// The unit name fills the resource's first format placeholder. If the resource asks for
        /// more arguments than are given, string.Format throws FormatException.
        /// </summary>
        internal static Exception Business_AlreadyOpen(string businessUnitName)
        {
            return (new ApplicationException(
                    string.Format(ExceptionFactoryResx.Business_AlreadyOpen, businessUnitName)
                    )
            );
        }

        internal static Exception Business_DatabaseNotOpen()
        {
            return (new ApplicationException(ExceptionFactoryResx.Business_DatabaseNotOpen));
        }

        /// <summary>
        /// The task id is formatted through its own ToString.
        /// </summary>
        internal static Exception LogicLayer_ParentTaskNotFound(DbIntWn taskId)
        {
            return new ApplicationException(string.Format(ExceptionFactoryResx.LogicLayer_ParentTaskNotFound, taskId));
        }

        /// <summary>
        /// The changed-fields value is formatted through its ToString, so the message shows
        /// whatever that method returns.
        /// </summary>
        internal static Exception LogicLayer_ProhibitedTaskFieldChange(TaskChangedFields taskChangedFields)
        {
            return (new ApplicationException(
                    string.Format(ExceptionFactoryResx.LogicLayer_ProhibitedTaskFieldChange, taskChangedFields)
                    )
            );
        }

        /// <summary>
        /// This method and the next one differ only in their resource text, one for a duplicate
        /// name and one for a duplicate nickname.
        /// </summary>
        internal static Exception LogicLayer_UnexpectedDuplicateNameExc()
        {
            return (new ApplicationException(ExceptionFactoryResx.LogicLayer_UnexpectedDuplicateNameExc));
        }

        internal static Exception LogicLayer_UnexpectedDuplicateNicknameExc()
        {
            return (new ApplicationException(ExceptionFactoryResx.LogicLayer_UnexpectedDuplicateNicknameExc));
        }

        /// <summary>
        /// The procedure name is merged into the message, so the message can say which procedure
        /// found a job already running.
        /// </summary>
        internal static Exception LogicLayer_JobAlreadyRunning(String procedureName)
        {
            return (new ApplicationException(
                string.Format(
                    ExceptionFactoryResx.LogicLayer_JobAlreadyRunning,
                    procedureName)));
        }

        /// <summary>
        /// This method and the other argument-free ones below use their resource text as the
        /// message without change.
        /// </summary>
        internal static Exception LogicLayer_JobNotRunning()
        {
            return (new ApplicationException(ExceptionFactoryResx.LogicLayer_JobNotRunning));
        }

        /// <summary>
        /// It is formatted like the already-running case, with the procedure name as the only
        /// argument.
        /// </summary>
        internal static Exception LogicLayer_NoJobRecord(String procedureName)
        {
            return (new ApplicationException(
                string.Format(
                    ExceptionFactoryResx.LogicLayer_NoJobRecord,
                    procedureName)));
        }

        internal static Exception LogicLayer_NoLastWorkItem()
        {
            return (new ApplicationException(ExceptionFactoryResx.LogicLayer_NoLastWorkItem));
        }

        internal static Exception LogicLayer_NoDbVersion()
        {
            return (new ApplicationException(ExceptionFactoryResx.LogicLayer_NoDbVersion));
        }

        /// <summary>
        /// The enum is cast to int before formatting, so the message shows the number, not the
        /// member name.
        /// </summary>
        internal static Exception LogicLayer_TaskOrder(ProjectSortOrder sortOrder)
        {
            return (new ApplicationException(string.Format(ExceptionFactoryResx.LogicLayer_TaskOrder, (int) sortOrder)));
        }

        /// <summary>
        /// Each reparent method formats only the ids it receives.
        /// </summary>
        internal static Exception LogicLayer_ReparentSelf(DbIntWn taskId)
        {
            return new ApplicationException(string.Format(ExceptionFactoryResx.LogicLayer_ReparentSelf, taskId));
        }

        internal static Exception LogicLayer_ReparentSame(DbIntWn taskId)
        {
            return new ApplicationException(string.Format(ExceptionFactoryResx.LogicLayer_ReparentSame, taskId));
        }

        /// <summary>
        /// The task id fills placeholder zero and the parent id fills placeholder one.
        /// </summary>
        internal static Exception LogicLayer_ReparentChild(DbIntWn taskId, DbIntWn parentId)
        {
            return new ApplicationException(string.Format(ExceptionFactoryResx.LogicLayer_ReparentChild, taskId,
                                                          parentId));
        }

        /// <summary>
        /// Here the order is reversed: the parent id comes first and the child id second.
        /// </summary>
        internal static Exception LogicLayer_TaskCheckParent(DbIntWn parentId,
                                                             DbIntWn childId)
        {
            return new ApplicationException(string.Format(ExceptionFactoryResx.LogicLayer_TaskCheckParent, parentId,
                                                          childId));
        }

        /// <summary>
        /// This method covers the nickname clash during a structure paste that ExceptionBusiness
        /// has no method for.
        /// </summary>
        internal static Exception LogicLayer_ProjectNicknameDuplicatePasteStructure()
        {
            return new ApplicationException(ExceptionFactoryResx.LogicLayer_ProjectNicknameDuplicatePasteStructure);
        }
    }

}
