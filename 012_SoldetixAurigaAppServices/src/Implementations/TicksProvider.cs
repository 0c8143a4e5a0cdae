/*
 * Supplies the system millisecond tick count, a signed 32-bit value that wraps around.
 */
using System;

namespace Soldetix.Auriga.App.Services.Implementations
{
internal sealed class TicksProvider : ITicksProvider
{
	int ITicksProvider.Ticks => Environment.TickCount;
}
}
