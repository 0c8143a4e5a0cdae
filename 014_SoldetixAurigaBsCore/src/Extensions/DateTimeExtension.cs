/*
 * Truncates a DateTime down to whole seconds or to tenths of a second by integer division on its
 * ticks.
 */
using System;
using System.Diagnostics;

namespace Soldetix.Auriga.Bs.Core.Extensions
{

  public static class DateTimeExtension
  {
    private const long TicksInSec = 10000000L;
    private const long TicksIn100MiliSec = 1000000L;

    [DebuggerStepThrough]
    public static DateTime RoundToSeconds(this DateTime dtm)
    {
      // Ticks are 100 ns, so there are 10,000,000 per second and 12:00:05.9 becomes 12:00:05, not
      // rounded up. The new value's Kind is Unspecified.
      return new DateTime(TicksInSec * (dtm.Ticks / TicksInSec));
    }
    [DebuggerStepThrough]
    public static DateTime RoundTo100Miliseconds(this DateTime dtm)
    {
      return new DateTime(TicksIn100MiliSec * (dtm.Ticks / TicksIn100MiliSec));
    }

  } // class

} // namespace
