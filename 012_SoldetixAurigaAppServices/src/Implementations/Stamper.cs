/*
 * Turns the wrapping 32-bit tick count into a monotonic millisecond stamp by adding up tick
 * deltas, counted from construction.
 */
using Soldetix.Auriga.Bs.Core;

namespace Soldetix.Auriga.App.Services.Implementations
{
internal sealed class Stamper : IStamper
{
	private const long MaxRange = 4294967296L;

	private readonly ITicksProvider _ticksProvider;

	private long _ticks;

	private long _stamp;

	internal Stamper(ITicksProvider ticksProvider)
	{
		if ((_ticksProvider = ticksProvider) == null)
		{
			throw CheckPoint.ParameterIsNull("ticksProvider");
		}
		_ticks = _ticksProvider.Ticks;
	}

	long IStamper.QueryMs()
	{
		int ticks = _ticksProvider.Ticks;
		long num = ticks - _ticks;
		_ticks = ticks;
		// A negative delta means the counter wrapped: previous 2147483000 and current -2147483000
		// give -4294966000, plus 2^32 equals 1296.
		_stamp += ((num < 0) ? (num + MaxRange) : num);
		return _stamp;
	}
}
}
