/*
 * Turns specific failures and events into short and long localized texts and posts them to the
 * application's info list as warnings or notices. The events covered are database restore
 * failures, configuration save and load failures, task and work-item timing gaps, a folder that
 * could not be created and license files that could not be loaded. Each public method picks
 * resource strings, formats them with its arguments and hands them, with any exception, to
 * RegisterWarning or RegisterNotice, which both forward to CoreCtx.Infos. The six configuration
 * methods share one message layout built by GetFormattedSaveLoadError. No state is kept, so the
 * methods can be called in any order.
 */
using System;
using System.Text;

using Belsavo.Apps.Defs;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.ServicesUI.WinTools;
using Soldetix.Auriga.App.WinForms;

namespace CyroRo.Apps
{
    public static class InfoCenterAdder
    {
        /// <summary>
        /// When byParams is true the ...Params text is used, otherwise the ...Last text; either way
        /// databaseFile fills placeholder {0}. This is the only restore variant that attaches the
        /// caught exception.
        /// </summary>
        public static void Register_FailedRestoreDb_Other(string databaseFile, bool byParams, Exception restoreException)
        {
            RegisterWarning(
                InfoCenterAdderResx.ShDatabaseRestore,
                string.Format(
                    byParams ?
                        InfoCenterAdderResx.FvDatabaseRestoreOtherParams :
                        InfoCenterAdderResx.FvDatabaseRestoreOtherLast,
                    databaseFile),
                restoreException);
        }

        /// <summary>
        /// The text is chosen and formatted the same way as in the Other variant, but no exception
        /// is passed, so the warning carries text only.
        /// </summary>
        public static void Register_FailedRestoreDb_Sharing(string databaseFile, bool byParams)
        {
            RegisterWarning(
                InfoCenterAdderResx.ShDatabaseRestore,
                string.Format(
                    byParams ?
                        InfoCenterAdderResx.FvDatabaseRestoreSharingParams :
                        InfoCenterAdderResx.FvDatabaseRestoreSharingLast,
                    databaseFile),
                null);
        }

        public static void Register_FailedRestoreDb_Denied(string databaseFile, bool byParams)
        {
            RegisterWarning(
                InfoCenterAdderResx.ShDatabaseRestore,
                string.Format(
                    byParams ?
                        InfoCenterAdderResx.FvDatabaseRestoreDeniedParams :
                        InfoCenterAdderResx.FvDatabaseRestoreDeniedLast,
                    databaseFile),
                null);
        }

        /// <summary>
        /// The six save and load methods differ only in the save flag and the hive. Only the
        /// Database variants pass a name, and that name adds a third line to the message.
        /// </summary>
        public static void Register_SaveConfig_User(Exception saveException)
        {
            RegisterWarning(
                InfoCenterAdderResx.ShSaveConfig,
                GetFormattedSaveLoadError(true, ConfigHive.User, null),
                saveException);
        }

        public static void Register_SaveConfig_Virtual(Exception saveException)
        {
            RegisterWarning(
                InfoCenterAdderResx.ShSaveConfig,
                GetFormattedSaveLoadError(true, ConfigHive.Virtual, null),
                saveException);
        }

        public static void Register_SaveConfig_Database(Exception saveException, string databaseName)
        {
            RegisterWarning(
                InfoCenterAdderResx.ShSaveConfig,
                GetFormattedSaveLoadError(true, ConfigHive.Database, databaseName),
                saveException);
        }

        public static void Register_LoadConfig_Virtual(Exception loadException)
        {
            RegisterWarning(
                InfoCenterAdderResx.ShLoadConfig,
                GetFormattedSaveLoadError(false, ConfigHive.Virtual, null),
                loadException);
        }

        public static void Register_LoadConfig_User(Exception loadException)
        {
            RegisterWarning(
                InfoCenterAdderResx.ShLoadConfig,
                GetFormattedSaveLoadError(false, ConfigHive.User, null),
                loadException);
        }

        public static void Register_LoadConfig_Database(Exception loadException, string databaseName)
        {
            RegisterWarning(
                InfoCenterAdderResx.ShLoadConfig,
                GetFormattedSaveLoadError(false, ConfigHive.Database, databaseName),
                loadException);
        }

