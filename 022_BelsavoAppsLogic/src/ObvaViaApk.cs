using System;
using System.Windows.Forms;
using Belsavo.Apps.Defs;
using CyroRo;
using CyroRo.Apps;
using CyroRo.Apps.OldAssembly;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms.Apk;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Db.Core;
using Soldetix.Builder.ServicesUI.WinTools;

namespace Belsavo.Apps.Logic
{
    /// <summary>
    /// The program: the database driver, the help, the command line and the change log as
    /// services, the application core and the client before the main form, and their cleanup at
    /// exit.
    /// </summary>
    public sealed class ObvaViaApk : WinFormsApp
    {
        /// <summary>
        /// Set once the settings are loaded; only then are they saved at exit.
        /// </summary>
        private bool _started;

        public ObvaViaApk(IAppInfo appInfo) : base(appInfo)
        {
        }

        protected override void InitializeBeforeServices()
        {
            Soldetix.Auriga.Db.SqlCompact.UnitInitializer.Initialize(DbaDrivers.Ptr);
        }

        protected override void InitializeOnServices(IServiceRegister register)
        {
            Belsavo.Help.UI.UnitInitializer.InitializeProgramHelp(register);
            register.Register<IApkParams, ApkParams>();
            register.Register<IApkChangeLog, ApkChangeLog>();
        }

        /// <summary>
        /// Safe mode may delete the settings files, so it comes before they are loaded; its Quit
        /// ends the run.
        /// </summary>
        protected override Boolean InitializeBeforeForm(IServiceManager serviceManager)
        {
            var apkParams = serviceManager.Get<IApkParams>();
            CoreCtx.Initialize();
            if (apkParams.IsSafeMode())
            {
                using (var dialog = new DlgSafeMode())
                {
                    if (DialogBoxUI.CenteredDialog(dialog) != DialogResult.Yes) return false;
                }
            }

            CoreCtx.LoadSettings(apkParams.GetForcedLanguage());
            _started = true;
            ClientCtx.Initialize();
            FormRegistrator.Initialize();
            return true;
        }

        protected override Form InitializeForm()
        {
            return new CyroRoForm();
        }

        /// <summary>
        /// The database is closed and the settings (window, recent databases) saved while
        /// ServiceHub still works, before the base disposes the services.
        /// </summary>
        protected override void DisposeManaged()
        {
            if (_started)
            {
                ClientCtx.Dispose();
                CoreCtx.Uninitialize();
            }

            base.DisposeManaged();
        }
    }
}
