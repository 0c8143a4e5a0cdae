using System;
using System.Collections.Generic;
using System.Linq;

namespace CyroRo.Apps
{
    /// <summary>
    /// The notices and warnings the program collected (CoreCtx.Infos), newest first. Every change
    /// bumps Serial and raises CoreEvents.InfoCenter.InfoChanged. Entries may come from any thread.
    /// </summary>
    public sealed class InfoCenter
    {
        private readonly object _lock = new object();
        private readonly List<InfoCenterItem> _items = new List<InfoCenterItem>();

        internal InfoCenter()
        {
        }

        public int Serial { get; private set; }

        public IEnumerable<InfoCenterItem> Items
        {
            get { lock (_lock) return _items.ToArray(); }
        }

        public int TotalMessages
        {
            get { lock (_lock) return _items.Count; }
        }

        public void AddNotice(string shortInfo, string longInfo, Exception exceptionCaught)
        {
            Add(new InfoCenterItem(DateTime.Now, InfoCenterItemType.Notice, shortInfo, longInfo, exceptionCaught));
        }

        public void AddWarning(string shortInfo, string longInfo, Exception exceptionCaught)
        {
            Add(new InfoCenterItem(DateTime.Now, InfoCenterItemType.Warning, shortInfo, longInfo, exceptionCaught));
        }

        private void Add(InfoCenterItem item)
        {
            Change(() => { _items.Insert(0, item); return true; });
        }

        /// <summary>
        /// False when the item is not here or was acknowledged already.
        /// </summary>
        public bool Acknowledge(InfoCenterItem item)
        {
            return Change(() =>
            {
                if (item.Acknowledged || !_items.Contains(item))
                    return false;
                item.Acknowledged = true;
                return true;
            });
        }

        public bool Dismiss(InfoCenterItem item)
        {
            return Change(() => _items.Remove(item));
        }

        public bool DismissAll()
        {
            return Change(() =>
            {
                if (_items.Count == 0)
                    return false;
                _items.Clear();
                return true;
            });
        }

        /// <summary>
        /// The status-bar caption: the number of entries not yet acknowledged.
        /// </summary>
        public string GetText()
        {
            lock (_lock) return _items.Count(item => !item.Acknowledged).ToString();
        }

        /// <summary>
        /// The short texts of the entries not yet acknowledged, one a line, newest first.
        /// </summary>
        public string GetTooltip()
        {
            lock (_lock) return string.Join(Environment.NewLine, _items.Where(item => !item.Acknowledged).Select(item => item.ShortInfo));
        }

        private bool Change(Func<bool> change)
        {
            lock (_lock)
            {
                if (!change())
                    return false;
                Serial++;
            }
            CoreEvents.InfoCenter.Rs_InfoChanged();
            return true;
        }
    }
}
