/*
 * Reads the blob listings of the "release" container, plus "intern" in debug builds, and turns
 * each listed installer blob into a NewVersionInfo. EnumerateFiles downloads and parses one
 * container's XML listing. Node2NewVersionInfo maps each Blob element to a NewVersionInfo, or to
 * null when the name, channel tag or version is not accepted; those nulls are filtered out.
 * XmlWrapper lets nested child lookups run without null checks, and a missing element reads as an
 * empty string.
 */
using Belsavo.Apps.Defs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
namespace CyroRo.Apps {

    internal static class NewVersionDownloader {

        /// <summary>
        /// This is an iterator, so nothing is downloaded until the caller enumerates. Release
        /// entries always come first, and intern entries follow only when ApkCompilation.IsDebug is
        /// set.
        /// </summary>
        internal static IEnumerable<NewVersionInfo> EnumerateFiles() {
            foreach (var info in EnumerateFiles("release")) {
                yield return info;
            }
            if (ApkCompilation.IsDebug) {
                foreach (var info in EnumerateFiles("intern")) {
                    yield return info;
                }
            }
        }

        /// <summary>
        /// The whole listing is downloaded and loaded before the method returns. The Select/Where
        /// chain is lazy, so an exception from Node2NewVersionInfo only appears when the caller
        /// enumerates the result. When SelectNodes yields null, the result is an empty sequence.
        /// </summary>
        private static IEnumerable<NewVersionInfo> EnumerateFiles(string container) {
            using (var wc = new WebClient()) {
                var strXml = wc.DownloadString(InternetCenter.BlobAzureAddress(container));
                var    xml = new XmlDocument();
                xml.LoadXml(strXml);
                return xml.SelectNodes("/EnumerationResults/Blobs/Blob")?
                    .Cast<XmlElement>()
                    .Select(Node2NewVersionInfo)
                    .Where(info => (info != null))
                    ?? Enumerable.Empty<NewVersionInfo>();
            }
        }

        /// <summary>
        /// The file name must look like "obvavia-setup-[tag-]X.Y.Z.exe". For example,
        /// "obvavia-setup-beta-1.4.2.exe" gives tag "beta" and version "1.4.2".
        /// </summary>
        private static NewVersionInfo Node2NewVersionInfo(XmlElement xml) {
            var fields = (XmlWrapper)xml;
            var name   = (string)fields["Name"];
            var match  = Regex.Match(name, @"^obvavia-setup-(?:(\w+)-)?(\d+\.\d+\.\d+).exe$", RegexOptions.IgnoreCase);
            if (!match.Success) return null;
            ApkChannelId channelId;
            // With no tag, group 1 is empty and the file counts as Rtm. An unknown tag such as
            // "gamma" drops the file.
            switch (match.Groups[1].Value.ToLower()) {
                case "alpha":
                    channelId = ApkChannelId.Alpha;      break;
                case "beta":
                    channelId = ApkChannelId.Beta;       break;
                case "intern":
                    channelId = ApkChannelId.Intern;     break;
                case "":
                    channelId = ApkChannelId.Rtm;        break;
                default:        
                    return null;
            }
            Version version;
            if (!Version.TryParse(match.Groups[2].Value, out version)) return null;
            // A three-part version always has Revision -1, so this check in effect rejects a major
            // version of 0: "0.9.1" gives null.
            if ((version.Major <= 0) || (version.Minor < 0) || (version.Build < 0) || (version.Revision != -1)) return null;
            // A missing Content-Length reads as "", which makes int.Parse throw, and Content-MD5
            // must be valid Base64.
            return new NewVersionInfo {
                Name      = name,
                Version   = version,
                ChannelId = channelId,
                Url       = (string)fields["Url"],
                Length    = int.Parse((string)fields["Properties"]["Content-Length"]),
                MD5       = Convert.FromBase64String((string)fields["Properties"]["Content-MD5"]),
            };
        }

        /// <summary>
        /// Wraps a possibly null XmlElement so chained lookups like
        /// fields["Properties"]["Content-Length"] never dereference null.
        /// </summary>
        private readonly struct XmlWrapper {

            private readonly XmlElement _xml;

            private XmlWrapper(XmlElement xml) {
                _xml = xml;
            }

            /// <summary>
            /// The XmlElement indexer returns the first child element with that name, or null. A
            /// null is wrapped again, so deeper lookups keep yielding null.
            /// </summary>
            public XmlWrapper this[string name] => _xml?[name];

            public static implicit operator XmlWrapper(XmlElement xml) {
                return new XmlWrapper(xml);
            }

            /// <summary>
            /// A wrapper around null converts to an empty string, never to null.
            /// </summary>
            public static implicit operator string(XmlWrapper wrapper) {
                return wrapper._xml?.InnerText ?? string.Empty;
            }

        }

    }

}
