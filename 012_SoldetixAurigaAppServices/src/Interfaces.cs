/*
 * Declares the contracts of the application services. These cover entry assembly info,
 * command-line parameters, help, idle and pulse events, event monitoring, time sources, the
 * scheduler, and service registration and resolution. The register stores
 * interface-to-implementation entries, and the manager resolves interfaces from it with
 * constructor injection. The scheduler depends on a millisecond stamper built on a ticks provider
 * and on a UTC time provider.
 */
using System;
using System.Reflection;
using Soldetix.Auriga.Bs.Core;

namespace Soldetix.Auriga.App.Services
{
public interface IAppParameters
{
	string[] GetParameters();
}
}
namespace Soldetix.Auriga.App.Services
{
public interface IEntryAssemblyInfo
{
	string ExePath { get; }

	string ExeName { get; }

	string ExeFolder { get; }

	string Identity { get; }

	Version Version { get; }
}
}
namespace Soldetix.Auriga.App.Services
{
public interface IEntryAssemblyProvider
{
	Assembly Assembly { get; }
}
}
namespace Soldetix.Auriga.App.Services
{
public interface IHelpInvoker
{
	void RequestHelp();

	void RequestHelp<T1>(T1 topic);
}
}
namespace Soldetix.Auriga.App.Services
{
public interface IHelpProvider
{
	void ProvideHelp();

	void ProvideHelp<T1>(T1 topic);
}
}
namespace Soldetix.Auriga.App.Services
{
public interface IMonitor
{
	/// <summary>
	/// Every source reports events as enum values with optional detail data, and the source's Id
	/// identifies where they came from.
	/// </summary>
	void AddEvent(IMonitorSource source, Enum eventName, object eventInfo = null);
}
}
namespace Soldetix.Auriga.App.Services
{
public interface IMonitorSource
{
	string Id { get; }
}
}
namespace Soldetix.Auriga.App.Services
{
public interface IOnIdle : IDisposableExp, IDisposable
{
	event Action IdleTicker;

	event Action IdleWorker;

	void InvokeTicker();

	void InvokeWorker();
}
}
namespace Soldetix.Auriga.App.Services
{
public interface IParams
{
	bool IsSwitch(string paramName);

	string GetValue(string paramName);
}
}
namespace Soldetix.Auriga.App.Services
{
public delegate void ProcPulseAction(DateTime time, DateTime? previousTime);
}
namespace Soldetix.Auriga.App.Services
{
public interface IPulse : IDisposableExp, IDisposable
{
	event ProcPulseAction Pulse;
}
}
namespace Soldetix.Auriga.App.Services
{
public interface IScheduler : IDisposable
{
	/// <summary>
	/// The delay must be non-negative and the action runs on the scheduler's executor task, not on
	/// the caller's thread.
	/// </summary>
	void Schedule(TimeSpan ts, Action action);

	/// <summary>
	/// Compared with ITimeProvider.NowUtc, so the value is expected in UTC.
	/// </summary>
	void Schedule(DateTime dtmUtc, Action action);
}
}
namespace Soldetix.Auriga.App.Services
{
public interface IServiceManager : IDisposableExp, IDisposable
{
	/// <summary>
	/// With doNotThrow, null is returned only when the interface is not registered.
	/// </summary>
	T1 Get<T1>(bool doNotThrow = false) where T1 : class;

	bool Get<T1>(out T1 service, bool doNotThrow = false) where T1 : class;
}
}
namespace Soldetix.Auriga.App.Services
{
public interface IServiceRegister
{
	/// <summary>
	/// T2 must derive from T1, so the service type always implements the interface at compile time.
	/// </summary>
	void Register<T1, T2>() where T1 : class where T2 : class, T1;

	void Register<T1>(object serviceObj);

	/// <summary>
	/// On success exactly one of typeOfService and serviceObj is set, depending on which Register
	/// overload was used.
	/// </summary>
	bool Query(Type typeOfInterface, out (Type typeOfService, object serviceObj) serviceInfo);
}
}
namespace Soldetix.Auriga.App.Services
{
public interface IStamper
{
	/// <summary>
	/// Milliseconds that only increase, used by the scheduler as absolute keys for relative delays.
	/// </summary>
	long QueryMs();
}
}
namespace Soldetix.Auriga.App.Services
{
public interface ITicksProvider
{
	/// <summary>
	/// May wrap from int.MaxValue to negative values, and the stamper compensates for this.
	/// </summary>
	int Ticks { get; }
}
}
namespace Soldetix.Auriga.App.Services
{
public interface ITimeProvider
{
	DateTime NowUtc { get; }

	DateTime NowSecondsUtc { get; }

	DateTime Now100MilisecondsUtc { get; }
}
}
