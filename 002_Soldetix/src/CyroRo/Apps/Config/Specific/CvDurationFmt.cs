/*
 * Stores a duration display choice as a value that cannot change after construction, with the
 * constructor clamping its day length into 1 to 24 hours, and serializes it by key. Reading goes
 * back through the same constructor, so a stored length outside the range is clamped on load.
 */
using System;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Builder.Serialization;

namespace CyroRo.Apps.Config.Specific
{
    /// <summary>
    /// How one place shows a duration: with or without seconds, and with whole days split off or
    /// not, a day being DayLength hours (a working day, for example 8).
    /// </summary>
    [QsSerializer(typeof(PrivateSerializer))]
    public struct CvDurationFmt
    {
        private const decimal MinDayLength = 1m;
        private const decimal MaxDayLength = 24m;

        /// <summary>
        /// Seconds shown, days not split off, with an 8-hour day.
        /// </summary>
        public static readonly CvDurationFmt Default = new CvDurationFmt(true, false, 8m);

        /// <summary>
        /// Private setters leave the value fixed once constructed.
        /// </summary>
        public bool UseSeconds { get; private set; }
        public bool UseDays { get; private set; }
        public decimal DayLength { get; private set; }

        public CvDurationFmt(bool useSeconds, bool useDays, decimal dayLength)
            : this()
        {
            UseSeconds = useSeconds;
            UseDays = useDays;
            DayLength = MakeSafeLength(dayLength);
        }

        /// <summary>
        /// A day length is usable from 1 to 24 hours.
        /// </summary>
        public static bool IsSafeLength(decimal dayLength)
        {
            return dayLength >= MinDayLength && dayLength <= MaxDayLength;
        }

        /// <summary>
        /// Clamps rather than rejects: 0.5 becomes 1, 30 becomes 24 and 7.5 stays 7.5. IsSafeLength
        /// tells whether a value would pass unchanged.
        /// </summary>
        public static decimal MakeSafeLength(decimal dayLength)
        {
            return Math.Min(Math.Max(dayLength, MinDayLength), MaxDayLength);
        }

        private sealed class PrivateSerializer : ICustomSerializer
        {
            private const string STR_SECONDS = "UseSeconds";
            private const string STR_DAYS = "UseDays";
            private const string STR_DAYLENGTH = "DayLength";

            public void Serialize(ISerializationContext serialContext, object obj)
            {
                CvDurationFmt o = obj.Casted<CvDurationFmt>();
                serialContext.Serialize(STR_SECONDS, o.UseSeconds);
                serialContext.Serialize(STR_DAYS, o.UseDays);
                serialContext.Serialize(STR_DAYLENGTH, o.DayLength);
            }

            public object Deserialize(IDeserializationContext deserialContext)
            {
                // Built through the constructor rather than by setting properties, so the loaded
                // day length passes through MakeSafeLength.
                return new CvDurationFmt(
                    deserialContext.Deserialize<bool>(STR_SECONDS),
                    deserialContext.Deserialize<bool>(STR_DAYS),
                    deserialContext.Deserialize<decimal>(STR_DAYLENGTH));
            }
        }
    }
}
