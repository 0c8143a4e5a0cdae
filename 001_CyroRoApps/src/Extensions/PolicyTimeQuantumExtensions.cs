/*
 * Converts a PolicyTimeQuantum setting into its length in seconds, which DtoWorkItemExtensions
 * uses to round durations.
 */
using Soldetix.Auriga.Bs.Core;
using CyroRo.Apps.Config.Specific;
using System;

namespace CyroRo.Apps.Extensions
{
    static class PolicyTimeQuantumExtensions
    {
        /// <summary>
        /// Results range from 1 to 3600 seconds, and each listed quantum divides 3600 evenly.
        /// </summary>
        internal static UInt16 ToSeconds(this PolicyTimeQuantum timeQuantum)
        {
            switch (timeQuantum)
            {
                case PolicyTimeQuantum.Q1s:
                    return 1;
                case PolicyTimeQuantum.Q5s:
                    return 5;
                case PolicyTimeQuantum.Q10s:
                    return 10;
                case PolicyTimeQuantum.Q15s:
                    return 15;
                case PolicyTimeQuantum.Q20s:
                    return 20;
                case PolicyTimeQuantum.Q30s:
                    return 30;
                case PolicyTimeQuantum.Q1m:
                    return 60;
                case PolicyTimeQuantum.Q2m:
                    return 120;
                case PolicyTimeQuantum.Q5m:
                    return 300;
                case PolicyTimeQuantum.Q6m:
                    return 360;
                case PolicyTimeQuantum.Q10m:
                    return 600;
                case PolicyTimeQuantum.Q15m:
                    return 900;
                case PolicyTimeQuantum.Q20m:
                    return 1200;
                case PolicyTimeQuantum.Q30m:
                    return 1800;
                case PolicyTimeQuantum.Q1h:
                    return 3600;
                // An unlisted value throws instead of falling back to a default length, so a newly
                // added quantum must get its own case here.
                default:
                    throw CheckPoint.SwitchCaseMissing(timeQuantum);
            }
        }
    }
}