        /// <summary>
        /// Builds the text line by line. The first line is the save or load error text. The second
        /// is the section text with the hive's enum name, such as "Virtual". A database line
        /// follows when databaseName is not null, and it has no trailing newline. For example,
        /// (false, Database, "main") gives the load-error line, a section line formatted with
        /// "Database", then the database text formatted with "main".
        /// </summary>
        private static string GetFormattedSaveLoadError(bool saveOpt, ConfigHive configHive, string databaseName)
        {
            var sbuilder = new StringBuilder();
            sbuilder.AppendLine(saveOpt ? InfoCenterAdderResx.FvConfigSaveError : InfoCenterAdderResx.FvConfigLoadError);
            // AppendFormat adds no line break, so the AppendLine below is what ends the section
            // line.
            sbuilder.AppendFormat(InfoCenterAdderResx.FvConfigSection, configHive.ToString());
            sbuilder.AppendLine();

            // Only null is checked, so an empty databaseName still adds the database line, with an
            // empty value.
            if (!(databaseName == null))
            {
                sbuilder.AppendFormat(InfoCenterAdderResx.FvConfigDatabase, databaseName);
            }

            return sbuilder.ToString();
        }

        /// <summary>
        /// The timing methods post notices, not warnings, and attach no exception. Placeholder {0}
        /// is the task name and {1} is the duration as formatted by
        /// FormattingCenter.Duration.FormatDefault.
        /// </summary>
        public static void Register_WorkItem_Abandon(string taskName, TimeSpan taskDuration)
        {
            RegisterNotice(
                InfoCenterAdderResx.ShWorkItemAbandon,
                string.Format(InfoCenterAdderResx.FvWorkItemAbandon, taskName, FormattingCenter.Duration.FormatDefault(taskDuration)));
        }

        public static void Register_TaskCont_Gap(string taskName, TimeSpan timeGap)
        {
            RegisterNotice(
                InfoCenterAdderResx.ShTaskContGap,
                string.Format(InfoCenterAdderResx.FvTaskContGap, taskName, FormattingCenter.Duration.FormatDefault(timeGap)));
        }

        public static void Register_WorkItemResart_Gap(string taskName, TimeSpan timeGap)
        {
            RegisterNotice(
                InfoCenterAdderResx.ShWorkItemResartGap,
                string.Format(InfoCenterAdderResx.FvWorkItemResartGap, taskName, FormattingCenter.Duration.FormatDefault(timeGap)));
        }

        public static void Register_CouldNotCreateConfigFolder(string userAppFolder, Exception ex)
        {
            RegisterWarning(
                InfoCenterAdderResx.ShConfigFolder,
                string.Format(InfoCenterAdderResx.FvConfigFolder, userAppFolder),
                ex);
        }

        /// <summary>
        /// initialLoad chooses both the short and the long text, so a failure on the initial load
        /// and a failure on reload are told apart in both.
        /// </summary>
        public static void Register_CouldNotLoadLicenseFiles(bool initialLoad, Exception exception)
        {
            RegisterWarning(
                initialLoad ?
                    InfoCenterAdderResx.ShLicenseInitialLoadFailed :
                    InfoCenterAdderResx.ShLicenseReloadFailed,
                initialLoad ?
                    InfoCenterAdderResx.FvLicenseInitialLoadFailed :
                    InfoCenterAdderResx.FvLicenseReloadFailed,
                exception);
        }

        #region InfoCenterHelper
        /// <summary>
        /// Every warning above passes through here. When exceptionAttached is left out it defaults
        /// to null.
        /// </summary>
        private static void RegisterWarning(string shortStr, string longStr, Exception exceptionAttached = null)
        {
            CoreCtx.Infos.AddWarning(shortStr, longStr, exceptionAttached);
        }

        private static void RegisterNotice(string shortStr, string longStr, Exception exceptionAttached = null)
        {
            CoreCtx.Infos.AddNotice(shortStr, longStr, exceptionAttached);
        }

        /// <summary>
        /// These names reach the message text through ToString in the section line, so renaming a
        /// member changes what the user reads.
        /// </summary>
        private enum ConfigHive
        {
            User,

            Virtual,

            Database,
        }

        #endregion

    }
}
