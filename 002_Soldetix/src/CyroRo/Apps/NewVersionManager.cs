/*
 * Keeps the latest listing of available installers, grouped by channel, and raises NewVersionFound
 * when a refresh changes it. UpdateAsync runs UpdateCore on a task: it enumerates the listings
 * through NewVersionDownloader, builds a per-channel dictionary with each list sorted newest
 * first, and swaps it in under _lock. The GetMostRecent methods read index 0 of those lists.
 * Separately, UpdateShortcuts scans the local install folder for versioned subfolders and records
 * one executable per channel for GetShortcut.
 */
using Belsavo.Apps.Defs;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Auriga.Bs.Tools.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using IO = System.IO;
using IOPath = System.IO.Path;
namespace CyroRo.Apps {

    public sealed class NewVersionManager {

        /// <summary>
        /// Guards _files. Each replacement swaps the whole dictionary, so readers never see a
        /// half-built one.
        /// </summary>
        private readonly object _lock = new object();

        // Данные и операции под защитой `_lock`.
        private Dictionary<ApkChannelId, List<NewVersionInfo>> _files = new Dictionary<ApkChannelId, List<NewVersionInfo>>();

        /// <summary>
        /// Произошло обновление информации о необходимости обновления информации по каналам.
        /// </summary>
        public event Action NewVersionFound;

        private void OnNewVersionFound() => NewVersionFound?.Invoke();

        /// <summary>
        /// Without a callback, the caller gets the core task itself, and any exception stays on
        /// that task. With a callback, the caller gets the continuation, and the callback receives
        /// null or the AggregateException.
        /// </summary>
        public Task UpdateAsync(Action<Exception> fnPostUpdate = null) {
            var taskCore = new Task(UpdateCore);
            Task taskContinue = null;
            if (fnPostUpdate != null) {
                taskContinue = taskCore.ContinueWith(task => fnPostUpdate((task.Exception)));
            }
            taskCore.Start();
            return taskContinue ?? taskCore;
        }

        /// <summary>
        /// Downloading and parsing happen outside the lock. Only the comparison and swap are
        /// locked, and the event fires after the lock is released.
        /// </summary>
        private void UpdateCore() {
            var files = BuildDictionary(NewVersionDownloader.EnumerateFiles().ToList());
            lock (_lock) {
                // If AreEqual reports the per-channel lists as unchanged, the old dictionary is
                // kept and no event is raised.
                if (_files.AreEqual(files, (x, y) => x.AreEqual(y))) return;
                _files = files;
            }
            OnNewVersionFound();
        }

        /// <summary>
        /// Each list receives at least one item before it is sorted, so index 0 is always valid for
        /// channels that are present.
        /// </summary>
        private static Dictionary<ApkChannelId, List<NewVersionInfo>> BuildDictionary(List<NewVersionInfo> files) => 
            new Dictionary<ApkChannelId, List<NewVersionInfo>>().Setup(dictionary => {
                foreach (var info in files) {
                    dictionary.TryGetOrAdd(info.ChannelId).Add(info);
                }
                // The comparison is reversed (info2 against info1), so the highest version comes
                // first: 2.0.0, then 1.5.1, then 1.5.0.
                dictionary.Values.ForEachElement(list => list.Sort((info1, info2) => info2.Version.CompareTo(info1.Version)));
            });

        /// <summary>
        /// Returns the highest version for the channel. If the lookup gives null for a channel with
        /// no installers, the result is null.
        /// </summary>
        internal NewVersionInfo GetMostRecent(ApkChannelId channelId) {
            lock (_lock) {
                return _files.TryGetOrDefault(channelId)?[0];
            }
        }
        /// <summary>
        /// Builds a snapshot copy under the lock, so the caller can use it without holding _lock.
        /// </summary>
        public Dictionary<ApkChannelId, NewVersionInfo> GetMostRecentAll() {
            var dictionary = new Dictionary<ApkChannelId, NewVersionInfo>();
            lock (_lock) {
                foreach (var kvp in _files) {
                    dictionary.Add(kvp.Key, kvp.Value[0]);
                }
            }
            return dictionary;
        }

        private Dictionary<ApkChannelId, string> _shortcuts = new Dictionary<ApkChannelId, string>();

        private static readonly string InstallDirectory = IOPath.Combine("Programs", "ObvaVia");

        /// <summary>
        /// Rebuilds the channel-to-executable map from scratch. A folder is counted only if its
        /// name matches the pattern and it contains obvavia.exe.
        /// </summary>
        public void UpdateShortcuts() {
            var directory = IOPath.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), InstallDirectory);
            var dictionary = new Dictionary<ApkChannelId, string>();
            if (IO.Directory.Exists(directory)) {
                foreach (var dirname in IO.Directory.EnumerateDirectories(directory)) {
                    // Group 2 is the optional channel word and group 3 the X.Y.Z version. A folder
                    // without a channel word gives an empty group 2.
                    var match = Regex.Match(IOPath.GetFileName(dirname), @"^Belsavo Tracker(\s(alpha|beta|intern))?-(\d+\.\d+\.\d+)$", RegexOptions.IgnoreCase);
                    if (!match.Success)  continue;
                    var execName = IOPath.Combine(dirname, "obvavia.exe");
                    if (!IO.File.Exists(execName)) continue;
                    // If several folders match the same channel, the one enumerated last wins,
                    // whatever its version.
                    switch (match.Groups[2].Value.ToLower()) {
                        case "alpha":
                            dictionary[ApkChannelId.Alpha] = execName;              continue;
                        case "beta":
                            dictionary[ApkChannelId.Beta]  = execName;              continue;
                        case "intern":
                            dictionary[ApkChannelId.Intern] = execName;             continue;
                        case "":
                            dictionary[ApkChannelId.Rtm]   = execName;              continue;
                        default:
                            continue;
                    }
                }
            }
            // This assignment is not taken under _lock. The map is replaced whole rather than
            // edited in place.
            _shortcuts = dictionary;
        }

        public string GetShortcut(ApkChannelId channelId) {
            return _shortcuts.TryGetOrDefault(channelId);
        }

        /// <summary>
        /// Builds the Rtm path using the same folder naming that UpdateShortcuts matches. For
        /// version 1.2.3 the folder name ends in "-1.2.3" and has no channel word. It always
        /// returns true, without checking that the file exists.
        /// </summary>
        public static bool GetFullExecPath(Version version, out string path) {
            var directory = IOPath.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), InstallDirectory);
            var name      = ApkChannelId.Rtm.ToString();
            name          = (name.ToLower() == "rtm") ? "" : " " + name;
            name          = "Belsavo Tracker" + name + "-" + version.ToString(3);
            path = IOPath.Combine(directory, name);             // без расширения
            path = IOPath.Combine(path, "obvavia.exe");
            return true;
        }

    }

}
