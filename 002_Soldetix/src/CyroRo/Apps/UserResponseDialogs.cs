/*
 * Shows modal question dialogs that ask the user to confirm actions on tasks and work items, and
 * turns the button pressed into a bool or a running-task policy. Each public method builds an
 * InformationDialog with the question icon, then adds its buttons, in most cases a help button,
 * and caption/value detail rows such as task, start time and duration. It then hands the dialog to
 * RunQuestDialog, which runs it, disposes it and rejects a result with no button. The yes/no
 * methods return true only for the yes button, whose label is the affirmative action, and the
 * two-button methods return true only for the first button.
 */
using System;

using Belsavo.Help;

using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Win32.Enum;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework.Forms;

namespace CyroRo.Apps
{
    public static class UserResponseDialogs
    {
        /// <summary>
        /// Every dialog here shares the question icon; only caption and body text differ.
        /// </summary>
        private static InformationDialog GetQuestionInstance( string captionText, string msgText )
        {
            return InformationDialog.MakeInstance( captionText, msgText, ICON_IDI.QUESTION );
        }

        /// <summary>
        /// The dialog is disposed before the result is checked, so it is released even when the
        /// check below throws.
        /// </summary>
        private static InformationDialog.ResButton RunQuestDialog( InformationDialog dialogBox )
        {
            var dlgRes = dialogBox.ExecuteDialog();
            dialogBox.Dispose();

            // A result with no button pressed is treated as an error, so callers never receive
            // Nothing.
            if( dlgRes == InformationDialog.ResButton.Nothing )
                throw ExceptionFactory.URD_InvalidDialogResult( dlgRes );

            return dlgRes;
        }

        /// <summary>
        /// True only when the Delete button is chosen; this variant differs from the next one only
        /// in body text and help topic.
        /// </summary>
        public static bool DeleteTaskOrphaned( string fullTaskName )
        {
            var dialog = GetQuestionInstance( UserResponseDialogsResx.DeleteTaskDialogBoxCaption, UserResponseDialogsResx.DeleteTaskConfirmationBodyOrphaned );
            dialog.AddYesNoButtons( UserResponseDialogsResx.BtnDelete, UserResponseDialogsResx.BtnDontDelete );
            dialog.AddHelpButton( BelsavoHelpId.WiUpdateDeleteOrphanedTaskDialog );
            dialog.AddDetailsPair( UserResponseDialogsResx.PairTask, fullTaskName );

            var dlgRes = RunQuestDialog( dialog );
            return dlgRes == InformationDialog.ResButton.ResButtonYes;
        }
        
        /// <summary>
        /// Used when the task still has activities or subtasks; the return value follows the same
        /// yes/no rule.
        /// </summary>
        public static bool DeleteTaskWithActivitiesOrSubTasks( string fullTaskName )
        {
            var dialog = GetQuestionInstance( UserResponseDialogsResx.DeleteTaskDialogBoxCaption, UserResponseDialogsResx.DeleteTaskConfirmationBodyUsed );
            dialog.AddYesNoButtons( UserResponseDialogsResx.BtnDelete, UserResponseDialogsResx.BtnDontDelete );
            dialog.AddHelpButton( BelsavoHelpId.WiDeleteTaskDialog );
            dialog.AddDetailsPair( UserResponseDialogsResx.PairTask, fullTaskName );

            var dlgRes = RunQuestDialog( dialog );
            return dlgRes == InformationDialog.ResButton.ResButtonYes;
        }

        /// <summary>
        /// The yes button is labelled Forget, so true means drop the short job and false means
        /// register it.
        /// </summary>
        public static bool AbandonShortJob( string fullTaskName, DateTime startedOn, TimeSpan timeSpan )
        {
            var dialog = GetQuestionInstance( UserResponseDialogsResx.AbandonShortActivityCaption, UserResponseDialogsResx.AbandonShortActivityBody );
            dialog.AddYesNoButtons( UserResponseDialogsResx.BtnForget, UserResponseDialogsResx.BtnRegister );
            dialog.AddHelpButton( BelsavoHelpId.WiAbandonShortJobDialog );

            dialog.AddDetailsPair( UserResponseDialogsResx.PairTask, fullTaskName );
            // Start time and duration are formatted with the shared date and duration formatters,
            // matching the other dialogs.
            dialog.AddDetailsPair( UserResponseDialogsResx.PairStartedOn, FormattingCenter.Date.Format( startedOn ) );
            dialog.AddDetailsPair( UserResponseDialogsResx.PairDuration, FormattingCenter.Duration.FormatDefault( timeSpan ) );

            var dlgRes = RunQuestDialog( dialog );
            return dlgRes == InformationDialog.ResButton.ResButtonYes;
        }

