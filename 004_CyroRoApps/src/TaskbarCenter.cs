/*
 * Adds thumbnail toolbar buttons and a painted live preview to the main window's taskbar entry
 * when the platform supports it. The buttons are start, two stop buttons that pass false or true
 * to Stop, a non-interactive spacer and quit. Initialize must run once with the main form
 * connector. It subscribes to dialog-nesting, job/task and preview-setting changes, and each of
 * these later re-evaluates button enablement or the preview. When the taskbar object reports
 * Destroyed, the reference is cleared and the painter disposed.
 */
using System;
using CyroRo.Apps.Properties;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.App.Services;
using Soldetix.Builder.Framework.Forms;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.Db.Types;
using Soldetix.Auriga.App.WinForms.Taskbar;

namespace CyroRo.Apps
{
    internal class TaskbarCenter
    {
        #region Types

        /// <summary>
        /// All updates every button; Database updates only the three job buttons and leaves Quit as
        /// it is.
        /// </summary>
        private enum EvaluationRange
        {
            All, Database
        }

        #endregion

        #region Privates

        private IMainFormConnector mainFormConnector;
        private Taskbar7 taskbar7;
        private TaskbarViewPainter painter;
        private ThumbnailButton tbButtonStart;
        private ThumbnailButton tbButtonStop;
        private ThumbnailButton tbButtonStopRev;
        private ThumbnailButton tbButtonSep;
        private ThumbnailButton tbButtonQuit;

        #endregion

        #region Internal methods

        internal void Initialize(IMainFormConnector mainFormConnector)
        {
            // If either check fails, the method returns before any handler is subscribed, and
            // every field stays null.
            if (!Taskbar7.IsSupported) return;
            taskbar7 = Taskbar7.MakeInstance(mainFormConnector.Form.Handle);
            if (taskbar7 is null) return;

            taskbar7.Destroyed += taskbar7_Destroyed;

            this.mainFormConnector = mainFormConnector;

            tbButtonStart = new ThumbnailButton(Resources.taskbar_ico_start, TextResx.ToolbarButtonStartTask);
            tbButtonStart.Clicked += startButton_Clicked;

            tbButtonSep = new ThumbnailButton(Resources.taskbar_ico_empty)
            {
                FlagNoBackground = true,
                FlagNonInteractive = true
            };

            tbButtonStop = new ThumbnailButton(Resources.taskbar_ico_stop, TextResx.ToolbarButtonStopTask);
            tbButtonStop.Clicked += stopButton_Clicked;

            tbButtonStopRev = new ThumbnailButton(Resources.taskbar_ico_stop_rev, TextResx.ToolbarButtonStopRevTask);
            tbButtonStopRev.Clicked += stopRevButton_Clicked;

            tbButtonQuit = new ThumbnailButton(Resources.taskbar_ico_quit, TextResx.ToolbarButtonQuit);
            tbButtonQuit.Clicked += quitButton_Clicked;

            CoreEvents.Settings.ThumbnailPreview += Settings_ThumbnailPreview;

            ServiceHub.Ptr.Get<IDialogNesting>().LevelChanged += DialogBoxLevel_LevelChanged;
            ClientCtx.VTaskbar.JobOrTaskChanged += VTaskbar_JobOrTaskChanged;

            evaluateButtons(EvaluationRange.All);
            taskbar7.AddButtons(tbButtonStart, tbButtonStop, tbButtonStopRev, tbButtonSep, tbButtonQuit);

            // The painter is created before BitmapRequest is subscribed and previews are enabled,
            // because the request handler calls it directly.
            painter = new TaskbarViewPainter();
            taskbar7.BitmapRequest += taskbar7_BitmapRequest;
            EnableOrDisablePreviews();
        }

        private void Settings_ThumbnailPreview()
        {
            EnableOrDisablePreviews();
        }

        private void EnableOrDisablePreviews()
        {
            // The setting is read again on each call. The null-conditional covers calls that
            // arrive after Destroyed has cleared taskbar7, since the settings handler stays
            // subscribed.
            taskbar7?.EnablePreviews(Config.ConfigProxy.General.NotificationArea.AdvancedThumbnailPreview);
            evaluatePreview();
        }

