/*
 * Exposes two events that fire only when InvokeTicker or InvokeWorker is called; with no
 * subscribers, a call does nothing.
 */
using System;
using Soldetix.Auriga.Bs.Tools;

namespace Soldetix.Auriga.App.Services.Implementations
{
    internal sealed class OnIdle : DisposableOfManaged, IOnIdle
    {
        public event Action IdleTicker;
        public event Action IdleWorker;

        void IOnIdle.InvokeTicker()
        {
            IdleTicker?.Invoke();
        }

        void IOnIdle.InvokeWorker()
        {
            IdleWorker?.Invoke();
        }

        protected override void DisposeManaged()
        {
            // Clearing both events on disposal releases the references to subscriber targets.
            IdleTicker = null;
            IdleWorker = null;

            base.DisposeManaged();
        }
    }
}
