using System;
using System.Collections.Generic;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Builder.Serialization;

namespace CyroRo.Apps.Config.Specific
{
    /// <summary>
    /// The most recently opened databases, newest first, and the last one open. Paths are compared
    /// without regard to case. HasChanges tells the menu to rebuild its list; it is not stored.
    /// </summary>
    [QsSerializer(typeof(PrivateSerializer))]
    public sealed class CvRecentDatabases : IEquatable<CvRecentDatabases>, ICloneable
    {
        /// <summary>
        /// The settings allow the menu at most 9 entries, so no more are kept.
        /// </summary>
        private const int MaxPaths = 9;

        private const string STR_LAST = "Last";
        private const string STR_PATHS = "Paths";

        private List<string> paths = new List<string>();

        public string Last { get; set; }

        public bool HasChanges { get; set; }

        public CvRecentDatabases()
        {
            Last = string.Empty;
            HasChanges = true;
        }

        public int Count
        {
            get { return paths.Count; }
        }

        public string this[int index]
        {
            get { return paths[index]; }
        }

        /// <summary>
        /// Puts the path first, removing an earlier entry of it.
        /// </summary>
        public void AddPath(string path)
        {
            RemovePathCore(path);
            paths.Insert(0, path);
            if (paths.Count > MaxPaths)
                paths.RemoveRange(MaxPaths, paths.Count - MaxPaths);
            HasChanges = true;
        }

        public void RemovePath(string path)
        {
            if (RemovePathCore(path))
                HasChanges = true;
        }

        private bool RemovePathCore(string path)
        {
            return paths.RemoveAll(p => string.Compare(p, path, StringComparison.OrdinalIgnoreCase) == 0) > 0;
        }

        public bool Equals(CvRecentDatabases other)
        {
            return other != null && Last == other.Last && paths.AreEqual(other.paths);
        }

        public object Clone()
        {
            var o = (CvRecentDatabases)MemberwiseClone();
            o.paths = new List<string>(paths);
            return o;
        }

        private sealed class PrivateSerializer : ICustomSerializer
        {
            public void Serialize(ISerializationContext serialContext, object obj)
            {
                CvRecentDatabases o = obj.Casted<CvRecentDatabases>();
                serialContext.Serialize(STR_LAST, o.Last);
                serialContext.Serialize(STR_PATHS, o.paths);
            }

            public object Deserialize(IDeserializationContext deserialContext)
            {
                return new CvRecentDatabases
                {
                    Last = deserialContext.Deserialize<string>(STR_LAST),
                    paths = deserialContext.Deserialize<List<string>>(STR_PATHS),
                };
            }
        }
    }
}
