/*
 * Downloads one installer, checks its length and MD5 against NewVersionInfo, writes it to a temp
 * .exe and runs it until it exits. InstallAsync runs InstallCore on a task and passes the outcome
 * to the post-update callback. Inside InstallCore, the WebClient's event-based download is made
 * blocking: the completion handler stores the data and the event args and signals _autoReset, and
 * WaitForAsyncOperationToComplete waits on it. Progress is reported on a 0–100 scale.
 */
using Soldetix.Auriga.Bs.Tools.Extensions;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
namespace CyroRo.Apps {

    internal sealed class NewVersionInstaller {

        private readonly NewVersionInfo      _nvInfo;
        private readonly Action<int>         _fnProgress;
        private readonly Action<Exception>   _fnPostUpdate;
        private readonly AutoResetEvent      _autoReset;
        private readonly bool                _silentInstall;
        private          byte[]              _downloadedData;
        private          AsyncCompletedEventArgs _asyncCompletedArgs;

        /// <summary>
        /// A null fnProgress is replaced by a no-op. The silent flag is derived from whether a
        /// progress callback was supplied, not from the replacement.
        /// </summary>
        internal NewVersionInstaller(NewVersionInfo nvInfo, Action<int> fnProgress, Action<Exception> fnPostUpdate) {
            _nvInfo       = nvInfo;
            _fnProgress   = fnProgress ?? DummyProgress;
            _fnPostUpdate = fnPostUpdate;
            _autoReset    = new AutoResetEvent(false);
            _silentInstall = (fnProgress != null);
        }

        /// <summary>
        /// The continuation is attached before the core task starts. It receives task.Exception,
        /// which is null on success and otherwise an AggregateException. The returned task is the
        /// continuation, so it completes only after the callback has run.
        /// </summary>
        internal Task InstallAsync() {
            var taskCore     = new Task(InstallCore);
            var taskContinue = taskCore.ContinueWith(task => _fnPostUpdate((task.Exception)));
            taskCore.Start();
            return taskContinue;
        }

        private static void DummyProgress(int progress) {

        }

        private void InstallCore() {
            using (var client = new WebClient()) {
                // _downloadedData is assigned before the event is signalled, so it is already set
                // when WaitOne returns. On error or cancellation it becomes null.
                client.DownloadDataCompleted += (sender, args) => {
                    _downloadedData = ((args.Error == null) && !args.Cancelled) ? args.Result : null;
                    OnAsyncCompleted(sender, args);
                };
                client.DownloadProgressChanged += (sender, args) => {
                    // The download maps to 0–60: 5,000 of 10,000 bytes reports 30.
                    _fnProgress(CalcProgressValue(0, 60, args.BytesReceived, args.TotalBytesToReceive));
                };
                client.DownloadDataAsync(new Uri(_nvInfo.Url));
                WaitForAsyncOperationToComplete();
            }
            // The length check comes before the MD5 check, so a truncated download is reported by
            // byte count rather than by hash.
            if (_downloadedData.Length != _nvInfo.Length) {
                throw new Exception($"Number of downloaded bytes ({_downloadedData.Length}) does not match declared length ({_nvInfo.Length}).");
            }
            using (var md5 = MD5.Create()) {
                if (!md5.ComputeHash(_downloadedData).IsEqual(_nvInfo.MD5)) {
                    throw new Exception("MD5 of downloaded file does not match.");
                }
            }
            // Because progress >= progressMax, this always reports 90, the top of its range.
            _fnProgress(CalcProgressValue(80, 90, 1, 1));
            // GetTempFileName creates an empty temp file. Appending ".exe" gives a separate path,
            // which is where the installer bytes are written.
            var tempFileName = Path.GetTempFileName() + ".exe";
            File.WriteAllBytes(tempFileName, _downloadedData);
            var process = new Process() { StartInfo = new ProcessStartInfo { FileName = tempFileName } };
            if (_silentInstall) {
                process.StartInfo.Arguments = "/VERYSILENT";
            }
            process.Start();
            process.WaitForExit();
        }

        private void OnAsyncCompleted(object sender, AsyncCompletedEventArgs args) {
            _asyncCompletedArgs = args;
            _autoReset.Set();
        }

        /// <summary>
        /// Blocks until OnAsyncCompleted signals. A download error is rethrown here, so it surfaces
        /// through InstallAsync's continuation.
        /// </summary>
        private void WaitForAsyncOperationToComplete() {
            _autoReset.WaitOne();
            if (_asyncCompletedArgs.Cancelled) {
                return;
            }
            if (_asyncCompletedArgs.Error != null) {
                throw _asyncCompletedArgs.Error;
            }
        }

        /// <summary>
        /// Linearly maps progress into [minRange, maxRange]. An unknown total, such as -1, or zero
        /// progress gives minRange.
        /// </summary>
        private static int CalcProgressValue(int minRange, int maxRange, long progress, long progressMax) {
            if ((progressMax <= 0) || (progress <= 0)) return minRange;
            if (progress >= progressMax)               return maxRange;
            return minRange + (int)((maxRange - minRange) * (double)progress / progressMax);
        }

    }

}
