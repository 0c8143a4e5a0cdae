/*
 * Holds the task window's filters and tree state so they can be compared, copied, written to the
 * settings by key and read back. The full constructor gives a valid, open record. The nested
 * serializer writes each value under a fixed key. It rebuilds a record through that constructor,
 * then restores the stored validity, the open flag and the tree nodes.
 */
using System;
using System.Collections.Generic;
using Belsavo.Apps.Defs.UI;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework.Config;
using Soldetix.Builder.Serialization;

namespace CyroRo.Apps.Config.Specific
{
    /// <summary>
    /// Filters of the task window (period, hidden and invoiced filters, tree visibility) and the
    /// expanded and selected nodes of its tree. A default instance is not valid.
    /// </summary>
    [QsSerializer(typeof(PrivateSerializer))]
    public sealed class CvWindowTasks : IEquatable<CvWindowTasks>, ICloneable
    {
        public bool IsValid { get; private set; }
        public bool IsOpen { get; set; }
        public DbDateWn FromDate { get; private set; }
        public DbDateWn ToDate { get; private set; }
        public FilterByHidden FilterByHidden { get; private set; }
        public FilterByInvoiced FilterByInvoiced { get; private set; }
        public int TreeVisibility { get; private set; }
        public TreeViewStatus<DbIntWn> TreeMap { get; private set; }

        /// <summary>
        /// Leaves IsValid and IsOpen false, both dates null and the filters and TreeVisibility at
        /// their type defaults. It always creates TreeMap, so Equals and Clone can use it without a
        /// null check.
        /// </summary>
        public CvWindowTasks()
        {
            FromDate = DbDateWn.Null;
            ToDate = DbDateWn.Null;
            TreeMap = new TreeViewStatus<DbIntWn>();
        }

        /// <summary>
        /// The window's record as it closes, the program's quit included: it was open.
        /// </summary>
        public CvWindowTasks(DbDateWn fromDate, DbDateWn toDate, FilterByHidden filterByHidden, FilterByInvoiced filterByInvoiced, int treeVisibility)
            : this()
        {
            IsValid = true;
            IsOpen = true;
            FromDate = fromDate;
            ToDate = toDate;
            FilterByHidden = filterByHidden;
            FilterByInvoiced = filterByInvoiced;
            TreeVisibility = treeVisibility;
        }

        public bool Equals(CvWindowTasks other)
        {
            return other != null
                && IsValid == other.IsValid
                && IsOpen == other.IsOpen
                && FromDate == other.FromDate
                && ToDate == other.ToDate
                && FilterByHidden == other.FilterByHidden
                && FilterByInvoiced == other.FilterByInvoiced
                && TreeVisibility == other.TreeVisibility
                && TreeMap.CompareIsEqual(other.TreeMap);
        }

        public object Clone()
        {
            // MemberwiseClone copies the TreeMap reference. The next two lines give the copy its
            // own TreeMap filled from this one, so expanding or selecting nodes through one record
            // does not change the other.
            var o = (CvWindowTasks)MemberwiseClone();
            o.TreeMap = new TreeViewStatus<DbIntWn>();
            o.TreeMap.CloneFrom(TreeMap);
            return o;
        }

        private sealed class PrivateSerializer : ICustomSerializer
        {
            /// <summary>
            /// The stored names: Serialize writes each value under one of these constants and
            /// Deserialize looks it up under the same one, so changing a constant changes both the
            /// written key and the key read back.
            /// </summary>
            private const string STR_VALID = "IsValid";
            private const string STR_OPEN = "IsOpen";
            private const string STR_FROM = "FromDate";
            private const string STR_TO = "ToDate";
            private const string STR_HIDDEN = "FilterByHidden";
            private const string STR_INVOICED = "FilterByInvoiced";
            private const string STR_VISIBILITY = "TreeVisibility";
            private const string STR_SELECTED = "TreeSelected";
            private const string STR_EXPANDED = "TreeExpanded";

            public void Serialize(ISerializationContext serialContext, object obj)
            {
                CvWindowTasks o = obj.Casted<CvWindowTasks>();
                serialContext.Serialize(STR_VALID, o.IsValid);
                serialContext.Serialize(STR_OPEN, o.IsOpen);
                serialContext.Serialize(STR_FROM, o.FromDate);
                serialContext.Serialize(STR_TO, o.ToDate);
                serialContext.Serialize(STR_HIDDEN, o.FilterByHidden);
                serialContext.Serialize(STR_INVOICED, o.FilterByInvoiced);
                serialContext.Serialize(STR_VISIBILITY, o.TreeVisibility);
                serialContext.Serialize(STR_SELECTED, o.TreeMap.SelectedNode);
                serialContext.Serialize(STR_EXPANDED, o.TreeMap.ExpandedNodes);
            }

            public object Deserialize(IDeserializationContext deserialContext)
            {
                // The full constructor also sets IsValid and IsOpen to true. The next two lines
                // overwrite them with the stored flags, so a record saved invalid or closed comes
                // back that way.
                var o = new CvWindowTasks(
                    deserialContext.Deserialize<DbDateWn>(STR_FROM),
                    deserialContext.Deserialize<DbDateWn>(STR_TO),
                    deserialContext.Deserialize<FilterByHidden>(STR_HIDDEN),
                    deserialContext.Deserialize<FilterByInvoiced>(STR_INVOICED),
                    deserialContext.Deserialize<int>(STR_VISIBILITY));
                o.IsValid = deserialContext.Deserialize<bool>(STR_VALID);
                o.IsOpen = deserialContext.Deserialize<bool>(STR_OPEN);
                // Fills the TreeMap that the constructor chain created rather than replacing it,
                // passing the selected node and the list of expanded nodes stored as two separate
                // values.
                o.TreeMap.Deserialize(
                    deserialContext.Deserialize<DbIntWn>(STR_SELECTED),
                    deserialContext.Deserialize<List<DbIntWn>>(STR_EXPANDED));
                return o;
            }
        }
    }
}
