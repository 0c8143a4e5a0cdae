using Soldetix.Auriga.Bs.Core;
using CyroRo.Apps.Config.Specific;
using System;

namespace CyroRo.Apps.Extensions
{
    static class PolicyTimeQuantumExtensions
    {
        /// <summary>
        /// Maps the quantum setting to seconds for rounding. An unlisted value throws, so the
        /// divisor in CalcDurationQuant is never zero.
        /// </summary>
        internal static UInt16 ToSeconds(this PolicyTimeQuantum timeQuantum)
        {
            switch (timeQuantum)
            {
                case PolicyTimeQuantum.S1:
                    return 1;
                case PolicyTimeQuantum.S5:
                    return 5;
                case PolicyTimeQuantum.S10:
                    return 10;
                case PolicyTimeQuantum.S15:
                    return 15;
                case PolicyTimeQuantum.S20:
                    return 20;
                case PolicyTimeQuantum.S30:
                    return 30;
                case PolicyTimeQuantum.S60:
                    return 60;
                case PolicyTimeQuantum.S120:
                    return 120;
                case PolicyTimeQuantum.S300:
                    return 300;
                case PolicyTimeQuantum.S360:
                    return 360;
                case PolicyTimeQuantum.S600:
                    return 600;
                case PolicyTimeQuantum.S900:
                    return 900;
                case PolicyTimeQuantum.S1200:
                    return 1200;
                case PolicyTimeQuantum.S1800:
                    return 1800;
                case PolicyTimeQuantum.S3600:
                    return 3600;
                default:
                    throw CheckPoint.SwitchCaseMissing(timeQuantum);
            }
        }
    }
}
