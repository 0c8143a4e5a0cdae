/*
 * Pairs a column identifier with a visibility flag, and gives the pair a custom serializer, value
 * equality and cloning. The nested serializer writes both values under fixed keys. It rebuilds the
 * object through the two-argument constructor, which is how a deserialized instance gets its
 * Visible value.
 */
using System;
using System.Diagnostics;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Builder.Serialization;

namespace CyroRo.Apps
{
    [QsSerializer(typeof(PrivateSerializer))]
    [DebuggerDisplay("{Id}/{Visible}")]
    public class WiColumnInfoVis : IEquatable<WiColumnInfoVis>, ICloneableExp<WiColumnInfoVis>
    {
        public WiColumnId Id { get; private set; }
        public bool Visible { get; internal set; }
        

        private sealed class PrivateSerializer : ICustomSerializer
        {
            private const string STR_ID = "Id";
            private const string STR_VIS = "Visible";

            public void Serialize(ISerializationContext serialContext, object obj)
            {
                WiColumnInfoVis o = obj.Casted<WiColumnInfoVis>();
                serialContext.Serialize(STR_ID, o.Id);
                serialContext.Serialize(STR_VIS, o.Visible);
            }
            public object Deserialize(IDeserializationContext deserialContext)
            {
                // Reads back the same keys that Serialize wrote, so renaming either constant makes
                // previously stored data unreadable under the new key.
                WiColumnId id = deserialContext.Deserialize<WiColumnId>(STR_ID);
                bool visible = deserialContext.Deserialize<bool>(STR_VIS);

                return new WiColumnInfoVis(id, visible);
            }
        }

        #region ctor
        /// <summary>
        /// A column created from an id alone starts out visible.
        /// </summary>
        public WiColumnInfoVis(WiColumnId id)
            : this(id, true)
        {
        }
        public WiColumnInfoVis(WiColumnId id, bool visible)
        {
            Id = id;
            Visible = visible;
        }
        #endregion

        #region IEquatable<WiColumnInfoVis>
        /// <summary>
        /// Explicit implementation: only calls made through IEquatable compare Id and Visible,
        /// since Equals(object) and GetHashCode are not overridden in this class.
        /// </summary>
        bool IEquatable<WiColumnInfoVis>.Equals(WiColumnInfoVis other)
        {
            return other != null
                && Id == other.Id
                && Visible == other.Visible;
        }
        #endregion

        #region ICloneableExp<WiColumnInfoVis>
        /// <summary>
        /// Builds a new instance carrying the same Id and Visible.
        /// </summary>
        WiColumnInfoVis ICloneableExp<WiColumnInfoVis>.Clone()
        {
            return new WiColumnInfoVis(Id, Visible);
        }
        #endregion
    }
}
