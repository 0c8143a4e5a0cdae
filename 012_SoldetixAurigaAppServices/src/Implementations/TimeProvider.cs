/*
 * Reads the current UTC clock, and also the same time rounded to whole seconds or to 100 ms by
 * extension methods.
 */
using System;
using Soldetix.Auriga.Bs.Core.Extensions;

namespace Soldetix.Auriga.App.Services.Implementations
{
internal sealed class TimeProvider : ITimeProvider
{
	DateTime ITimeProvider.NowUtc => DateTime.UtcNow;

	DateTime ITimeProvider.NowSecondsUtc => DateTime.UtcNow.RoundToSeconds();

	DateTime ITimeProvider.Now100MilisecondsUtc => DateTime.UtcNow.RoundTo100Miliseconds();
}
}
