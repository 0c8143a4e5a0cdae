using System;

using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;

namespace CyroRo.Apps
{
    /// <summary>
    /// The application core: settings, info center, restart reasons, languages and updates.
    /// The start calls Initialize (needs ServiceHub), may then let safe mode delete the settings
    /// files, calls LoadSettings before the first form, and Uninitialize at exit while ServiceHub
    /// still works.
    /// </summary>
    public static class CoreCtx
    {
        /// <summary>
        /// Null before Initialize and after Uninitialize.
        /// </summary>
        internal static ConfigSystem Config { get; private set; }

        internal static ConfigNotifier ConfigNtf { get; private set; }

        public static InfoCenter Infos { get; private set; }

        public static RestartManager Restart { get; private set; }

        public static LanguageCenter Language { get; private set; }

        public static InstallerCenter Installer { get; private set; }

        public static NewVersionManager VerManager { get; private set; }

        public static UpdateCenter Updates { get; private set; }

        /// <summary>
        /// The taskbar presence the program started with; a different configured one takes effect
        /// only after a restart.
        /// </summary>
        public static PolicyTaskbarPresence TaskbarPresenceRunning { get; private set; }

        /// <summary>
        /// Builds the parts with default settings; reads no file.
        /// </summary>
        public static void Initialize()
        {
            Infos = new InfoCenter();
            Restart = new RestartManager();
            ConfigNtf = new ConfigNotifier();
            Config = new ConfigSystem();
            Installer = new InstallerCenter();
            Language = new LanguageCenter();
            VerManager = new NewVersionManager();
            Updates = new UpdateCenter();
        }

        /// <summary>
        /// Loads the settings files (a missing or damaged one is reported to the info center and
        /// its settings keep their defaults), sets the UI language (a regular forcedLc wins over
        /// the configured one) and starts the update center.
        /// </summary>
        public static void LoadSettings(string forcedLc)
        {
            Config.LoadFromFiles();
            Language.SetupRuntimeLc(ConfigProxy.General.Regional.AppLanguageCode, forcedLc);
            TaskbarPresenceRunning = ConfigProxy.Policies.TaskbarPresenceConfigured;
            Updates.Initialize();
        }

        /// <summary>
        /// Stops the update center and saves the settings.
        /// </summary>
        public static void Uninitialize()
        {
            Updates.Dispose();
            SaveSettings();
            Updates = null;
            VerManager = null;
            Config = null;
            ConfigNtf = null;
        }

        /// <summary>
        /// The new process may start before this one ends, so the settings are saved first.
        /// </summary>
        public static void OnBeforeRestart()
        {
            SaveSettings();
        }

        private static void SaveSettings()
        {
            ConfigProxy.Methods.SaveVirtualConfiguration();
            ConfigProxy.Methods.SaveUserConfiguration();
        }
    }
}
