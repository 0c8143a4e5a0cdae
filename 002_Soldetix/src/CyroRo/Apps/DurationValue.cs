using System;

using Soldetix.Auriga.Db.Types;

namespace CyroRo.Apps
{
  /// <summary>
  /// Duration and Value pair management
  /// </summary>
  public struct DurationValue
  {
    /// <summary>
    /// Duration
    /// </summary>
    public TimeSpan Duration;

    /// <summary>
    /// Value
    /// </summary>
    public DbDecimalWn Value;

    /// <summary>
    /// Calculate Value based on duration and Rate
    /// </summary>
    /// <param name="duration">The duration</param>
    /// <param name="rate">the rate</param>
    /// <returns>Value</returns>
    public static DbDecimalWn CalculateValue(TimeSpan duration, DbDecimalWn rate)
    {
      // A rate without a value gives a null amount, not zero.
      if (!rate.IsNotNull)
      {
        return DbDecimalWn.Null;
      }

      // Calculation relevant data must be rounded and no extra cents shown
      return (DbDecimalWn)(decimal.Round(rate.ValueNative * (decimal)duration.TotalHours, 2));
    }
  }
}
