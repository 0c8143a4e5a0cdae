using System;
using System.Linq;

namespace CyroRo.Apps
{
    /// <summary>
    /// Collects the reasons why the program should restart (CoreCtx.Restart). Every change raises
    /// CoreEvents.Updates.RestartChanged.
    /// </summary>
    public sealed class RestartManager
    {
        private readonly object _lock = new object();

        internal RestartManager()
        {
        }

        public RestartManagerReason RestartReason { get; private set; }

        public bool RestartRequired
        {
            get { return RestartReason != RestartManagerReason.None; }
        }

        /// <summary>
        /// Sets or clears the reason's flag.
        /// </summary>
        public void UpdateReason(RestartManagerReason reason, bool set)
        {
            lock (_lock)
            {
                var newReason = set ? RestartReason | reason : RestartReason & ~reason;
                if (newReason == RestartReason)
                    return;
                RestartReason = newReason;
            }
            CoreEvents.Updates.Rs_RestartChanged();
        }

        /// <summary>
        /// One line for each reason present.
        /// </summary>
        public string GetToolTip()
        {
            var reasons = new[] { RestartManagerReason.License, RestartManagerReason.NewVersion, RestartManagerReason.Settings };
            return string.Join(Environment.NewLine, reasons.Where(reason => (RestartReason & reason) != 0).Select(reason => RestartManagerResx.ResourceManager.GetString(reason.ToString(), RestartManagerResx.Culture)));
        }
    }
}
