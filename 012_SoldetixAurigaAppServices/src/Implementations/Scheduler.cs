/*
 * Runs actions on a background executor once their due time arrives, measured either as a relative
 * delay on the stamper's millisecond counter or as an absolute UTC time. Schedule puts each action
 * in one of two keyed priority queues and wakes a timer task. The timer task moves every due
 * action into a FIFO execute queue and sleeps until the next earliest key. A second task drains
 * that queue and runs the actions one by one. Both tasks start lazily on the first Schedule call,
 * all queues share one lock, and disposal stops the tasks before releasing the wait handles they
 * use.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Tools.Collections;
using Soldetix.Auriga.Bs.Tools.Extensions;

namespace Soldetix.Auriga.App.Services.Implementations
{
internal class Scheduler : DisposableOfManaged, IScheduler, IMonitorSource
{
	private readonly IMonitor _monitor;

	private readonly IStamper _stamper;

	private readonly ITimeProvider _timeProvider;

	private bool _inShutdown;

	/// <summary>
	/// Signalled only when the execute queue goes from empty to non-empty, because the executor
	/// drains the whole queue on each wakeup.
	/// </summary>
	private AutoResetEvent? _syncExec = new AutoResetEvent(initialState: false);

	/// <summary>
	/// Signalled on every new entry so the timer recomputes its wait instead of sleeping through an
	/// earlier key.
	/// </summary>
	private AutoResetEvent? _syncTimer = new AutoResetEvent(initialState: false);

	private CancellationTokenSource? _cancellationToken = new CancellationTokenSource();

	private DisposingTracker? _disposingTracker;

	private Task[]? _runningTasks;

	public enum EventNames
	{
		None,
		AddedToQueue,
		DisposedFaulted,
		DisposedWaited,
		ExecAction,
		ExecException,
		ExecExit,
		ExecGoSleep,
		ExecutorsInit,
		ExecWakeup,
		ShutdownFinished,
		TimerAddedToExec,
		TimerExit,
		TimerWakeup
	}

	private readonly object _lockQueues = new object();

	/// <summary>
	/// Keys are absolute stamper milliseconds, not durations.
	/// </summary>
	private readonly PriorityQueue<long, Action> _qByTicks = new PriorityQueue<long, Action>();

	private readonly PriorityQueue<DateTime, Action> _qByTimeUtc = new PriorityQueue<DateTime, Action>();

	private readonly Queue<Action> _qExecute = new Queue<Action>();

	string IMonitorSource.Id => "Scheduler";

	internal Scheduler(IStamper stamper, ITimeProvider timeProvider, IMonitor monitor)
	{
		if ((_stamper = stamper) == null)
		{
			throw CheckPoint.ParameterIsNull("stamper");
		}
		if ((_timeProvider = timeProvider) == null)
		{
			throw CheckPoint.ParameterIsNull("timeProvider");
		}
		if ((_monitor = monitor) == null)
		{
			throw CheckPoint.ParameterIsNull("monitor");
		}
		_disposingTracker = new DisposingTracker(OnTargetDisposal);
	}

	void IScheduler.Schedule(TimeSpan ts, Action action)
	{
		ThrowIfDisposed();
		if (ts < TimeSpan.Zero)
		{
			throw CheckPoint.ParameterIsOutOfRange("ts", ts);
		}
		if (action == null)
		{
			throw CheckPoint.ParameterIsNull("action");
		}
		// Converts the delay to an absolute key: with QueryMs() at 5000 and ts of 1.5 s, the key
		// is 6500; fractions of a millisecond are truncated.
		Schedule(_qByTicks, _stamper.QueryMs() + (long)ts.TotalMilliseconds, action);
	}

	void IScheduler.Schedule(DateTime dtmUtc, Action action)
	{
		ThrowIfDisposed();
		if (action == null)
		{
			throw CheckPoint.ParameterIsNull("action");
		}
		Schedule(_qByTimeUtc, dtmUtc, action);
	}

	/// <summary>
	/// Called by the tracker when an action's target is disposed; this drops pending timed entries
	/// only, and actions already in the execute queue are skipped later by IsReady.
	/// </summary>
	private void OnTargetDisposal(IDisposableExp disp)
	{
		lock (_lockQueues)
		{
			_qByTimeUtc.Remove((DateTime _, Action action) => action.Target == disp);
			_qByTicks.Remove((long _, Action action) => action.Target == disp);
		}
	}

	private void Schedule<TK>(PriorityQueue<TK, Action> queue, TK key, Action action) where TK : IComparable<TK>
	{
		EnsureExecutors();
		lock (_lockQueues)
		{
			queue.Enqueue(key, action);
			_disposingTracker.RegisterRef(action.Target);
			_monitor.AddEvent(this, EventNames.AddedToQueue, (key, action.GetHashCode()));
			// The AutoResetEvent keeps the signal if the timer is not waiting yet, so the new key
			// is never missed.
			_syncTimer.Set();
		}
	}

	private bool IsCancelRequested
	{
		get
		{
			// _inShutdown is set before the token is cancelled, so both loops stop even while
			// disposal is still in progress.
			if (!_inShutdown)
			{
				return _cancellationToken.Token.IsCancellationRequested;
			}
			return true;
		}
	}

	private void EnsureExecutors()
	{
		// Double-checked: the unlocked test skips the lock after the first start, and the locked
		// test keeps two racing callers from starting the tasks twice.
		if (_runningTasks != null)
		{
			return;
		}
		lock (_lockQueues)
		{
			if (_runningTasks == null)
			{
				_runningTasks = new Task[2]
				{
					new Task(TaskProcedureTimer),
					new Task(TaskProcedureExecutor)
				};
				_runningTasks.ForEachElement(delegate(Task tsk)
				{
					tsk.Start();
				});
				_monitor.AddEvent(this, EventNames.ExecutorsInit);
			}
		}
	}

	private void TaskProcedureTimer()
	{
		// Starting value, used while both queues are empty; any Schedule call ends this wait early
		// through _syncTimer.
		int millisecondsTimeout = int.MaxValue;
		void Union(long mSecs)
		{
			// Overdue keys give negative delays and are clamped to 0 so WaitOne returns at once:
			// key 6500 at time 6800 gives -300, then 0.
			mSecs = Math.Max(0L, mSecs);
			if (mSecs < millisecondsTimeout)
			{
				// The cast cannot overflow because mSecs is below the current value, which is at
				// most int.MaxValue.
				millisecondsTimeout = (int)mSecs;
			}
		}
		void CalculateTimeout()
		{
			millisecondsTimeout = int.MaxValue;
			if (_qByTicks.PeekKey(out var utcMs))
			{
				Union(utcMs - _stamper.QueryMs());
			}
			if (_qByTimeUtc.PeekKey(out var keyUtc))
			{
				Union((long)(keyUtc - _timeProvider.NowUtc).TotalMilliseconds);
			}
		}
		while (!IsCancelRequested)
		{
			_syncTimer.WaitOne(millisecondsTimeout);
			if (IsCancelRequested)
			{
				break;
			}
			_monitor.AddEvent(this, EventNames.TimerWakeup);
			long t = _stamper.QueryMs();
			DateTime timeUtc = _timeProvider.NowUtc;
			lock (_lockQueues)
			{
				// Captured before moving entries, so the executor is signalled only when it could
				// have gone to sleep on an empty queue.
				bool wakeExecutor = _qExecute.Count == 0;
				Action action;
				// The loop relies on Dequeue(t) returning null once no entry is due at t.
				while ((action = _qByTicks.Dequeue(t)) != null)
				{
					_qExecute.Enqueue(action);
					_monitor.AddEvent(this, EventNames.TimerAddedToExec, action.GetHashCode());
				}
				while ((action = _qByTimeUtc.Dequeue(timeUtc)) != null)
				{
					_qExecute.Enqueue(action);
					_monitor.AddEvent(this, EventNames.TimerAddedToExec, action.GetHashCode());
				}
				// Recomputed while still holding the lock, so the next wait reflects exactly the
				// entries left after this pass.
				CalculateTimeout();
				if (wakeExecutor && _qExecute.Count > 0)
				{
					_syncExec.Set();
				}
			}
		}
		_monitor.AddEvent(this, EventNames.TimerExit);
	}

	private void TaskProcedureExecutor()
	{
		bool IsReady(Action action)
		{
			// Drops actions whose target is an already disposed IDisposableExp; any other target,
			// including null, always runs.
			return !((action.Target as IDisposableExp)?.IsDisposed ?? false);
		}
		// Waits with no timeout; DisposeTasks sets this event so the loop can wake and see the
		// cancellation.
		while (!IsCancelRequested && _syncExec.WaitOne())
		{
			_monitor.AddEvent(this, EventNames.ExecWakeup);
			while (!IsCancelRequested)
			{
				Action action = null;
				lock (_lockQueues)
				{
					if (_qExecute.Count > 0)
					{
						action = _qExecute.Dequeue();
					}
				}
				if (action == null)
				{
					_monitor.AddEvent(this, EventNames.ExecGoSleep);
					break;
				}
				if (!IsReady(action))
				{
					continue;
				}
				// The action runs outside the lock, so it may call Schedule itself. An exception
				// is logged and rethrown, which ends the executor task, and no further actions
				// run.
				try
				{
					action();
					_monitor.AddEvent(this, EventNames.ExecAction, action.GetHashCode());
				}
				catch
				{
					_monitor.AddEvent(this, EventNames.ExecException);
					throw;
				}
			}
		}
		_monitor.AddEvent(this, EventNames.ExecExit);
	}

	protected override void DisposeManaged()
	{
		// Order matters: the flag and DisposeTasks stop both loops before the events and token
		// they wait on are disposed.
		_inShutdown = true;
		DisposeTasks();
		Disposer.Dispose(ref _disposingTracker);
		Disposer.Dispose(ref _cancellationToken);
		Disposer.Dispose(ref _syncExec);
		Disposer.Dispose(ref _syncTimer);
		_monitor.AddEvent(this, EventNames.ShutdownFinished);
	}

	private void DisposeTasks()
	{
		// Tasks never started, so there is nothing to cancel or wait for.
		if (_runningTasks == null)
		{
			return;
		}
		_cancellationToken.Cancel();
		_syncExec.Set();
		_syncTimer.Set();
		try
		{
			// Waits at most 1000 ms and records false if the tasks are still running; a faulted
			// task makes WaitAll throw, which is recorded as DisposedFaulted.
			bool tasksCompleted = Task.WaitAll(_runningTasks, 1000);
			_monitor.AddEvent(this, EventNames.DisposedWaited, tasksCompleted);
		}
		catch
		{
			_monitor.AddEvent(this, EventNames.DisposedFaulted);
		}
	}
}
}