        /// <summary>
        /// The yes button is Cancel, so true means cancel the job and false means leave it running.
        /// </summary>
        public static bool CancelJob( string fullTaskName, DateTime startedOn, TimeSpan timeSpan )
        {
            var dialog = GetQuestionInstance( UserResponseDialogsResx.CancelJobDialogBoxCaption, UserResponseDialogsResx.CancelJobConfirmationBody );
            dialog.AddYesNoButtons( UserResponseDialogsResx.BtnCancel, UserResponseDialogsResx.BtnLeaveRunning );
            dialog.AddHelpButton( BelsavoHelpId.WiCancelJobDialog );

            dialog.AddDetailsPair( UserResponseDialogsResx.PairTask, fullTaskName );
            dialog.AddDetailsPair( UserResponseDialogsResx.PairStartedOn, FormattingCenter.Date.Format( startedOn ) );
            dialog.AddDetailsPair( UserResponseDialogsResx.PairDuration, FormattingCenter.Duration.FormatDefault( timeSpan ) );

            var dlgRes = RunQuestDialog( dialog );
            return dlgRes == InformationDialog.ResButton.ResButtonYes;
        }

        /// <summary>
        /// Confirms deleting one work item, shown with its task path, start time and duration; true
        /// means delete.
        /// </summary>
        public static bool DeleteWorkItem( string taskPath, DateTime startedOn, TimeSpan timeSpan )
        {
            var dialog = GetQuestionInstance( UserResponseDialogsResx.DeleteActivityDialogBoxCaption, UserResponseDialogsResx.DeleteActivityConfirmationBody );
            dialog.AddYesNoButtons( UserResponseDialogsResx.BtnDelete, UserResponseDialogsResx.BtnDontDelete );
            dialog.AddHelpButton( BelsavoHelpId.WiDeleteWorkItemDialog );

            dialog.AddDetailsPair( UserResponseDialogsResx.PairTask, taskPath );
            dialog.AddDetailsPair( UserResponseDialogsResx.PairStartedOn, FormattingCenter.Date.Format( startedOn ) );
            dialog.AddDetailsPair( UserResponseDialogsResx.PairDuration, FormattingCenter.Duration.FormatDefault( timeSpan ) );

            var dlgRes = RunQuestDialog( dialog );
            return dlgRes == InformationDialog.ResButton.ResButtonYes;
        }

        /// <summary>
        /// Confirms a bulk delete; e.g. count 3 shows "3" with the earliest and latest times of the
        /// selection, and true means delete.
        /// </summary>
        public static bool DeleteWorkItems( int count, DbTimeWn minDt, DbTimeWn maxDt )
        {
            var dialog = GetQuestionInstance( UserResponseDialogsResx.DeleteActivityDialogBoxCaption, UserResponseDialogsResx.DeleteActivityConfirmationBodyMulti );
            dialog.AddYesNoButtons( UserResponseDialogsResx.BtnDelete, UserResponseDialogsResx.BtnDontDelete );
            dialog.AddHelpButton( BelsavoHelpId.WiDeleteWorkItemsDialog );

            dialog.AddDetailsPair( UserResponseDialogsResx.PairCount, count.ToString() );
            dialog.AddDetailsPair( UserResponseDialogsResx.PairEarliest, FormattingCenter.Date.Format( minDt ) );
            dialog.AddDetailsPair( UserResponseDialogsResx.PairLatest, FormattingCenter.Date.Format( maxDt ) );

            var dlgRes = RunQuestDialog( dialog );
            return dlgRes == InformationDialog.ResButton.ResButtonYes;
        }

