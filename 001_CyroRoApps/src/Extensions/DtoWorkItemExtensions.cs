/*
 * Computes a task's duration from its Started and Finished times, optionally clipped to a window
 * given by two aligned dates, and turns durations into values with DurationValue.CalculateValue
 * and the task's Rate. The Quant variants round the raw duration to a multiple of the configured
 * time quantum with the configured formula, reading both from ConfigProxy.Policies on each call.
 * Every duration and value passes through NonNegativeDuration, so a task whose finish comes before
 * its start, or that lies outside the window, yields zero. CanBeDuplicatedForToday is a separate
 * check on a task's dates.
 */
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Db.Types;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using CyroRo.Server;
using System;
using System.Linq;

namespace CyroRo.Apps.Extensions
{
    public static class DtoWorkItemExtensions
    {
        /// <summary>
        /// Takes the unclipped duration, rounds it by policy and clamps it. For example, with Ceil
        /// and a 900 s quantum, a 960 s task gives 2 quanta, which is 1800 s.
        /// </summary>
        public static TimeSpan DurationQuant(this IDtoTask task)
        {
            if (task == null)
                throw CheckPoint.ParameterIsNull("task");

            return NonNegativeDuration(CalcDurationQuant(task.Duration().TotalSeconds,
                                                         ConfigProxy.Policies.QuantumFormula,
                                                         ConfigProxy.Policies.TimeQuantum.ToSeconds()));
        }
        /// <summary>
        /// Same as above, applied to the duration clipped to the window.
        /// </summary>
        public static TimeSpan DurationQuant(this IDtoTask task, DbDateWn dateFromAligned, DbDateWn dateToAligned)
        {
            if (task == null)
                throw CheckPoint.ParameterIsNull("task");

            return NonNegativeDuration(CalcDurationQuant(task.Duration(dateFromAligned, dateToAligned).TotalSeconds,
                                                         ConfigProxy.Policies.QuantumFormula,
                                                         ConfigProxy.Policies.TimeQuantum.ToSeconds()));
        }
        public static TimeSpan Duration(this IDtoTask task)
        {
            if (task == null)
                throw CheckPoint.ParameterIsNull("task");

            // A negative difference, where Finished comes before Started, becomes zero.
            return NonNegativeDuration(task.Finished.ValueNative - task.Started.ValueNative);
        }
        public static TimeSpan Duration(this IDtoTask task, DbDateWn dateFromAligned, DbDateWn dateToAligned)
        {
            if (task == null)
                throw CheckPoint.ParameterIsNull("task");

            if (task.Started.IsNull)
                throw CheckPoint.ParameterDataTypeIsNull("task.Started");

            if (task.Finished.IsNull)
                throw CheckPoint.ParameterDataTypeIsNull("task.Finished");

            // The end is pulled back to dateToAligned only when that bound is set and earlier than
            // Finished, and the start is pushed forward to dateFromAligned only when it is set and
            // later than Started; a null bound leaves that side open. When the window misses the
            // task, the end falls before the start and the clamp gives zero.
            DbTimeWn finishedAliasedTo = (dateToAligned.IsNotNull && (DbTimeWn)dateToAligned < task.Finished) ? (DbTimeWn)dateToAligned : task.Finished;
            DbTimeWn startedAliasedFrom = (dateFromAligned.IsNotNull && (DbTimeWn)dateFromAligned > task.Started) ? (DbTimeWn)dateFromAligned : task.Started;

            return NonNegativeDuration(finishedAliasedTo - startedAliasedFrom);
        }
        /// <summary>
        /// Rounds seconds to a multiple of quantumSecs. Example with a 900 s quantum: 1000 s gives
        /// 1800 (Ceil), 900 (Round), 900 (Floor). A formula not listed leaves the seconds unrounded.
        /// quantumSecs is never 0 when it comes from ToSeconds.
        /// </summary>
        private static TimeSpan CalcDurationQuant(double seconds, PolicyQuantumFormula quantumFormula, ushort quantumSecs)
        {
            switch (quantumFormula)
            {
                case PolicyQuantumFormula.Ceil:
                    seconds = quantumSecs * Math.Ceiling(seconds / quantumSecs);
                    break;
                case PolicyQuantumFormula.Round:
                    // Math.Round with no mode rounds halves to even: with a 900 s quantum, 1350 s
                    // (1.5 quanta) gives 1800 s, and 2250 s (2.5 quanta) also gives 1800 s.
                    seconds = quantumSecs * Math.Round(seconds / quantumSecs);
                    break;
                case PolicyQuantumFormula.Floor:
                    seconds = quantumSecs * Math.Floor(seconds / quantumSecs);
                    break;
            }
            return TimeSpan.FromSeconds(seconds);
        }
        public static DbDecimalWn ValueQuant(this IDtoTask task)
        {
            if (task == null)
                throw CheckPoint.ParameterIsNull("task");

            // The value comes from the rounded, non-negative duration, so the quantum affects the
            // value as well as the time.
            return DurationValue.CalculateValue(NonNegativeDuration(CalcDurationQuant(task.Duration().TotalSeconds,
                                                                                      ConfigProxy.Policies.QuantumFormula,
                                                                                      ConfigProxy.Policies.TimeQuantum.ToSeconds())),
                                                task.Rate);
        }
        public static DbDecimalWn ValueQuant(this IDtoTask task, DbDateWn dateFromAligned, DbDateWn dateToAligned)
        {
            if (task == null)
                throw CheckPoint.ParameterIsNull("task");

            return DurationValue.CalculateValue(NonNegativeDuration(CalcDurationQuant(task.Duration(dateFromAligned, dateToAligned).TotalSeconds,
                                                                                      ConfigProxy.Policies.QuantumFormula,
                                                                                      ConfigProxy.Policies.TimeQuantum.ToSeconds())),
                                                task.Rate);
        }
        public static DbDecimalWn Value(this IDtoTask task)
        {
            if (task == null)
                throw CheckPoint.ParameterIsNull("task");

            // Raw duration, with no quantum rounding.
            return DurationValue.CalculateValue(NonNegativeDuration(task.Finished.ValueNative - task.Started.ValueNative), task.Rate);
        }
        public static DbDecimalWn Value(this IDtoTask task, DbDateWn dateFromAligned, DbDateWn dateToAligned)
        {
            if (task == null)
                throw CheckPoint.ParameterIsNull("task");
            if (task.Started.IsNull)
                throw CheckPoint.ParameterDataTypeIsNull("task.Started");
            if (task.Finished.IsNull)
                throw CheckPoint.ParameterDataTypeIsNull("task.Finished");

            // Clips with DbTimeWn.Min and Max against the window bounds, then values the clamped
            // duration at the task's Rate.
            return DurationValue.CalculateValue(NonNegativeDuration(DbTimeWn.Min(task.Finished, (DbTimeWn)dateToAligned) - DbTimeWn.Max(task.Started, (DbTimeWn)dateFromAligned)), task.Rate);
        }
        public static bool CanBeDuplicatedForToday(this IDtoTask wi)
        {
            if (wi != null)
            {
                // Only a task that starts and finishes on the same date qualifies, and not when
                // that date is today; a null task gives false.
                if (wi.Started.Date == wi.Finished.Date)
                {
                    DbDateWn dateNow = DbDateWn.Today;
                    return wi.Started.Date != dateNow;
                }
            }
            return false;
        }
        private static TimeSpan NonNegativeDuration(TimeSpan ts)
        {
            // Zero stays zero, and any negative span becomes zero.
            return ts > TimeSpan.Zero ? ts : TimeSpan.Zero;
        }
    }
}
