/*
 * Describes one installer found in the blob listing: its version, channel, download URL, expected
 * byte length and MD5 hash.
 */
using Belsavo.Apps.Defs;
using System;
namespace CyroRo.Apps {

    [System.Diagnostics.DebuggerDisplay("{Name}")]
    public sealed class NewVersionInfo : IEquatable<NewVersionInfo> {

        public Version         Version;

        internal string        Url;
        internal string        Name;
        internal ApkChannelId  ChannelId;
        internal int           Length;
        internal byte[]        MD5;

        /// <summary>
        /// Implemented explicitly, so it is only reached through IEquatable. MD5 is not compared,
        /// and Version uses System.Version value equality.
        /// </summary>
        bool IEquatable<NewVersionInfo>.Equals(NewVersionInfo other) {
            return (other != null)
                && (Name      == other.Name)
                && (Url       == other.Url)
                && (ChannelId == other.ChannelId)
                && (Version   == other.Version)
                && (Length    == other.Length);
        }

    }
	
}
