/*
 * Runs one background task that calls the subscribed handlers once per change of the clock value
 * from ITimeProvider, in seconds or, with Mode100Ms, in 100 ms steps. Subscribing starts the task
 * on first use, stores the delegate in a locked set and signals an AutoResetEvent. The task wakes
 * on that signal, polls the clock and passes the current and previous values to a snapshot of the
 * handlers; it waits again once the set is empty. A DisposingTracker drops handlers whose target
 * is disposed, and disposal cancels, wakes and waits for the task.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools;

namespace Soldetix.Auriga.App.Services.Implementations
{
    internal sealed class Pulse : DisposableOfManaged, IPulse, IMonitorSource
    {
        private readonly IMonitor _monitor;
        private readonly ITimeProvider _timeProvider;

        public enum EventNames
        {
            None,

            AddHandler,
            DisposedFaulted,
            DisposedWaited,
            ExecActions,
            ExecException,
            ExecExit,
            ExecGoSleep,
            ExecutorInit,
            ExecWakeUp,
            RemoveHandler,
            ShutdownFinished,
        }

        // ivars

        private DisposingTracker _disposingTracker;

        private Task _executor;
        private CancellationTokenSource _cancellationToken = new CancellationTokenSource();
        /// <summary>
        /// Auto-reset: each Set lets one WaitOne through and then clears, so a signal given while
        /// the task is busy makes its next wait return at once.
        /// </summary>
        private AutoResetEvent _synchroEvent = new AutoResetEvent(false);
        private bool _inShutdown;
        private readonly object _lockHandlers = new object();
        /// <summary>
        /// A HashSet, so the same delegate (same target and method) subscribed twice is stored
        /// once, and one removal drops it.
        /// </summary>
        private readonly HashSet<ProcPulseAction> _handlers = new HashSet<ProcPulseAction>();

        // c-tors

        internal Pulse(ITimeProvider timeProvider, IMonitor monitor)
        {
            _timeProvider = timeProvider ?? throw CheckPoint.ParameterIsNull(nameof(timeProvider));
            _monitor = monitor ?? throw CheckPoint.ParameterIsNull(nameof(monitor));

            _disposingTracker = new DisposingTracker(OnTargetDisposal);
        }

        // IMonitorSource

        string IMonitorSource.Id => "Pulse";

        //

        internal bool Mode100Ms { get; set; }

        //

        event ProcPulseAction IPulse.Pulse
        {
            add { AddPulseHandler(value); }
            remove { RemovePulseHandler(value); }
        }

        //

        private void RemovePulseHandler(ProcPulseAction handler)
        {
            ThrowIfDisposed();

            if (handler == null)
            {
                throw CheckPoint.ParameterIsNull(nameof(handler));
            }

            lock (_lockHandlers)
            {
                _monitor.AddEvent(this, EventNames.RemoveHandler, handler.GetHashCode());
                _handlers.Remove(handler);
            }
        }

        private void AddPulseHandler(ProcPulseAction handler)
        {
            ThrowIfDisposed();

            if (handler == null)
            {
                throw CheckPoint.ParameterIsNull(nameof(handler));
            }

            EnsureExecutor();

            lock (_lockHandlers)
            {
                _handlers.Add(handler);
                _monitor.AddEvent(this, EventNames.AddHandler, handler.GetHashCode());
                _disposingTracker.RegisterRef(handler.Target);
                // Signalled inside the lock and after the add, so the woken task's snapshot
                // already contains this handler.
                _synchroEvent.Set();
            }
        }

        private void EnsureExecutor()
        {
            // Unlocked fast path; the check is repeated under the lock so two first subscribers
            // cannot start two tasks.
            if (_executor != null)
            {
                return;
            }

            lock (_lockHandlers)
            {
                if (_executor == null)
                {
                    _executor = new Task(TaskProcedurePulse);
                    _executor.Start();

                    _monitor.AddEvent(this, EventNames.ExecutorInit, null);
                }
            }
        }

        private void OnTargetDisposal(IDisposableExp disp)
        {
            lock (_lockHandlers)
            {
                // Removes every handler whose Target is this object, compared by reference, so
                // several methods of one disposed object all go together.
                _handlers.RemoveWhere(handler => handler.Target == disp);
            }
        }

        private bool IsCancelRequested => _inShutdown || _cancellationToken.Token.IsCancellationRequested;

        private void TaskProcedurePulse()
        {
            DateTime GetNow()
            {
                // The resolution is read on each call, so Mode100Ms must be set before the first
                // subscription, as GetPulse100Ms does in its object initializer.
                return !Mode100Ms ? _timeProvider.NowSecondsUtc : _timeProvider.Now100MilisecondsUtc;
            }

            while (!IsCancelRequested)
            {
                if (!_synchroEvent.WaitOne())
                {
                    break;
                }

                _monitor.AddEvent(this, EventNames.ExecWakeUp, null);

                DateTime? dtm1 = null;

                DateTime dtm2 = GetNow();

                while (!IsCancelRequested)
                {
                    // in current, as well as in queried resolution, there is no new event,
                    // postpone check
                    if (dtm1.HasValue && dtm2 == dtm1.Value)
                    {
                        // The loop polls rather than waits: the clock is read again every 20 ms
                        // (100 ms mode) or 50 ms until it differs from the last value handled. For
                        // example, if GetNow gives T, handlers run with (T, null); later reads of
                        // T sleep; a read of T+1 s runs handlers with (T+1 s, T).
                        Thread.Sleep(Mode100Ms ? 20 : 50);
                        dtm2 = GetNow();
                        continue;
                    }

                    if (IsCancelRequested)
                        break;

                    ProcPulseAction[] handlers;

                    lock (_lockHandlers)
                    {
                        // The snapshot is taken under the lock, so handlers can subscribe or
                        // unsubscribe during the calls without changing the set being iterated.
                        handlers = _handlers.ToArray();
                    }

                    // this can happen only after all registered handlers have disposed (and therefore removed from our internal collection);
                    // e.g. UI has shutted down, while background scheduled worker awaiting tick probably masked invocation exceptions.
                    // under the normal circumstances, this cannot happen when using DisposableOfManaged, because registered handler is
                    // disposed as the first step in the framework.
                    if (handlers.Length == 0)
                    {
                        // Returns to the outer wait; the next subscription's Set wakes the task,
                        // which restarts with a null previous value.
                        _monitor.AddEvent(this, EventNames.ExecGoSleep, null);
                        break;
                    }

                    foreach (ProcPulseAction handler in handlers)
                    {
                        TaskProcedurePulseExec(handler, dtm2, dtm1);
                    }

                    _monitor.AddEvent(this, EventNames.ExecActions, null);
                    dtm1 = dtm2;
                    dtm2 = GetNow();
                }
            }

            _monitor.AddEvent(this, EventNames.ExecExit, null);
        }

        [ExcludeFromCodeCoverage]
        private void TaskProcedurePulseExec(ProcPulseAction action, DateTime dtm2, DateTime? dtm1)
        {
            // A snapshot can still hold a handler whose target was disposed after the snapshot was
            // taken; such handlers are skipped.
            if (action.Target is IDisposableExp disposableExp && disposableExp.IsDisposed)
                // in queried resolution, handler was disposed, skipping
                return;

            // The rethrow ends TaskProcedurePulse and faults _executor. EnsureExecutor only
            // creates a task when the field is null, so no further pulses run; DisposeExecutor
            // later logs the fault as DisposedFaulted.
            try
            {
                action(dtm2, dtm1);
            }
            catch
            {
                // Defensive, application framework thrown an ex during invocation.
                // We cannot shutdown the process, simply record the event.
                _monitor.AddEvent(this, EventNames.ExecException, null);

                // Rethrow:
                // resuming execution of action handlers for next tick can lead to serious
                // multi threading errors.
                throw;
            }
        }

        protected override void DisposeManaged()
        {
            _inShutdown = true;

            DisposeExecutor();

            Disposer.Dispose(ref _disposingTracker);
            Disposer.Dispose(ref _cancellationToken);
            Disposer.Dispose(ref _synchroEvent);

            _monitor.AddEvent(this, EventNames.ShutdownFinished, null);
        }

        private void DisposeExecutor()
        {
            if (_executor == null)
                return;

            // Cancel, then Set: the token makes IsCancelRequested true, and the signal releases a
            // task blocked in WaitOne so that it can see this and exit.
            _cancellationToken.Cancel();
            _synchroEvent.Set();

            try
            {
                // Waits at most 1000 ms and logs false on timeout. A faulted task makes Wait throw
                // an AggregateException, which is recorded below as DisposedFaulted.
                bool result = _executor.Wait(1000);
                _monitor.AddEvent(this, EventNames.DisposedWaited, result);
            }
            catch
            {
                _monitor.AddEvent(this, EventNames.DisposedFaulted, null);
            }

            Disposer.Dispose(ref _executor);
        }
    }
}
