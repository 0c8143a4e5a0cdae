/*
 * Bridges WinForms idle processing to the IOnIdle service. Every Application.Idle event calls the
 * ticker. The worker is called on an idle event only after a message outside the skip lists has
 * passed the message filter. The filter never consumes messages; it only sets a flag that the next
 * idle event clears. Enable subscribes and fetches the forwarder once, and Disable, run on
 * disposal, unsubscribes and drops it. Both methods ignore repeated calls.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Win32.Enum;

namespace Soldetix.Auriga.App.WinForms.Apk
{
    /// <summary>
    /// The idle processing in WinForms can be implemented in both WinForms.IMessageFilter and WinForms.Application.Idle. It was unclear which way is preferable and that class aligns both ways.
    /// Experience shows that Application.Idle is the better way at least in case of the mouse hovering halt.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class WinFormsIdleGenerator : DisposableOfManaged, IMessageFilter
    {
        private readonly IServiceManager _serviceManager;
        private IOnIdle _forwarder;

        private Boolean _enabled;

        /// <summary>
        /// Set by PreFilterMessage and cleared by OnApplicationIdle, so several relevant messages
        /// between two idle events lead to a single worker call.
        /// </summary>
        private Boolean _forwardWorker;


        internal WinFormsIdleGenerator(IServiceManager serviceManager)
        {
            _serviceManager = serviceManager;
        }

        internal void Enable()
        {
            if (_enabled) return;
            Application.Idle += OnApplicationIdle;
            Application.AddMessageFilter(this);
            _forwarder = _serviceManager.Get<IOnIdle>();
            _enabled = true;
        }

        private void Disable()
        {
            if (_enabled == false) return;
            Application.Idle -= OnApplicationIdle;
            Application.RemoveMessageFilter(this);
            _enabled = false;
            _forwarder = null;
        }

        protected override void DisposeManaged()
        {
            Disable();
        }

        private void OnApplicationIdle(Object sender, EventArgs e)
        {
            _forwarder?.InvokeTicker();
            if (_forwardWorker == false) return;
            _forwardWorker = false;
            _forwarder?.InvokeWorker();
        }

        #region Implementation of IMessageFilter

        private static readonly WMMESSAGE[] _skipMessages = {WMMESSAGE.PAINT, WMMESSAGE.TIMER, WMMESSAGE.SYSTIMER, WMMESSAGE.MOUSEHOVER, WMMESSAGE.MOUSEMOVE};
        /// <summary>
        /// Each pair is an inclusive range of message values, compared with &gt;= and &lt;=.
        /// </summary>
        private static readonly WMMESSAGE[][] _skipGroupMessages = { new[] {WMMESSAGE.NCMOUSEHOVER, WMMESSAGE.MOUSELEAVE}, new[] { WMMESSAGE.NCMOUSEFIRST, WMMESSAGE.NCMOUSELAST}};

        public Boolean PreFilterMessage(ref Message m)
        {
            if (ForwardMessage((WMMESSAGE) m.Msg))
            {
                _forwardWorker = true;
            }
            // Returning false lets every message go on to its normal dispatch.
            return false;
        }

        private static Boolean ForwardMessage(WMMESSAGE msg)
        {
            // For example, a paint message returns false, while a message outside the single list
            // and both ranges returns true and arms the worker.
            return _skipMessages.Contains(msg) == false && _skipGroupMessages.Any(msgGroup => msg >= msgGroup[0] && msg <= msgGroup[1]) == false;
        }

        #endregion
    }
}