        /// <summary>
        /// The body text and the fourth button's label depend on quitApp; the four buttons map in
        /// order to Leave, Stop, Cancel and CancelAction.
        /// </summary>
        public static Config.Specific.PolicyRunningTask AskRunningPolicyTask( string taskPath, DateTime startedOn, bool quitApp )
        {
            var dialog = GetQuestionInstance( UserResponseDialogsResx.RunningTaskDialogBoxCaption,
                quitApp ? UserResponseDialogsResx.RunningTaskBodyQuit : UserResponseDialogsResx.RunningTaskBody );
            dialog.AddButtons( UserResponseDialogsResx.BtnLeaveRunning, UserResponseDialogsResx.BtnStopTask, UserResponseDialogsResx.BtnCancelTask,
                quitApp ? UserResponseDialogsResx.BtnCancelActionQuit : UserResponseDialogsResx.BtnCancelActionClose );
            dialog.AddHelpButton( BelsavoHelpId.WiAskRunningPolicyTaskDialog );

            dialog.AddDetailsPair( UserResponseDialogsResx.PairTask, taskPath );
            dialog.AddDetailsPair( UserResponseDialogsResx.PairStartedOn, FormattingCenter.Date.Format( startedOn ) );

            var dlgRes = RunQuestDialog( dialog );
            switch( dlgRes )
            {
                case InformationDialog.ResButton.ResButton1:
                    return Config.Specific.PolicyRunningTask.Leave;
                case InformationDialog.ResButton.ResButton2:
                    return Config.Specific.PolicyRunningTask.Stop;
                case InformationDialog.ResButton.ResButton3:
                    return Config.Specific.PolicyRunningTask.Cancel;
                case InformationDialog.ResButton.ResButton4:
                    return Config.Specific.PolicyRunningTask.CancelAction;
            }

            // Any result other than the four buttons throws rather than falling back to a default
            // policy.
            throw CheckPoint.SwitchCaseMissing( dlgRes );
        }

        /// <summary>
        /// Rejects an empty task path and a null finish time before any dialog is built.
        /// </summary>
        public static bool StartTaskContunuously( string taskPath, DbTimeWn lastFinishedTime, int thresholdMinutes, int gapMinutes )
        {
            if( string.IsNullOrEmpty( taskPath ) )
                throw CheckPoint.ParameterStrIsNullOrEmpty( "taskPath" );

            if( lastFinishedTime.IsNull )
                throw CheckPoint.ParameterDataTypeIsNull( "lastFinishedTime" );

            var dialog = GetQuestionInstance( UserResponseDialogsResx.StartTaskContinuouslyCaption, UserResponseDialogsResx.StartTaskContinuouslyBody );
            dialog.AddButtons( UserResponseDialogsResx.BtnStartTask, UserResponseDialogsResx.BtnDontStartTask );

            dialog.AddDetailsPair( UserResponseDialogsResx.PairTask, taskPath );
            dialog.AddDetailsPair( UserResponseDialogsResx.PairLastFinished, FormattingCenter.Date.Format( lastFinishedTime ) );
            // The threshold and start-gap minutes are placed into resource format strings; e.g.
            // thresholdMinutes 15 is passed into PairThresholdEx.
            dialog.AddDetailsPair( UserResponseDialogsResx.PairThreshold, string.Format( UserResponseDialogsResx.PairThresholdEx, thresholdMinutes ) );
            dialog.AddDetailsPair( UserResponseDialogsResx.PairWillStart, string.Format( UserResponseDialogsResx.PairWillStartEx, gapMinutes ) );

            var dlgRes = RunQuestDialog( dialog );
            // True only for the first button, Start Task.
            return dlgRes == InformationDialog.ResButton.ResButton1;
        }

        /// <summary>
        /// Same checks and layout as StartTaskContunuously, but the last row shows the gap and the
        /// buttons restart the work item.
        /// </summary>
        public static bool RestartWorkItem( string taskPath, DbTimeWn lastFinishedTime, int thresholdMinutes, int gapMinutes )
        {
            if( string.IsNullOrEmpty( taskPath ) )
                throw CheckPoint.ParameterStrIsNullOrEmpty( "taskPath" );

            if( lastFinishedTime.IsNull )
                throw CheckPoint.ParameterDataTypeIsNull( "lastFinishedTime" );

            var dialog = GetQuestionInstance( UserResponseDialogsResx.RestartWorkItemCaption, UserResponseDialogsResx.RestartWorkItemBody );
            dialog.AddButtons( UserResponseDialogsResx.BtnRestartWi, UserResponseDialogsResx.BtnDontRestartWi );

            dialog.AddDetailsPair( UserResponseDialogsResx.PairTask, taskPath );
            dialog.AddDetailsPair( UserResponseDialogsResx.PairLastFinished, FormattingCenter.Date.Format( lastFinishedTime ) );
            dialog.AddDetailsPair( UserResponseDialogsResx.PairThreshold, string.Format( UserResponseDialogsResx.PairThresholdEx, thresholdMinutes ) );
            dialog.AddDetailsPair( UserResponseDialogsResx.PairGap, string.Format( UserResponseDialogsResx.PairGapEx, gapMinutes ) );

            var dlgRes = RunQuestDialog( dialog );
            // True only for the first button, Restart, and false for the other.
            return dlgRes == InformationDialog.ResButton.ResButton1;
        }
    }
}
