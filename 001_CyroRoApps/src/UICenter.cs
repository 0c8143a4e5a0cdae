/*
 * Finds the UI provider on the form manager's current form and caches it. Selection-provider and
 * feature lookups are passed on to it, and they return null while no form exists yet.
 */
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.Bs.Tools;

namespace CyroRo.Apps
{
    public sealed class UICenter : DisposableOfManaged
    {
        private IUIProvider     uiProvider;

        private IUIProvider GetUIProvider()
        {
            // The cache is only filled once a form exists, so lookups made earlier retry on the
            // next call. A form that is not an IUIProvider throws instead of being cached.
            if (uiProvider == null)
            {
                var manager = ServiceHub.Ptr.Get<IFormManager>(false);
                if (manager.Form != null)
                {
                    uiProvider = manager.Form as IUIProvider;
                    if (uiProvider == null) throw ExceptionFactory.UICenter_NoUIProvider();
                }
            }
            return uiProvider;
        }

        public ITaskSelectionProvider GetTaskSelectionProvider()
        {
            // The null-conditional call gives null when no form is available yet.
            return GetUIProvider()?.GetTaskSelectionProvider();
        }

        public IWorkItemSelectionProvider GetWorkItemSelectionProvider()
        {
            return GetUIProvider()?.GetWorkItemSelectionProvider();
        }

        // generic

        public TFeature GetUIFeature<TFeature>() where TFeature : class
        {
            return GetUIProvider()?.GetUIFeature<TFeature>();
        }
    }
}
