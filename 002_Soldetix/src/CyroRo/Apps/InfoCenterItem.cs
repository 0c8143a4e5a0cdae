/*
 * One entry of the info list: when it was made, its type, its short and long texts and an optional
 * exception. Everything is fixed at construction except Acknowledged, which starts false and can
 * only be set from within the assembly.
 */
using System;

namespace CyroRo.Apps
{
    public sealed class InfoCenterItem
    {
        public DateTime Date { get; private set; }

        public InfoCenterItemType Type { get; private set; }

        public bool Acknowledged { get; internal set; }

        public string ShortInfo { get; private set; }

        public string LongInfo { get; private set; }

        public Exception ExceptionCaught { get; private set; }

        internal InfoCenterItem(DateTime date, InfoCenterItemType type, string shortInfo, string longInfo, Exception exceptionCaught)
        {
            this.Date = date;
            this.Type = type;
            this.Acknowledged = false;
            this.ShortInfo = shortInfo;
            this.LongInfo = longInfo;
            this.ExceptionCaught = exceptionCaught;
        }
    }
}
