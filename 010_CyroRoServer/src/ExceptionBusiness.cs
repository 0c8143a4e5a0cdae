/*
 * Builds the BusinessException objects that the server's business rules report. Each method
 * returns a new exception through BusinessException.Make and does not throw it, so the caller must
 * throw it. The three database-file methods also pass a code from ExceptionBusinessCodes. All the
 * others pass only resource text from ExceptionBusinessResx, plus any names, times or lengths that
 * the message needs.
 */
using System;
using Soldetix.Auriga.Bs.Core;

namespace CyroRo.Server
{
    internal static class ExceptionBusiness
    {
        /// <summary>
        /// SqlCE: The password given for the database is incorrect
        /// </summary>
        internal static BusinessException MsSqlCompactInvalidPassword()
        {
            // This is the only method here that pairs a code with a resource text and passes no
            // other values.
            return (BusinessException.Make(ExceptionBusinessCodes.Password,
                                           ExceptionBusinessResx.MsSqlCompactInvalidPassword));
        }

        /// <summary>
        /// SqlCE: another process has the database open for content
        /// </summary>
        internal static BusinessException MsSqlCompactSharingViolation(Exception innerException, string filename)
        {
            // The innerException argument is not passed to Make. Only the code, the resource text
            // and the filename reach the exception.
            return (BusinessException.Make(ExceptionBusinessCodes.Sharing,
                                                     ExceptionBusinessResx.
                                                         MsSqlCompactSharingViolation, filename));
        }

        /// <summary>
        /// SqlCE: The database file is read only
        /// </summary>
        internal static BusinessException MsSqlCompactAccessDenied(Exception innerException, string filename)
        {
            // Built the same way as the sharing case, but with the AccessDenied code. Here too,
            // only the filename goes into the exception.
            return (BusinessException.Make(ExceptionBusinessCodes.AccessDenied,
                                                     ExceptionBusinessResx.
                                                         MsSqlCompactAccessDenied, filename));
        }

        /// <summary>
        /// This method and the next two differ only in which resource text they use, so callers can
        /// report adding, updating, or updating many work items against a container task.
        /// </summary>
        internal static BusinessException Logic_CannotAddWorkItem_ContainerTask(string taskName)
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_CannotAddWorkItem_ContainerTask,
                                                     taskName));
        }

        internal static BusinessException Logic_Cannot_UpdateWorkItem_ContainerTask(string taskName)
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_Cannot_UpdateWorkItem_ContainerTask,
                                                     taskName));
        }

        internal static BusinessException Logic_Cannot_UpdateManyWorkItem_ContainerTask(string taskName)
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_Cannot_UpdateManyWorkItem_ContainerTask, taskName));
        }

        /// <summary>
        /// This method and the following ones that take no arguments pass only their resource text
        /// to Make, so the message carries no names or values.
        /// </summary>
        internal static BusinessException Logic_CannotDeleteTaskWhileRunning()
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_CannotDeleteTaskWhileRunning));
        }

        internal static BusinessException Logic_CannotMakeContainer_IsRunning()
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_CannotMakeContainer_IsRunning));
        }

        internal static BusinessException Logic_CannotMakeContainer_WorkItems()
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_CannotMakeContainer_WorkItems));
        }

        /// <summary>
        /// The task name is passed to Make after the resource text.
        /// </summary>
        internal static BusinessException Logic_CannotStart_ContainerTask(string taskName)
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_CannotStart_ContainerTask,
                                                     taskName));
        }

        /// <summary>
        /// It is declared public, but because the class is internal it can still be reached only
        /// from within this assembly.
        /// </summary>
        public static BusinessException Logic_DbSid_Empty()
        {
            return BusinessException.Make(ExceptionBusinessResx.Logic_DbSid_Empty);
        }

        /// <summary>
        /// The Create, Update and Reparent methods come in pairs, one for a duplicate name and one
        /// for a duplicate nickname. Callers choose the pair that matches the operation.
        /// </summary>
        internal static BusinessException Logic_DuplicateTaskNameCreate(string taskName)
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_DuplicateTaskNameCreate, taskName));
        }

        internal static BusinessException Logic_DuplicateTaskNicknameCreate(string nickName)
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_DuplicateTaskNicknameCreate, nickName));
        }

        internal static BusinessException Logic_DuplicateTaskNameUpdate(string taskName)
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_DuplicateTaskNameUpdate, taskName));
        }

        internal static BusinessException Logic_DuplicateTaskNicknameUpdate(string nickName)
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_DuplicateTaskNicknameUpdate, nickName));
        }

        internal static BusinessException Logic_DuplicateTaskNameReparent(string taskName)
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_DuplicateTaskNameReparent, taskName));
        }

        internal static BusinessException Logic_DuplicateTaskNicknameReparent(string nickName)
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_DuplicateTaskNicknameReparent, nickName));
        }

        /// <summary>
        /// The structure-paste case has only a name variant here. A duplicate nickname during a
        /// paste is reported through ExceptionFactory instead.
        /// </summary>
        internal static BusinessException Logic_DuplicateTaskNamePasteStruct(string taskName)
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_DuplicateTaskNamePasteStruct, taskName));
        }

        internal static BusinessException Logic_PinnedAndFavCannotBeContainers()
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_PinnedAndFavCannotBeContainers));
        }

        /// <summary>
        /// The given time is passed to Make as it is, with no conversion.
        /// </summary>
        internal static BusinessException Logic_CannotStartCont_LaterThenNow(Soldetix.Auriga.Db.Types.DbTimeWn lastRegisteredTime)
        {
            return (BusinessException.Make(
                    ExceptionBusinessResx.Logic_CannotStartCont_LaterThenNow,
                    lastRegisteredTime
                    )
            );
        }

        internal static BusinessException Logic_CannotStartCont_NoWorkItem()
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_CannotStartCont_NoWorkItem));
        }

        internal static BusinessException Logic_CannotRestartWi_JobRunning()
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_CannotRestartWi_JobRunning));
        }

        /// <summary>
        /// Both finished times are passed in this order: the work item's time first, then the last
        /// work item's time.
        /// </summary>
        internal static BusinessException Logic_CannotRestartWi_NoLast(Soldetix.Auriga.Db.Types.DbTimeWn rsWorkItemFinished,
                                                                   Soldetix.Auriga.Db.Types.DbTimeWn
                                                                       lastWorkItemFinished)
        {
            return (BusinessException.Make(
                    ExceptionBusinessResx.Logic_CannotRestartWi_NoLast,
                    rsWorkItemFinished, lastWorkItemFinished)
            );
        }

        /// <summary>
        /// The task name is passed through so the message can name the task whose hidden state was
        /// refused.
        /// </summary>
        internal static BusinessException Logic_CannotChangeHidden_ParentHidden(string taskName)
        {
            return (BusinessException.Make(ExceptionBusinessResx.Logic_CannotChangeHidden_ParentHidden,
                                                     taskName));
        }

        /// <summary>
        /// The limit is passed as an int for the paste-structure name-length message.
        /// </summary>
        internal static BusinessException Logic_LongName_PasteStruct(int maxLength)
        {
            return (BusinessException.Make( ExceptionBusinessResx.Logic_LongName_PasteStruct,
                                            maxLength));
        }
    }
}
