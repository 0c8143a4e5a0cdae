/*
 * Stores column widths in an array indexed by the numeric value of WiColumnId and grows it on
 * demand. Reads outside the array and slots filled in by growth both give UInt16.MaxValue.
 */
using System;
using System.Collections.Generic;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Builder.Serialization;

namespace CyroRo.Apps.Config.Specific
{
    /// <summary>
    /// Width of each work-item column, indexed by WiColumnId. UInt16.MaxValue marks a column whose
    /// width was never stored, so the list uses its default width.
    /// </summary>
    [QsSerializer(typeof(PrivateSerializer))]
    public sealed class CvWiColumnsWidth : IEquatable<CvWiColumnsWidth>, ICloneable
    {
        private const string STR_WIDTHS = "Widths";

        private ushort[] widths = new ushort[0];

        public ushort GetWidth(WiColumnId columnId)
        {
            int index = (int)columnId;
            // A negative value or one past the end gives the marker instead of throwing.
            return index >= 0 && index < widths.Length ? widths[index] : ushort.MaxValue;
        }

        public void UpdateColumnWidths(IEnumerable<Tuple<WiColumnId, ushort>> columnWidths)
        {
            foreach (var columnWidth in columnWidths)
            {
                int index = (int)columnWidth.Item1;
                // Grows only as far as the highest id set. Example: with 2 widths stored, setting
                // id 5 resizes the array to 6 and fills slots 2 to 5 with the marker, then slot 5
                // takes its width.
                if (index >= widths.Length)
                {
                    int length = widths.Length;
                    Array.Resize(ref widths, index + 1);
                    for (int i = length; i < widths.Length; i++)
                        widths[i] = ushort.MaxValue;
                }
                widths[index] = columnWidth.Item2;
            }
        }

        public bool Equals(CvWiColumnsWidth other)
        {
            return other != null && widths.AreEqual(other.widths);
        }

        public object Clone()
        {
            var o = (CvWiColumnsWidth)MemberwiseClone();
            // The array is copied so that updates to the clone leave the original widths as they
            // were.
            o.widths = (ushort[])widths.Clone();
            return o;
        }

        private sealed class PrivateSerializer : ICustomSerializer
        {
            public void Serialize(ISerializationContext serialContext, object obj)
            {
                serialContext.Serialize(STR_WIDTHS, obj.Casted<CvWiColumnsWidth>().widths);
            }

            public object Deserialize(IDeserializationContext deserialContext)
            {
                // The stored array is used as read, with no padding or length check; ids beyond it
                // read as the marker through GetWidth.
                return new CvWiColumnsWidth { widths = deserialContext.Deserialize<ushort[]>(STR_WIDTHS) };
            }
        }
    }
}
