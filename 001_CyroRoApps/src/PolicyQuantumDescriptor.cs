/*
 * Turns a pair of PolicyTimeQuantum and PolicyQuantumFormula values into text in two forms.
 * ToString builds a compact "formula/quantum" code from single-letter formula constants and the
 * short quantum table. ToToolTip builds two lines of text from ClientResx strings and the long
 * quantum table. Both forms index their quantum table by the enum's integer value, so the two
 * parallel 15-entry arrays must stay in the same order as the enum.
 */
using System;
using Soldetix.Auriga.Bs.Core;
using System.Text;
using CyroRo.Apps.Config.Specific;

namespace CyroRo.Apps
{
    /// <summary>
    /// Formats a rounding policy as a short code "formula/quantum", for example Floor with the 6th
    /// quantum gives "F/1M", and as a longer tooltip text.
    /// </summary>
    public static class PolicyQuantumDescriptor
    {

        /// <summary>
        /// For example, Ceil with the quantum whose value is 9 gives "A/6M", and Round with value 0
        /// gives "H/1S".
        /// </summary>
        public static string ToString(PolicyTimeQuantum quantum, PolicyQuantumFormula formula)
        {
            // The formula letter comes first, then the quantum text, joined by a slash.
            return String.Format("{0}/{1}",
                FormulaToString(formula),
                QuantumToString(quantum));
        }

        //-------------------------------------------------------------------

        private static string QuantumToString(PolicyTimeQuantum quantum)
        {
            // Casts the enum to int and uses it directly as the array position. Values 0 to 14 map
            // to entries; anything else throws IndexOutOfRangeException.
            return QuantumStr[(int)quantum];
        }

        //-------------------------------------------------------------------

        private static string FormulaToString(PolicyQuantumFormula formula)
        {
            // Floor maps to "F" and Ceil maps to "A". Round and any other value fall through to "H".
            switch (formula)
            {
                case PolicyQuantumFormula.Floor:
                    return FormulaFloor;

                case PolicyQuantumFormula.Ceil:
                    return FormulaCeil;

                default:
                    // Unlike ToToolTip, an unlisted formula value still produces a letter here,
                    // "H", so the short code is never missing its formula part.
                    return FormulaRound;
            }
        }

        //-------------------------------------------------------------------

        private static string[] QuantumStr = new string[]
        {
            "1S", "5S", "10S", "15S", "20S", "30S", "1M", "2M", "5M", "6M", "10M", "15M", "20M", "30M", "60M"
        };

        //-------------------------------------------------------------------

        private static string[] QuantumStrLong = new string[]
        {
            "1 second",
            "5 seconds",
            "10 seconds",
            "15 seconds",
            "20 seconds",
            "30 seconds",
            "1 minute",
            "2 minutes",
            "5 minutes",
            "6 minutes",
            "10 minutes",
            "15 minutes",
            "20 minutes",
            "30 minutes",
            "60 minutes"
        };

        //-------------------------------------------------------------------

        private const string FormulaCeil = "A";

        //-------------------------------------------------------------------

        private const string FormulaFloor = "F";

        //-------------------------------------------------------------------

        private const string FormulaRound = "H";

        //========================== STATIC PUBLIC ==========================

        public static string ToToolTip(PolicyTimeQuantum quantum, PolicyQuantumFormula formula)
        {
            // 200 is only the starting capacity; StringBuilder grows if the resource texts are
            // longer.
            StringBuilder sb = new StringBuilder(200);

            sb.Append(ClientResx.QuantumText);
            sb.Append(" ");
            // AppendLine ends the first line with Environment.NewLine, so the formula description
            // appears on a second line. The same quantum index rule and range apply as in
            // QuantumToString.
            sb.AppendLine(QuantumStrLong[(int)quantum]);

            switch (formula)
            {
                case PolicyQuantumFormula.Floor:
                    sb.Append(ClientResx.FormulaFull);
                    break;

                case PolicyQuantumFormula.Ceil:
                    sb.Append(ClientResx.FormulaAny);
                    break;

                case PolicyQuantumFormula.Round:
                    sb.Append(ClientResx.FormulaHalf);
                    break;

                // An unlisted formula appends nothing, so the tooltip then ends right after the
                // quantum line and its newline.
                default:
                    break;
            }
            return sb.ToString();
        }
    }
}
