/*
 * Abstract startup base for a WinForms application. Run first initializes the app info and sets
 * visual styles and the exception mode, then builds the service register. Subclasses fill the
 * register and can stop startup before the main form is created. The form then runs under an idle
 * generator. The subclass hooks are called in a fixed order: InitializeBeforeServices,
 * InitializeOnServices, InitializeBeforeForm, InitializeForm. Exceptions from startup or the
 * message loop are caught in Run and shown by HandleException. Disposal releases the service
 * manager and the statics that were set up from it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Tools.Extenders;

namespace Soldetix.Auriga.App.WinForms.Apk
{
    [ExcludeFromCodeCoverage]
    public abstract class WinFormsApp : DisposableOfManaged
    {
        private readonly IAppInfo _appInfo;
        /// <summary>
        /// Null until ConfigureServices runs; InitializeBeforeForm and every later step reads it.
        /// </summary>
        private IServiceManager _serviceManager;


        /// <summary>
        /// Initialize the application 
        /// </summary>
        protected abstract void InitializeBeforeServices();

        /// <summary>
        /// Initialize the services
        /// </summary>
        protected abstract void InitializeOnServices(IServiceRegister register);

        /// <summary>
        /// Initialize the before form execution
        /// </summary>
        /// <returns>false if the application must not continue to the form</returns>
        protected abstract Boolean InitializeBeforeForm(IServiceManager serviceManager);

        /// <summary>
        /// Initialize the main form
        /// </summary>
        protected abstract Form InitializeForm();


        protected WinFormsApp(IAppInfo appInfo)
        {
            if (appInfo == null) throw CheckPoint.ParameterIsNull(nameof(appInfo));
            _appInfo = appInfo;
        }


        public void Run(String appName, String[] cmdLineParams)
        {
            try
            {
                RunInternal(appName, cmdLineParams);
            }
            catch (Exception exc)
            {
                // Exceptions end here without being rethrown, so Run returns normally after the
                // message box is closed.
                HandleException(exc);
            }
        }

        private void RunInternal(String appName, String[] cmdLineParams)
        {
            _appInfo.Init(appName, cmdLineParams);

            ConfigureApplication();
            ConfigureServices();
            // A false result ends Run quietly without creating a form, but the service manager
            // stays set for disposal.
            if (InitializeBeforeForm(_serviceManager) == false) return;

            var appForm = InitializeForm();
            if (appForm == null) throw CheckPoint.VariableIsNull(nameof(appForm));
            // The form is stored in the form manager before StartUp and Application.Run, so other
            // modules can reach it as soon as the form starts.
            _serviceManager.Get<IFormManager>().Form = appForm;
            (appForm as IStartup)?.StartUp();


            // The idle generator lives only as long as the message loop; disposing it unhooks its
            // handlers when the form closes or an exception escapes.
            using (var idleGenerator = new WinFormsIdleGenerator(_serviceManager))
            {
                idleGenerator.Enable();
                Application.Run(appForm);
            }

        }

        private void ConfigureApplication()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // ThrowException keeps UI-thread exceptions away from Application.ThreadException, so
            // they propagate out of Application.Run to the catch in Run.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);

            // The subclass hook runs after the visual settings are applied and before any service
            // exists.
            InitializeBeforeServices();
        }


        private void ConfigureServices()
        {
            var monitor = UnitFactory.GetMonitor();
            var appParameters = UnitFactory.GetAppParameters(_appInfo.Parameters);

            var serviceRegister = UnitFactory.GetServiceRegister(monitor);

            // The monitor and parameters are registered ahead of the unit initializers and the
            // subclass registrations.
            serviceRegister.Register<IMonitor>(monitor);
            serviceRegister.Register<IAppParameters>(appParameters);
            Soldetix.Auriga.App.Services.UnitInitializer.Initialize(serviceRegister);

            UnitInitializer.Initialize(serviceRegister);
            InitializeOnServices(serviceRegister);
            // The manager is built only after all registrations are done; the statics are
            // initialized from it afterwards and torn down in DisposeManaged.
            _serviceManager = UnitFactory.GetServiceManager(serviceRegister, monitor);

            Soldetix.Auriga.App.Services.UnitInitializer.InitializeStatics(_serviceManager);
        }

        protected virtual void HandleException(Exception exc)
        {
            // No owner window is passed, and a fixed caption is used when the app name is null.
            MessageBox.Show(null, 
                            "We are sorry, but an unhandled exception has been caught:"+ Environment.NewLine +
                            exc.GetMultilineDesc(),
                            _appInfo.Name ?? "Soldetix Application",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
        }





        protected override void DisposeManaged()
        {
            // The service manager is disposed before the statics initialized from it are
            // uninitialized.
            Disposer.Dispose(ref _serviceManager);
            Soldetix.Auriga.App.Services.UnitInitializer.UninitializeStatics();
            base.DisposeManaged();
        }


    }
}