        #endregion

        #region Private methods

        private void taskbar7_BitmapRequest(object sender, ThumbnailBitmapRequestEventArgs e)
        {
            // In the Request phase the painter builds a bitmap at the requested size; in the
            // Dispose phase that bitmap is handed back and released here.
            if (e.Phase == ThumbnailBitmapRequestPhase.Request)
                e.Bitmap = painter.CreateBitmap(e.Width, e.Height);

            if (e.Phase == ThumbnailBitmapRequestPhase.Dispose && e.Bitmap is not null)
                e.Bitmap.Dispose();
        }

        private void taskbar7_Destroyed(object sender, EventArgs e)
        {
            // Clearing the field makes EnableOrDisablePreviews and evaluatePreview skip the
            // taskbar from then on.
            taskbar7 = null;
            Disposer.Dispose(ref painter);
        }

        #region Evaluations

        private void evaluateButtons(EvaluationRange evRange)
        {
            // Evaluated again for each button: the dialog nesting level must be 0 and VTaskbar
            // must be non-null before its job flags are read.
            bool StateAndVTaskbar() => getLevelState() && (ClientCtx.VTaskbar is not null);

            if (evRange == EvaluationRange.All || evRange == EvaluationRange.Database)
            {
                tbButtonStart.Enabled = StateAndVTaskbar() && ClientCtx.VTaskbar.JobToBeStarted;
                tbButtonStop.Enabled = StateAndVTaskbar() && ClientCtx.VTaskbar.JobRunning;
                tbButtonStopRev.Enabled = StateAndVTaskbar() && ClientCtx.VTaskbar.JobRunning;
            }

            // Quit depends only on the nesting level, so job changes, which pass Database, leave
            // it unchanged.
            if (evRange == EvaluationRange.All)
                tbButtonQuit.Enabled = getLevelState();
        }

        private bool getLevelState()
        {
            return ServiceHub.Ptr.Get<IDialogNesting>().Level == 0;
        }

        private void evaluatePreview()
        {
            if (taskbar7 is not null && taskbar7.PreviewsEnabled)
            {
                taskbar7.InvalidatePreview();
                // Refresh is enabled only while JobRunning is true, and it is set after the
                // current preview has been invalidated.
                taskbar7.EnablePreviewRefresh(ClientCtx.VTaskbar.JobRunning);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Both arguments are ignored; any level change re-evaluates every button, including Quit.
        /// </summary>
        private void DialogBoxLevel_LevelChanged(bool entering, int level)
        {
            evaluateButtons(EvaluationRange.All);
        }

        private void VTaskbar_JobOrTaskChanged()
        {
            evaluateButtons(EvaluationRange.Database);
            evaluatePreview();
        }

        private void quitButton_Clicked(object sender, ThumbnailButtonClickedEventArgs e)
        {
            if (mainFormConnector is not null)
                mainFormConnector.CloseFormFromTaskbar();
        }

        private void stopButton_Clicked(object sender, ThumbnailButtonClickedEventArgs e)
        {
            // JobRunning is checked again at click time, so a click does nothing when no job is
            // running; this button passes false to Stop and the other stop button passes true.
            if (ClientCtx.VTaskbar.JobRunning)
                StandardOperations.Running.Stop(false);
        }

        private void stopRevButton_Clicked(object sender, ThumbnailButtonClickedEventArgs e)
        {
            if (ClientCtx.VTaskbar.JobRunning)
                StandardOperations.Running.Stop(true);
        }

        private void startButton_Clicked(object sender, ThumbnailButtonClickedEventArgs e)
        {
            // Starts the present job with its description value cast to DbString, but only while
            // VTaskbar reports a job to be started.
            if (ClientCtx.VTaskbar.JobToBeStarted)
                StandardOperations.Project.StartPresent((DbString)ClientCtx.VJob.QrJob.Description.ValueNative);
        }

        #endregion

        #endregion
    }
}
