/*
 * Keeps the update center's recent log lines in a fixed-size ring buffer and renders them as one
 * newline-joined string, newest first. Entries are formatted from UpdateCenterResx templates with
 * a local timestamp prefix. Serial increases on every stored entry, and GetValue rebuilds the
 * cached text only when Serial has moved past the serial the cache was built for.
 */
using Soldetix.Auriga.Bs.Tools.Extenders;
using System;
using System.Collections.Generic;
using IOEnvironment = System.Environment;
namespace CyroRo.Apps {

    public sealed class UpdateCenterLog {

        private const int MaxQueueSize = 2000;  // размер лога ошибок во внутренней памяти

        /// <summary>
        /// Starts equal to _valueCacheSerial. Before the first entry, GetValue therefore returns
        /// the cache unbuilt, which is null.
        /// </summary>
        public int Serial { get; private set; } = 1;

        private readonly string[]  _entries = new string[MaxQueueSize];

        private int    _entriesNum;
        private int    _pointerIndex;

        private string _valueCache;
        private int    _valueCacheSerial = 1;

        /// <summary>
        /// Null or empty text is ignored and does not bump Serial. Once the buffer is full, each
        /// new entry overwrites the oldest slot.
        /// </summary>
        private void AddEntryCore(string entryText) {
            if (string.IsNullOrEmpty(entryText)) return;
            Serial++;
            _entries[_pointerIndex] = entryText;
            // _pointerIndex always names the slot for the next write, and _entriesNum stops
            // growing at MaxQueueSize.
            _pointerIndex = (_pointerIndex + 1) % MaxQueueSize;
            _entriesNum   = Math.Min(_entriesNum + 1, MaxQueueSize);
        }

        public string GetValue() {
            EnsureCachedValue();
            return _valueCache;
        }

        /// <summary>
        /// Rebuilding only when Serial changes lets repeated GetValue calls avoid re-joining up to
        /// 2000 strings.
        /// </summary>
        private void EnsureCachedValue() {
            if (Serial == _valueCacheSerial) return;
            _valueCacheSerial = Serial;
            _valueCache       = string.Join(IOEnvironment.NewLine, EnumQueue());
        }

        /// <summary>
        /// Walks backwards from the newest entry. With three entries, _pointerIndex is 3 and this
        /// yields slots 2, 1, 0. After 2001 entries, _pointerIndex is 1 and it yields 0, 1999, …,
        /// 1.
        /// </summary>
        private IEnumerable<string> EnumQueue() {
            for (int i = _entriesNum, ptr = _pointerIndex; i != 0; i--) {
                // Adding MaxQueueSize - 1 instead of subtracting 1 keeps the index non-negative:
                // from 0 it goes to 1999.
                ptr = (ptr + (MaxQueueSize - 1)) % MaxQueueSize;
                yield return _entries[ptr];
            }
        }

        /// <summary>
        /// Uses local time, down to milliseconds, as the prefix of every entry.
        /// </summary>
        private void AddEntryWithTime(string msg) => AddEntryCore($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} ... {msg}");

        private static string CheckOrInstallString(bool fInstall) => (fInstall) ? UpdateCenterResx.logOptionWithInstall : UpdateCenterResx.logOptionOnlyCheck;

        internal void AddEntryStart(bool fAutomatic, bool fInstall) =>
            AddEntryWithTime(string.Format(UpdateCenterResx.logOperationStarted, (fAutomatic ? UpdateCenterResx.logOptionAutomatic : UpdateCenterResx.logOptionManual), CheckOrInstallString(fInstall)));

        internal void AddEntryCompleteCancelled() =>
            AddEntryWithTime(string.Format(UpdateCenterResx.logOperationCancelled));

        internal void AddEntryCompleteError(bool fInstall, Exception error) =>
            AddEntryWithTime(string.Format(UpdateCenterResx.logCheckError, CheckOrInstallString(fInstall), error.GetMultilineDesc()));

        internal void AddEntryCompleteOk(bool fInstall, Version version) =>
            AddEntryWithTime(string.Format(fInstall ? UpdateCenterResx.logDownloadedNewVersion : UpdateCenterResx.logFoundNewVersion, CheckOrInstallString(fInstall), version));

        internal void AddEntryCompleteNotAvailable(bool fInstall) =>
            AddEntryWithTime(string.Format(UpdateCenterResx.logVerNotAvailable, CheckOrInstallString(fInstall)));

        internal void AddEntryNoAutomaticUpdates() =>
            AddEntryWithTime(UpdateCenterResx.logNoAutomaticUpdates);

        public void AddEntryInstallerAlreadyRunning(bool fAutomatic) =>
            AddEntryWithTime(fAutomatic ? UpdateCenterResx.logAutomaticInstallInProgress : UpdateCenterResx.logManualInstallInProgress);

        public void AddEntryStartInstallFromWeb(string buildId) =>
            AddEntryWithTime(string.Format(UpdateCenterResx.logStartInstallFromWeb, buildId));

        public void AddEntryFinishedFromWebError(string exception) =>
            AddEntryWithTime(string.Format(UpdateCenterResx.logFinishedInstallingFromWebError, exception));

        public void AddEntryFinishedFromWebOk() =>
            AddEntryWithTime(UpdateCenterResx.logFinishedInstallingFromWebOk);

    }

}
