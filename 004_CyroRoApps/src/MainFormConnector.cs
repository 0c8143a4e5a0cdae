/*
 * Connects the main window, reached only through IMainFormConnector, to the application services.
 * It opens, creates, converts and closes the database link, runs the menu commands, and keeps
 * status-bar items, menus and pages in step with the link state and settings. The constructor
 * fills the status bar and subscribes to core events. InitializeClass then builds the tray,
 * notification and task helpers and subscribes to link events, and InitializeForm must run after
 * it because it uses those helpers before opening the requested or last database. Commands only
 * open or close the link; the link events update the UI, and Dispose unsubscribes every handler
 * added by the constructor and InitializeClass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DevExpress.XtraBars;
using CyroRo.Apps.Adapters;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using CyroRo.Apps.OldAssembly;
using CyroRo.Apps.OldAssembly.Export;
using CyroRo.Apps.Properties;
using CyroRo.Apps.Views;
using CyroRo.Server;
using CyroRo.Server.DbManager;
using CyroRo.Server.DbManager.Conversion;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Tools.Extensions;
using Soldetix.Auriga.Db.Core;
using Soldetix.Auriga.Db.Inter;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework;
using Soldetix.Builder.Framework.DvExpress;
using Soldetix.Builder.Framework.Forms;
using Soldetix.Builder.ServicesUI.WinTools;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Belsavo.Apps.Defs;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;

namespace CyroRo.Apps
{
	/// <summary>
	/// Lącznik z kodem aplikacji - tłumaczy logikę aplikacji w oparciu
	/// o prostszy format danych i nietypowe definicje.
	/// </summary>
	public sealed class MainFormConnector
	{
		/// <summary>
		/// Every read and write of window controls in this class goes through this object; it is
		/// set once in the constructor.
		/// </summary>
		private readonly IMainFormConnector mfConnector;
		/// <summary>
		/// Created only at the end of InitializeForm, so it stays null until the form has been
		/// initialized.
		/// </summary>
		TaskbarCenter taskbarCenter;
		/// <summary>
		/// Holds the database caption the designer put on the status bar, read in InitializeClass
		/// before any link opens; setDatabasePresentationPanel puts it back whenever no link is
		/// open.
		/// </summary>
		private string noDbText;
		private SysTrayManager sysTrayMgr;
		private MapleNotify sysTrayNtf;
		private NotificationManager notifyManager;
		/// <summary>
		/// Connected on every link open and disconnected on every link closing; InitializeClass
		/// starts it with UpdateButtons(0).
		/// </summary>
		private AdapterQTasks adapterQTasks;
		/// <summary>
		/// Created lazily on the first link open and then reused; each later open only calls
		/// Initialize again, so the DatabaseChanged handler is attached once.
		/// </summary>
		private ViewDatabase viewDatabase;

		/// <summary>
		/// Fills the message, update and restart status items from the current core state before
		/// subscribing, so the bar is correct even if no event ever fires; mfConnector must already
		/// expose those bar items here.
		/// </summary>
		internal MainFormConnector(IMainFormConnector mfConnector)
		{
			this.mfConnector = mfConnector;
			this.updateMessageCenter();
			this.updateUpdateIcon();
			this.updateRestartManager();
			CoreEvents.InfoCenter.InfoChanged += this.InfoCenter_InfoChanged;
			CoreEvents.Settings.AutomaticUpdates += this.Settings_AutomaticUpdates;
			CoreEvents.Settings.DbPresentation += this.Settings_DbPresentation;
			CoreEvents.Settings.TaskbarPresenceConfigured += Settings_TaskbarPresenceConfigured;
			CoreEvents.Updates.IconChanged += this.Updates_IconChanged;
			CoreEvents.Updates.RestartChanged += this.Updates_RestartChanged;
		}

		internal void InitializeClass()
		{
			// Dodatkowy zabezpieczenie przed widocznością ::TN::0:5bce14acd92b::
			this.mfConnector.Form.Visible = false;
			this.UpdateWindowTitle();
			// The same MapleNotify instance is registered as the global notification area and
			// passed to the notification manager, tray manager and task adapter, so all of them
			// share one tray object.
			this.sysTrayNtf = new MapleNotify();
			StandardUI.NotificationArea = sysTrayNtf;
			this.sysTrayMgr = new SysTrayManager();
			this.notifyManager = new NotificationManager();
			this.adapterQTasks = new AdapterQTasks();
			this.sysTrayNtf.AttachQTaskManager(adapterQTasks);
			this.adapterQTasks.UpdateButtons(0);
			// Captured here because the first link open replaces this caption, and the original
			// text is needed again when the link closes.
			this.noDbText = this.mfConnector.StatusBarDatabase.Caption;
			ClientEvents.ServerLinkOpened += ClientEvents_ServerLinkOpened;
			ClientEvents.ServerLinkClosing += ClientEvents_ServerLinkClosing;
			ClientEvents.ServerLinkClosed += ClientEvents_ServerLinkClosed;
			CoreEvents.Settings.NumberOfRecentDatabases += SettingsStat_MaxRecentDatabasesChanged;
			CoreEvents.Settings.CompilationInfoInTitle += Settings_CompilationInfoInTitle;
			// Applies the current recent-database limit to the menu at once; later changes arrive
			// through NumberOfRecentDatabases.
			this.SetupMenuAfterRecentStatusChanged();
		}

		/// <summary>
		/// Initializes the notification and tray helpers, then opens the database named by the
		/// start parameters or, if none is given and the restore setting is on, the last recent
		/// one. Open failures are registered in the info center instead of being thrown, so startup
		/// always continues to the status and taskbar setup.
		/// </summary>
		internal void InitializeForm()
		{
			// Inicjowanie statusu aplikacji ::TN::0:5bce14acde35::
			this.notifyManager.Initialize(this.sysTrayNtf);
			this.sysTrayMgr.Initialize(mfConnector, sysTrayNtf, CoreCtx.TaskbarPresenceRunning, CyroRo.Apps.Config.ConfigProxy.General.Restore.MainWindow);
			var wasDatabaseOpen = false;
			var isDatabaseWasSpecified = true;

			// Przywracanie danych z ostaniej sesji ::TN::0:5bce14acdefc::
			var apkParams = ServiceHub.Ptr.Get<IApkParams>();
			var databaseLocation = apkParams.GetDatabaseName();
			var databasePassword = apkParams.GetDatabasePassword();

			if (string.IsNullOrEmpty(databaseLocation))
			{
				// A start password belongs only to a database named in the start parameters, so it
				// is dropped when no location was given and is never sent to a database recalled
				// from the recent list.
				databasePassword = null;
				isDatabaseWasSpecified = false;
			}

			// Ustalanie tożsamości bazy danych ::TN::0:5bce16264461::
			if (string.IsNullOrEmpty(databaseLocation) && ConfigProxy.General.Restore.Database)
				databaseLocation = ConfigProxy.Database.RecentDbsClassic.Last;
			databaseLocation = databaseLocation.Norm();
			databasePassword = databasePassword.Norm();

			// Otwieranie wskazanej bazy danych ::TN::0:5bce14acdefc::
			if (databaseLocation.IsRegular())
			{
				// Sharing and access-denied failures are reported with their own messages and
				// leave the recent list alone; any other failure is reported generically.
				try
				{
					this.OpenBusinessLayerCore(databaseLocation, databasePassword);
					wasDatabaseOpen = true;
				}
				catch (Exception exception)
				{
					if (exception.IsBusiness(ExceptionBusinessCodes.Sharing))
					{
						InfoCenterAdder.Register_FailedRestoreDb_Sharing(databaseLocation, isDatabaseWasSpecified);
					}
					else if (exception.IsBusiness(ExceptionBusinessCodes.AccessDenied))
					{
						InfoCenterAdder.Register_FailedRestoreDb_Denied(databaseLocation, isDatabaseWasSpecified);
					}
					else
					{
						InfoCenterAdder.Register_FailedRestoreDb_Other(databaseLocation, isDatabaseWasSpecified, exception);

						// Usuwanie poprzednio używanej bazy danych ::TN::0:5bce14acde39::
						if (!isDatabaseWasSpecified)
						{
							// Only a database recalled from the recent list is forgotten here, so
							// the next start does not try the same failing file again; a database
							// named in the parameters leaves the stored last path unchanged.
							ConfigProxy.Database.RecentDbsClassic.Last = string.Empty;
							ConfigProxy.VProperty.Save();
						}
					}
				}
			}

			// Przywracanie poprzednio otwartych okien ::TN::0:5bce14acdefc::
			if (wasDatabaseOpen && ConfigProxy.Database.DbOpenRestoreWindows)
			{
				RestoreWinChildren();
			}

			// Uses the actual link state rather than wasDatabaseOpen, so the commands and pages
			// match the link whether or not the open succeeded.
			ReflectBusinessLayerStatus(ClientCtx.SLink.IsOpen);

			this.taskbarCenter = new TaskbarCenter();
			this.taskbarCenter.Initialize(this.mfConnector);
		}

		/// <summary>
		/// Releases the helpers created in InitializeClass and removes all eleven event handlers
		/// subscribed by the constructor and InitializeClass.
		/// </summary>
		internal void Dispose()
		{
			Disposer.Dispose(ref this.adapterQTasks);
			Disposer.Dispose(ref this.notifyManager);
			Disposer.Dispose(ref this.sysTrayMgr);
			Disposer.Dispose(ref this.sysTrayNtf);
			ClientEvents.ServerLinkOpened -= ClientEvents_ServerLinkOpened;
			ClientEvents.ServerLinkClosing -= ClientEvents_ServerLinkClosing;
			ClientEvents.ServerLinkClosed -= ClientEvents_ServerLinkClosed;
			CoreEvents.Settings.NumberOfRecentDatabases -= SettingsStat_MaxRecentDatabasesChanged;
			CoreEvents.Settings.CompilationInfoInTitle -= Settings_CompilationInfoInTitle;
			CoreEvents.InfoCenter.InfoChanged -= this.InfoCenter_InfoChanged;
			CoreEvents.Settings.AutomaticUpdates -= this.Settings_AutomaticUpdates;
			CoreEvents.Settings.DbPresentation -= this.Settings_DbPresentation;
			CoreEvents.Settings.TaskbarPresenceConfigured -= Settings_TaskbarPresenceConfigured;
			CoreEvents.Updates.IconChanged -= this.Updates_IconChanged;
			CoreEvents.Updates.RestartChanged -= this.Updates_RestartChanged;
		}

		#region Właściwości ::TN::0:5bce14acf992::
		/// <summary>
		/// Returns null until InitializeClass has run.
		/// </summary>
		internal MapleNotify SysNotifications
		{
			get { return this.sysTrayNtf; }
		}
		#endregion
		#region Obsługa poleceń ogólnych ::TN::0:5bce14acfef9::
		internal void CmdShowConfigFolder()
		{
			LocationManager.OpenShellFolder();
		}
		internal void CmdHelpContents()
		{
			ServiceHub.Ptr.Get<IHelpInvoker>().RequestHelp();
		}
		/// <summary>
		/// Settings are copied back from the form and the user configuration is saved only when the
		/// dialog ends with OK; any other result discards the edits.
		/// </summary>
		internal void CmdShowSettingsUniversal()
		{
			using (var frm = new SettingsForm())
			{
				frm.LoadSettings();
				if (DialogBoxUI.CenteredDialog(frm, this.mfConnector.Form) != System.Windows.Forms.DialogResult.OK) return;
				frm.SaveSettings();
				ConfigProxy.Methods.SaveUserConfiguration();
			}
		}
		internal void CmdExport()
		{
			ExportController.DoExport(mfConnector.Form);
		}
		/// <summary>
		/// Like the work-item and summary commands below, this returns silently when no database
		/// link is open, which lets RestoreWinChildren call it unconditionally.
		/// </summary>
		internal void CmdShowTaskController()
		{
			if (!ClientCtx.SLink.IsOpen)
			{
				return;
			}
			JobPad.ShowJobPad();
		}
		internal void CmdShowWorkitems()
		{
			if (!ClientCtx.SLink.IsOpen) return;
			FrmActivityRec.Create(mfConnector.Form);
		}
		internal void CmdShowSummary()
		{
			if (!ClientCtx.SLink.IsOpen) return;
			FrmTasks.Create(mfConnector.Form);
		}
		/// <summary>
		/// Saves window state, runs the before-restart hook and closes the link, then either
		/// relaunches the current executable or starts the installed update's executable and exits.
		/// </summary>
		internal void CmdRestart()
		{
			// Wychodzenie z przed zamknięcia okna aplikacji ::TN::0:5bce14acf8df::
			this.PrepareToCloseApplication(DbCloseReasonEx.ApplicationRestart);

			// Aktualizowanie aplikacji ::TN::0:5bce14acdefc::
			string path = null;
			// Only the NewVersion reason means an installed update; without it, or when the new
			// executable cannot be resolved or is missing, the current build restarts as before,
			// otherwise the new executable starts and this one exits.
			if ((CoreCtx.Restart.RestartReason & RestartManagerReason.NewVersion) == 0 ||
				CoreCtx.Updates.VersionInstalled.IsEmpty() ||
				!NewVersionManager.GetFullExecPath(CoreCtx.Updates.VersionInstalled, out path) ||
				string.IsNullOrEmpty(path) ||
				!File.Exists(path))
			{
				// Relaunches the current executable through the WinForms restart mechanism.
				System.Windows.Forms.Application.Restart();
			}
			else
			{
				System.Diagnostics.Process.Start(path);
				System.Windows.Forms.Application.Exit();
			}
		}
		/// <summary>
		/// The dialog owner comes from the IFormManager service, not from mfConnector.
		/// </summary>
		internal void SendFeedback()
		{
			using (var feedback = new Feedback())
			{
				feedback.ShowDialog(ServiceHub.Ptr.Get<IFormManager>().Form);
			}
		}
		#endregion
		#region Obsługa poleceń danych ::TN::0:5bce14ad03c2::
		/// <summary>
		/// Collects all dialog values into dcInfo while the current database is still open, so
		/// cancelling the dialog leaves it untouched; if PrepareToCloseLink refuses to close the
		/// link, nothing is created. Creation runs under OpExecutor.ExecuteAny with the
		/// FailedNewDatabase text.
		/// </summary>
		internal void CmdNewDatabase()
		{
			var dcInfo = new DatabaseCreatorInfo();
			using (var frm = new CreateDatabaseSqlCe())
			{
				if (DialogBoxUI.CenteredDialog(frm) != System.Windows.Forms.DialogResult.OK) return;
				dcInfo.Location = frm.RpLocation;
				dcInfo.Ident = frm.RpIdent;
				dcInfo.PasswordTxt = frm.RpPasswordTxt;
				dcInfo.Restore = frm.RpRestore;
				dcInfo.RestoreFile = frm.RpRestoreFile;
			}

			if (!this.CloseBusinessLayerCore(DbCloseReasonEx.DatabaseClose))
			{
				return;
			}

			OpExecutor.ExecuteAny(() => { createAndRestoreDatabase(dcInfo); }, TextResx.FailedNewDatabase);
		}
		/// <summary>
		/// Creates the database file, then either opens it at once or, when restore was requested,
		/// runs the restore dialog first. If that dialog is cancelled or throws, clrTempDatabase is
		/// still true and the finally block deletes the new file; cancelling also returns before
		/// anything is opened.
		/// </summary>
		private void createAndRestoreDatabase(DatabaseCreatorInfo dcInfo)
		{
			DatabaseCreator.CreateSQLCE(dcInfo);
			if (!dcInfo.Restore)
			{
				OpenBusinessLayerCore(dcInfo.Location, dcInfo.PasswordTxt);
				return;
			}
			var clrTempDatabase = true;
			try
			{
				using (var frm = new DatabaseRestore())
				{
					frm.Initialize(dcInfo);
					if (DialogBoxUI.CenteredDialog(frm) != System.Windows.Forms.DialogResult.OK) return;
					// Clearing the flag keeps the created and restored file so it can be opened
					// below.
					clrTempDatabase = false;
				}
			}
			finally
			{
				if (clrTempDatabase) dcInfo.Location.DeleteWithoutException();
			}
			OpenBusinessLayerCore(dcInfo.Location, dcInfo.PasswordTxt);
		}
		/// <summary>
		/// With no path given, the open-file dialog supplies one, and cancelling it returns before
		/// the current database is closed. The password is always passed as null, so a protected
		/// database leads to the password prompt in OpenBusinessLayerCore_Password. Child windows
		/// are restored only when the open step succeeds and the restore setting is on.
		/// </summary>
		internal void CmdOpenDatabase(string sqlDatabaseLocation)
		{
			// Ustalanie danych wejściowych ::TN::0:5bce14ad03c2::
			if (string.IsNullOrEmpty(sqlDatabaseLocation) && !DialogBoxCenter.StandardDialog(new OpenSdfFile(), out sqlDatabaseLocation)) return;
			if (!this.CloseBusinessLayerCore(DbCloseReasonEx.DatabaseClose)) return;

			// Otwieranie wskazanej bazy danych ::TN::0:5bce14ad03c2::
			if (OpExecutor.ExecuteAny(() => { OpenBusinessLayerCore(sqlDatabaseLocation, null); }, TextResx.FailedOpenDatabase) &&
				ConfigProxy.Database.DbOpenRestoreWindows)
			{
				RestoreWinChildren();
			}
		}
		/// <summary>
		/// If the chosen path is already open (compared ignoring case), nothing happens, so picking
		/// the open database does not close and reopen it.
		/// </summary>
		internal void CmdOpenRecentDatabase(string sqlDatabaseLocation)
		{
			// Ustalanie danych wejściowych ::TN::0:5bce14ad03c2::
			if (ClientCtx.SLink.IsOpen && string.Compare(ClientCtx.SLink.DbLocation, sqlDatabaseLocation, StringComparison.OrdinalIgnoreCase) == 0)
				return;
			this.CmdOpenDatabase(sqlDatabaseLocation);
		}
		/// <summary>
		/// Records a successful open as the last database and adds it to the recent list. If the
		/// open throws anything other than a password, sharing or access-denied error, the path is
		/// removed from the recent list before the exception is rethrown unchanged. A cancelled
		/// password prompt or conversion returns false from the conversion step, and then nothing
		/// is recorded and nothing is thrown.
		/// </summary>
		private void OpenBusinessLayerCore(string databaseLocation, string databasePassword)
		{
			try
			{
				if (!OpenBusinessLayerCore_Conversion(databaseLocation, databasePassword))
					return;
			}
			catch (Exception exception)
			{
				if (!exception.IsBusiness(ExceptionBusinessCodes.Password) &&
					!exception.IsBusiness(ExceptionBusinessCodes.Sharing) &&
					!exception.IsBusiness(ExceptionBusinessCodes.AccessDenied))
				{
					ConfigProxy.Database.RecentDbsClassic.RemovePath(databaseLocation);
					ConfigProxy.VProperty.Save();
				}
				throw;
			}
			ConfigProxy.Database.RecentDbsClassic.Last = databaseLocation;
			ConfigProxy.Database.RecentDbsClassic.AddPath(databaseLocation);
			ConfigProxy.VProperty.Save();
		}
		/// <summary>
		/// A version mismatch on the first open is caught and handed to the conversion wizard, and
		/// the database is reopened only if the wizard asks for it. The password is passed by ref,
		/// so a password typed at the first prompt is reused by the wizard and the reopen without
		/// asking again.
		/// </summary>
		private bool OpenBusinessLayerCore_Conversion(string databaseLocation, string databasePassword)
		{
			Version versionFrom;
			Version versionTo;

			try
			{
				return this.OpenBusinessLayerCore_Password(databaseLocation, ref databasePassword);
			}
			catch (InvalidDbVersionException exception)
			{
				versionTo = exception.RequiredVersion;
				versionFrom = exception.ActualVersion;
			}
			// An InvalidDbVersionException that reports equal required and actual versions is
			// turned into a "conversion not required" error instead of starting the wizard.
			if (versionTo == versionFrom)
				throw ExceptionFactory.DbConversionNotRequired(versionFrom);
			var converter = new DbConversionWizard(databaseLocation, databasePassword, versionTo, versionFrom, this.mfConnector.Form);
			converter.PerformConversion();
			if (converter.ReOpenDatabase)
				return this.OpenBusinessLayerCore_Password(databaseLocation, ref databasePassword);
			return false;
		}
		/// <summary>
		/// Tries the supplied password first. If no password was supplied and the engine reports
		/// one as required, it asks for one once and retries. Returns false only when that prompt
		/// is cancelled, and the entered password is written back through the ref parameter.
		/// </summary>
		private bool OpenBusinessLayerCore_Password(string databaseLocation, ref string databasePassword)
		{
			try
			{
				ClientCtx.SLink.OpenLink(databaseLocation, databasePassword);
				return true;
			}
			catch (Exception exception)
			{
				// The password prompt appears only when no password was supplied (the start passes
				// an empty one) and the engine reports it missing; a wrong password or any other
				// error propagates unchanged.
				if (databasePassword.IsRegular() || !exception.IsBusiness(ExceptionBusinessCodes.Password)) throw;
			}
			// The retry is not wrapped, so a wrong password typed here propagates to the caller
			// without a second prompt.
			using (var frm = new QueryDbPassword())
			{
				frm.SetDatabaseLocation(databaseLocation);
				if (frm.ShowDialog(this.mfConnector.Form) != System.Windows.Forms.DialogResult.OK) return false;
				databasePassword = frm.Password;
			}
			ClientCtx.SLink.OpenLink(databaseLocation, databasePassword);
			return true;
		}
		/// <summary>
		/// After a successful close, the stored last database is cleared unless
		/// RememberLastDatabaseAlways is set, so a later start with restore enabled opens nothing.
		/// </summary>
		internal void CmdCloseDatabase()
		{
			// Zamykanie połączenia z bazą danych ::TN::0:5bce14ad121b::
			if (!this.CloseBusinessLayerCore(DbCloseReasonEx.DatabaseClose))
				return;
			if (!ConfigProxy.Database.RememberLastDatabaseAlways)
			{
				ConfigProxy.Database.RecentDbsClassic.Last = string.Empty;
				ConfigProxy.VProperty.Save();
			}
		}
		/// <summary>
		/// PrepareToCloseLink can refuse the close, and then nothing is closed and callers abort
		/// their command. Otherwise the child windows are closed while the link is still open, and
		/// only then is the link closed.
		/// </summary>
		private bool CloseBusinessLayerCore(DbCloseReasonEx dbCloseReason)
		{
			// Wpuszczanie aplikacji w stan bezczynności ::TN::0:5bce14ad03c2::
			if (!ClientCtx.SLink.PrepareToCloseLink(dbCloseReason))
				return false;
			CloseAllWindows();
			ClientCtx.SLink.CloseLink();
			return true;
		}
		/// <summary>
		/// Applies only the values the dialog changed. The SID is changed first because it needs
		/// the open link, while the password change closes and reopens the database.
		/// </summary>
		internal void CmdDatabaseProperties()
		{
			// Sprawdzanie warunków do wykonania operacji ::TN::0:5bce14ad03c2::
			if (!ClientCtx.SLink.IsOpen) return;

			// Uzyskiwanie danych na temat bazy danych ::TN::0:5bce14ad03c2::
			string sidOryginal;
			string sid;
			string passwordOld;
			string passwordNew;
			using (var frm = new DatabasePropertiesSqlCe())
			{
				if (DialogBoxUI.CenteredDialog(frm) != System.Windows.Forms.DialogResult.OK) return;
				sidOryginal = frm.IdentOryginal;
				sid = frm.IdentNew;
				passwordOld = frm.PasswordOld;
				passwordNew = frm.PasswordNew;
			}

			// Zmiana tożsamości bazy danych ::TN::0:5bce14ad03c2::
			if (sidOryginal != sid)
			{
				StandardOperations.Database.SetSid(sid);
			}

			// Zmiana hasła do bazy danych ::TN::0:5bce14ad03c2::
			if (passwordOld != passwordNew)
			{
				this.ChangeDatabasePassword(passwordOld, passwordNew);
			}
		}
		internal void CmdDatabaseBackup()
		{
			// Sprawdzanie warunków do wykonania operacji ::TN::0:5bce14ad0f12::
			if (!ClientCtx.SLink.IsOpen) return;

			using (var frm = new DatabaseBackup())
			{
				DialogBoxUI.CenteredDialog(frm);
			}
		}
		/// <summary>
		/// Reads the location before closing the link, changes the password through the SQL Compact
		/// driver with the database closed, and reopens it with the new password. If the change
		/// fails, ExecuteAny reports it with the CommandChangePwdFailed text and the method returns
		/// with the database left closed.
		/// </summary>
		internal void ChangeDatabasePassword(string oldPassword, string newPassword)
		{
			// Sprawdzanie warunków do wykonania operacji ::TN::0:5bce14ad14a3::
			if (!ClientCtx.SLink.IsOpen) return;
			var databaseLocation = ClientCtx.SLink.DbLocation;
			if (!this.CloseBusinessLayerCore(DbCloseReasonEx.DatabaseClose)) return;

			// Wykonywanie operacji zmiany hasła ::TN::0:5bce14ad14a3::
			if (!OpExecutor.ExecuteAny(() => { ExecuteChangeDbPassword(oldPassword, newPassword, databaseLocation); }, TextResx.CommandChangePwdFailed))
				return;
			DialogBoxUI.TextInfo(TextResx.CommandChangePwdOk);

			// Exceptions from this reopen are not caught in this method and reach the caller.
			this.OpenBusinessLayerCore(databaseLocation, newPassword);
		}
		/// <summary>
		/// Opens the file in exclusive mode with the old password, which is why the link must
		/// already be closed by the caller.
		/// </summary>
		private static void ExecuteChangeDbPassword(string oldPassword, string newPassword, string databaseLocation)
		{
			try
			{
				DbaDrivers.Ptr.GetDriver(DbaEngine.MsSqlCompact).ChangePassword(new DbaSpecification(databaseLocation, DbaOpenMode.Exclusive, oldPassword), newPassword);
			}
			catch (AurigaException exception)
			{
				// The driver's invalid-password error here means the old password was wrong, so it
				// is reported as the business invalid-password error.
				if (exception.Is(ExceptionsDbCommon.InvalidPassword))
					throw ExceptionBusiness.MsSqlCompactInvalidPassword();
				throw;
			}
		}
		#endregion
		#region Obsługa ustawień ::TN::0:5bce14ad1be4::
		private void SettingsStat_MaxRecentDatabasesChanged()
		{
			this.SetupMenuAfterRecentStatusChanged();
		}
		private void Settings_CompilationInfoInTitle()
		{
			UpdateWindowTitle();
		}
		private void UpdateWindowTitle()
		{
			this.mfConnector.Form.Text = GetWindowTitle();
		}
		/// <summary>
		/// Builds the extra words shown after the application name in the window title.
		/// </summary>
		internal static ICollection<string> GetTitleDecorators()
		{
			// The channel is fixed to Rtm, which has no case in the switch below, so at most the
			// debug marker ends up in the list.
			var channelId = ApkChannelId.Rtm;
			var titles = new List<string>();
			switch (channelId)
			{
				case ApkChannelId.Beta:
					titles.Add(TextResx.AppCompilationBeta);
					break;

				case ApkChannelId.Alpha:
					titles.Add(TextResx.AppCompilationAlpha);
					break;

				case ApkChannelId.Intern:
					titles.Add(TextResx.AppCompilationIntern);
					break;

				case ApkChannelId.Undefined:
					titles.Add(TextResx.AppCompilationInProgress);
					break;
			}
			if (ApkCompilation.IsDebug) titles.Add(TextResx.AppCompilationDebug);
			return titles;
		}
		/// <summary>
		/// Joins the decorators with single spaces after the name; for example, a name App with
		/// decorators [A, B] gives "App A B", and an empty list gives just "App" with no trailing
		/// space.
		/// </summary>
		private static string GetWindowTitle()
		{
			ICollection<string> titles = GetTitleDecorators();

			if (titles.Count == 0) return AppInfo.Ptr.Name;
			else return AppInfo.Ptr.Name + " " + String.Join(" ", titles);
		}
		/// <summary>
		/// Hides the recent-databases menu when the configured maximum is 0, adds a placeholder
		/// item, and marks the list as changed so the next popup rebuilds it with the new limit.
		/// </summary>
		private void SetupMenuAfterRecentStatusChanged()
		{
			// Konfiguracja dostępności przycisków dostępu do listy ostanio używanych baz ::TN::0:5bce14ad23a3::
			this.mfConnector.RecentDatabases.Visibility = ConfigProxy.Database.DbMaxRecentDatabases > 0 ? BarItemVisibility.Always : BarItemVisibility.Never;

			// Tworzenie menu listy bazy danych ::TN::0:5bce14ad23a3::
			this.mfConnector.RecentDatabases.AddItem(new MenuItemPath());

			// Wymuszanie załadowania menu z listami ostatnio używanych baz przy najbliższej
			// okazji (zdarzenie przed otwarciem okna menu).
			ConfigProxy.Database.RecentDbsClassic.HasChanges = true;
		}

		/// <summary>
		/// Rebuilds the menu only when the list is flagged as changed, showing at most
		/// DbMaxRecentDatabases entries numbered from 1. For example, 7 stored paths with a maximum
		/// of 5 give items 1 to 5, and an empty list gives a single placeholder. The check marks
		/// are refreshed on every popup because the open database can change without the list
		/// changing.
		/// </summary>
		internal void OnFileRecentPopup()
		{
			// Ładowanie listy najpóźniejszych baz danych ::TN::0:5bce14ad2d03::
			CvRecentDatabases bdRecents = ConfigProxy.Database.RecentDbsClassic;
			if (bdRecents.HasChanges)
			{
				this.mfConnector.RecentDatabases.ClearLinks();
				if (bdRecents.Count > 0)
				{
					for (int i = 0; i < bdRecents.Count && i < ConfigProxy.Database.DbMaxRecentDatabases; i++)
					{
						BarButtonItem barButton = new MenuItemPath(i + 1, bdRecents[i]);
						barButton.ButtonStyle = BarButtonStyle.Check;
						barButton.ItemClick += (sender, args) =>
						{
							var pathArg = ((MenuItemPath)args.Item).Path;
							this.CmdOpenRecentDatabase(pathArg);
						};
						this.mfConnector.RecentDatabases.AddItem(barButton);
					}
				}
				else
				{
					this.mfConnector.RecentDatabases.AddItem(new MenuItemPath());
				}

				// Opuszczenie oflagowanie zmian ::TN::0:5bce14ad3169::
				bdRecents.HasChanges = false;
			}

			// Oznaczanie wybranego elementu ::TN::0:5bce14ad3169::
			string openDbLocation = ClientCtx.SLink.IsOpen ? ClientCtx.SLink.DbLocation : null;
			// Every item added to this menu, here and in SetupMenuAfterRecentStatusChanged, is a
			// MenuItemPath, and this cast relies on that; at most the open database's entry is
			// checked, compared ignoring case.
			foreach (BarButtonItemLink mi in this.mfConnector.RecentDatabases.ItemLinks)
				mi.Item.Down = openDbLocation != null && string.Compare(openDbLocation, ((MenuItemPath)mi.Item).Path, StringComparison.OrdinalIgnoreCase) == 0;
		}
		#endregion
		#region Pasek statusu ::TN::0:5bce14ad3915::
		/// <summary>
		/// The glyph shows the "messages" icon only when TotalMessages is above zero.
		/// </summary>
		private void updateMessageCenter()
		{
			this.mfConnector.StatusBarInfos.Caption = CoreCtx.Infos.GetText();
			SuperToolTipSetter.Set(mfConnector.StatusBarInfos, CoreCtx.Infos.GetTooltip());
			this.mfConnector.StatusBarInfos.Glyph = CoreCtx.Infos.TotalMessages > 0 ? Resources.MessagesYes12 : Resources.MessagesNone12;
		}
		/// <summary>
		/// Maps the four known update states to their icons; any other state shows the disabled
		/// icon.
		/// </summary>
		private void updateUpdateIcon()
		{
			switch (CoreCtx.Updates.StatusIcon)
			{
				case UpdateCenterIcon.Downloaded:
					this.mfConnector.StatusBarUpdates.Glyph = Resources.UpdateStatusDownloaded;
					break;

				case UpdateCenterIcon.Available:
					this.mfConnector.StatusBarUpdates.Glyph = Resources.UpdateStatusReady;
					break;

				case UpdateCenterIcon.Automatic:
					this.mfConnector.StatusBarUpdates.Glyph = Resources.UpdateStatusAutomatic;
					break;

				case UpdateCenterIcon.Manual:
					this.mfConnector.StatusBarUpdates.Glyph = Resources.UpdateStatusManual;
					break;

				default:
					this.mfConnector.StatusBarUpdates.Glyph = Resources.UpdateStatusDisabled;
					break;
			}
			SuperToolTipSetter.Set(mfConnector.StatusBarUpdates, CoreCtx.Updates.StatusTooltip);
		}
		/// <summary>
		/// Makes sure the restart item has a SuperToolTip object before the setter fills it.
		/// </summary>
		private void updateRestartManager()
		{
			this.mfConnector.StatusBarRestart.Enabled = CoreCtx.Restart.RestartRequired;
			if (mfConnector.StatusBarRestart.SuperTip == null)
				mfConnector.StatusBarRestart.SuperTip = new DevExpress.Utils.SuperToolTip();
			SuperToolTipSetter.Set(mfConnector.StatusBarRestart, CoreCtx.Restart.GetToolTip());
		}
		/// <summary>
		/// Update-icon and restart events go through mfConnector.SafelyUpdateGui, while the
		/// settings and info-center handlers call their update methods directly.
		/// </summary>
		private void Updates_IconChanged()
		{
			this.mfConnector.SafelyUpdateGui(this.updateUpdateIcon);
		}
		private void Settings_AutomaticUpdates()
		{
			this.updateUpdateIcon();
		}
		private void InfoCenter_InfoChanged()
		{
			this.updateMessageCenter();
		}
		private void Updates_RestartChanged()
		{
			this.mfConnector.SafelyUpdateGui(this.updateRestartManager);
		}
		#endregion
		#region Zrównoleglenie okien ::TN::0:5bce14ad3ed5::
		private void Settings_DbPresentation()
		{
			this.setDatabasePresentationPanel();
		}
		/// <summary>
		/// Passes a true condition for the Settings restart reason whenever the configured taskbar
		/// presence differs from the one the process started with, and a false condition once they
		/// match again.
		/// </summary>
		private static void Settings_TaskbarPresenceConfigured()
		{
			CoreCtx.Restart.UpdateReason(RestartManagerReason.Settings, CoreCtx.TaskbarPresenceRunning != ConfigProxy.Policies.TaskbarPresenceConfigured);
		}
		/// <summary>
		/// Reopens each child window that was saved as valid and open; each command also checks
		/// that the link is open.
		/// </summary>
		private void RestoreWinChildren()
		{
			// Przywracanie zadań ::TN::0:5bce14ad0b49::
			if (ConfigProxy.Window.WorkItemsPrv.IsValid && ConfigProxy.Window.WorkItemsPrv.IsOpen)
				this.CmdShowWorkitems();

			// Przywracanie okna zadań ::TN::0:5bce14ad0b49::
			if (ConfigProxy.Window.TasksPrv.IsValid && ConfigProxy.Window.TasksPrv.IsOpen)
				this.CmdShowSummary();

			// Przywracanie okna zadań ::TN::0:5bce14ad0e9a::
			if (ConfigProxy.Window.JobPad.IsValid && ConfigProxy.Window.JobPad.IsOpen)
				this.CmdShowTaskController();
		}
		/// <summary>
		/// Saves the main window's placement only while it is visible.
		/// </summary>
		internal void SaveWindowLocation()
		{
			if (mfConnector.Form.Visible)
				ConfigProxy.Window.Main.UpdateFromWindow(this.mfConnector.Form);
		}
		private static void CloseAllWindows()
		{
			JobPad.CloseWnd();
			FrmTasks.CloseWnd();
			FrmActivityRec.CloseWnd();
		}
		#endregion
		#region Zamykanie aplikacji ::TN::0:5bce14ad47fb::
		/// <summary>
		/// Saves the main window placement and the child windows' open flags before
		/// CloseBusinessLayerCore closes those windows. It runs the restart hook only for
		/// ApplicationRestart, and returns false when the link refuses to close.
		/// </summary>
		internal bool PrepareToCloseApplication(DbCloseReasonEx dbCloseReason)
		{
			// Zmiana lokalizacji okna głównego ::TN::0:5bce14ad475c::
			this.SaveWindowLocation();
			PrepareConfigurationForSave();

			// Przygotowywanie aplikacji do aktualizacji ::TN::0:5bce14ad475c::
			if (dbCloseReason == DbCloseReasonEx.ApplicationRestart)
			{
				CoreCtx.OnBeforeRestart();
			}

			// Zamykanie bazy danych ::TN::0:5bce14ad475c::
			return this.CloseBusinessLayerCore(dbCloseReason);
		}
		private void PrepareConfigurationForSave()
		{
			ConfigProxy.Window.WorkItemsPrv.IsOpen = FrmActivityRec.IsOpenForSave;
			ConfigProxy.Window.JobPad.IsOpen = JobPad.IsOpenForSave;
			ConfigProxy.Window.TasksPrv.IsOpen = FrmTasks.IsOpenForSave;
			ConfigProxy.Window.Main.IsOpen = mfConnector.Form.Visible;
		}
		#endregion
		#region Obsługa zdarzeń ::TN::0:5bce14ad1cc3::
		/// <summary>
		/// Disables the database commands and pages while the link is closing, before it is
		/// actually closed, then detaches the task adapter.
		/// </summary>
		private void ClientEvents_ServerLinkClosing()
		{
			this.ReflectBusinessLayerStatus(false);

			// Odłączanie zdarzeń ::TN::0:5bce14ad1cc3::
			this.adapterQTasks.Disconnect();
		}
		/// <summary>
		/// Enables the commands, refreshes the database caption, initializes the database view and
		/// connects the task adapter, so every open leaves the UI and adapter in step with the new
		/// database.
		/// </summary>
		private void ClientEvents_ServerLinkOpened()
		{
			this.ReflectBusinessLayerStatus(true);
			this.setDatabasePresentationPanel();
			if (this.viewDatabase == null)
			{
				this.viewDatabase = new ViewDatabase();
				this.viewDatabase.DatabaseChanged += this.viewDatabase_DatabaseChanged;
			}
			this.viewDatabase.Initialize();

			// Obsługiwanie zdarzeń ::TN::0:5bce14ad1cc3::
			this.adapterQTasks.Connect();
		}
		private void viewDatabase_DatabaseChanged(IDtoDatabase obj)
		{
			this.setDatabasePresentationPanel();
		}
		/// <summary>
		/// Runs after the link is closed, so the caption falls back to noDbText.
		/// </summary>
		private void ClientEvents_ServerLinkClosed()
		{
			this.setDatabasePresentationPanel();
		}
		#endregion
		#region Stan aplikacji ::TN::0:5bce14ad3e66::
		/// <summary>
		/// Enables or disables the database-dependent commands, while DatabaseNew always stays
		/// enabled.
		/// </summary>
		private void ReflectBusinessLayerStatus(bool isOpen)
		{
			// Ustawianie dostępności komend ::TN::0:5bce14ad3e66::
			this.mfConnector.ExportWizard.Enabled = isOpen;
			this.mfConnector.DatabasePropertiesMenu.Enabled = isOpen;
			this.mfConnector.DatabaseBackupMenuItem.Enabled = isOpen;
			this.mfConnector.DatabaseNew.Enabled = true;
			this.mfConnector.CloseDatabaseToolStripMenuItem.Enabled = isOpen;
			this.mfConnector.TbbWorkItems.Enabled = isOpen;
			this.mfConnector.TbbTasks.Enabled = isOpen;
			this.mfConnector.TbbJobPad.Enabled = isOpen;

			// Wybieranie opcji menu ::TN::0:5bce14ad3e66::
			if (!isOpen && this.mfConnector.SelectedPage != this.mfConnector.PageQtt)
				this.mfConnector.SelectedPage = this.mfConnector.PageQtt;
			this.mfConnector.PageProjects.Visible = isOpen;
			this.mfConnector.PageTasks.Visible = isOpen;
		}
		/// <summary>
		/// Shows either the logical name (the SID) or the file name of the open database, depending
		/// on PresentationAsLogicalName; for example, a location ending in "\work.sdf" shows
		/// "work.sdf". With no link open, it shows noDbText and an empty tooltip.
		/// </summary>
		private void setDatabasePresentationPanel()
		{
			// Uzyskiwanie dostępu do bazy danych ::TN::0:5bce14ad4cff::
			var slink = ClientCtx.SLink;

			if (slink.IsOpen)
			{
				var di = StandardOperations.Database.GetInfo();

				// Ustalanie nazwy bazy danych ::TN::0:5bce14ad4cff::
				this.mfConnector.StatusBarDatabase.Caption = ConfigProxy.Database.PresentationAsLogicalName ? di.DbSid : Path.GetFileName(slink.DbLocation);

				// Ustalanie atrybutów bazy danych ::TN::0:5bce14ad4cff::
				SuperToolTipSetter.Set(this.mfConnector.StatusBarDatabase, GetTooltipItems(slink, di));
			}
			else
			{
				this.mfConnector.StatusBarDatabase.Caption = this.noDbText;
				SuperToolTipSetter.Set(this.mfConnector.StatusBarDatabase, string.Empty);
			}
		}
		/// <summary>
		/// The tooltip is built in this order: the SID in bold, the encrypted suffix only for
		/// encrypted links, the full location, a null item, then the version line in italics one
		/// size smaller.
		/// </summary>
		private static IEnumerable<SuperToolTipSetter.Item> GetTooltipItems(ServerLink slink, IDtoDatabase databaseInfo)
		{
			yield return new SuperToolTipSetter.Item { Text = databaseInfo.DbSid, Bold = true };
			if (slink.Encrypted) yield return new SuperToolTipSetter.Item { Text = MapleMdiFormResx.DbEncryptedSuffix, SizeOffset = -1 };
			yield return new SuperToolTipSetter.Item { Text = slink.DbLocation };
			yield return null;
			yield return new SuperToolTipSetter.Item { Text = getVersionStr(), Italic = true, SizeOffset = -1 };
		}
		/// <summary>
		/// Formats the database version and the entry assembly's version into the
		/// StatusDbVersionString pattern.
		/// </summary>
		private static string getVersionStr()
		{
			return string.Format(MapleMdiFormResx.StatusDbVersionString, ApkDbVersion.GetVersion().ToStringAuto(), ServiceHub.Ptr.Get<IEntryAssemblyInfo>(false).Version.ToStringAuto());
		}
		#endregion
	}
}
