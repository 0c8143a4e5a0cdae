/*
 * Resolves the per-user folder under the local application data path and builds the paths of files
 * in it: the user and auto settings files and the license files. The folder path is computed on
 * first use and cached in a static field. EnsureUserAppFolder creates the folder on demand and
 * reports a failure to the info center instead of throwing. GetAvailableLicenseName and
 * OpenShellFolder call it first.
 */
using System;
using System.IO;

using CyroRo.Apps;

using Soldetix.Builder.ServicesUI.WinTools;

namespace CyroRo.Apps
{
    public static class LocationManager
    {
        private static string userAppFolder;

        public static string UserAppFolder
        {
            get
            {
                ensureUserAppFolderLocation();
                return userAppFolder;
            }
        }

        private static void ensureUserAppFolderLocation()
        {
            if (!string.IsNullOrEmpty(userAppFolder))
            {
                return;
            }

            userAppFolder = Path.Combine(
                            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                            "Soldetix Software",
                            "ObvaVia 3");
        }

        private static string GetUserAppFile(string filename)
        {
            return Path.Combine(UserAppFolder, filename);
        }
        
        public static string FileSettingsUser
        {
            get { return GetUserAppFile(LocationManagerSettings.FxSettingsUser); }
        }

        public static string FileSettingsAuto
        {
            get { return GetUserAppFile(LocationManagerSettings.FxSettingsAuto); }
        }

        public static string GetLicenseFileName(string fileName)
        {
            return GetUserAppFile(fileName);
        }

        /// <summary>
        /// Tries license_0000.ext through license_0999.ext in order and returns the first path with
        /// no file. For example, if only license_0000.lic exists, extension "lic" gives
        /// license_0001.lic. When all 1000 names are taken, it throws.
        /// </summary>
        public static string GetAvailableLicenseName(string licenseFileExt)
        {
            EnsureUserAppFolder();

            for (int ix = 0; ix < 1000; ix++)
            {
                var fileName = GetLicenseFileName(string.Format("license_{0:0000}.{1}", ix, licenseFileExt));

                if (!File.Exists(fileName))
                {
                    return fileName;
                }
            }

            throw ExceptionFactory.License_CannotFindName();
        }

        public static void EnsureUserAppFolder()
        {
            if (Directory.Exists(UserAppFolder))
            {
                return;
            }
            try
            {
                Directory.CreateDirectory(UserAppFolder);
            }
            catch (Exception ex) 
            {
                InfoCenterAdder.Register_CouldNotCreateConfigFolder(UserAppFolder, ex);
            }
        }

        public static void OpenShellFolder()
        {
            EnsureUserAppFolder();

            // This check is needed because EnsureUserAppFolder swallows a creation failure. The
            // user sees an error dialog instead of the shell opening a missing folder.
            if (!Directory.Exists(UserAppFolder))
            {
                DialogBoxUI.TextError(
                    string.Format(
                        LocationManagerResx.CouldNotCreateSettingsFolder,
                        UserAppFolder));
                return;
            }

            // Opening a folder path shows it in the shell.
            ShellStarter.Open(UserAppFolder);
        }
    }
}
