/*
 * Keeps the column list normalized: every path that stores a list, namely the constructor,
 * SetColumns and deserialization, goes through SetColumnsCore. SetColumns also compares against
 * the previous list and notifies only on a real change, while readers get either a filtered view
 * or a deep copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Auriga.Bs.Tools.Extensions;
using Soldetix.Builder.Serialization;

namespace CyroRo.Apps.Config.Specific
{
    /// <summary>
    /// Order and visibility of the work-item columns. Every WiColumnId appears exactly once; a
    /// column missing from a stored list is added at the end, visible.
    /// </summary>
    [QsSerializer(typeof(PrivateSerializer))]
    public sealed class CvWiColumnsVisCls : IEquatable<CvWiColumnsVisCls>, ICloneable
    {
        private const string STR_COLUMNS = "Columns";

        private List<WiColumnInfoVis> columns;

        public CvWiColumnsVisCls()
        {
            SetColumnsCore(new List<WiColumnInfoVis>());
        }

        public IEnumerable<WiColumnInfoVis> EnumerateVisibleColumns()
        {
            // The Where is lazy but bound to the list held at call time; a later SetColumns
            // replaces that list, so an earlier result still enumerates the old one.
            return columns.Where(column => column.Visible);
        }

        /// <summary>
        /// A copy, so editing it changes nothing until it is given back through SetColumns.
        /// </summary>
        public List<WiColumnInfoVis> GetColumns()
        {
            return columns.CloneDeep();
        }

        /// <summary>
        /// A change of order or visibility raises WorkItemColumns.
        /// </summary>
        public void SetColumns(List<WiColumnInfoVis> newColumns)
        {
            // The old list is kept aside because SetColumnsCore replaces the field, and the
            // comparison needs both.
            var previous = columns;
            SetColumnsCore(newColumns);
            if (!SameColumns(previous))
                CoreCtx.ConfigNtf.Notify(ConfigNotifier.Id.WorkItemColumns);
        }

        private bool SameColumns(List<WiColumnInfoVis> other)
        {
            return columns.AreEqual(other);
        }

        private void SetColumnsCore(List<WiColumnInfoVis> newColumns)
        {
            // Drops ids the enum does not define and keeps only the first entry of each id.
            // Example: stored B hidden, A, B visible and an unknown 99 become B hidden, A.
            var list = newColumns.Where(column => Enum.IsDefined(typeof(WiColumnId), column.Id)).GroupBy(column => column.Id).Select(group => group.First()).ToList();
            // Then every enum id still absent is appended in enum order, so a column without a
            // stored entry still shows up.
            foreach (WiColumnId id in Enum.GetValues(typeof(WiColumnId)))
            {
                if (!list.Any(column => column.Id == id))
                    list.Add(new WiColumnInfoVis(id));
            }
            columns = list;
        }

        public bool Equals(CvWiColumnsVisCls other)
        {
            return other != null && SameColumns(other.columns);
        }

        public object Clone()
        {
            var o = (CvWiColumnsVisCls)MemberwiseClone();
            o.columns = columns.CloneDeep();
            return o;
        }

        private sealed class PrivateSerializer : ICustomSerializer
        {
            public void Serialize(ISerializationContext serialContext, object obj)
            {
                serialContext.Serialize(STR_COLUMNS, obj.Casted<CvWiColumnsVisCls>().columns);
            }

            public object Deserialize(IDeserializationContext deserialContext)
            {
                var o = new CvWiColumnsVisCls();
                // Loading goes through the same normalizing step, so a stored list naming unknown
                // ids or missing some is repaired as it is read.
                o.SetColumnsCore(deserialContext.Deserialize<List<WiColumnInfoVis>>(STR_COLUMNS));
                return o;
            }
        }
    }
}
