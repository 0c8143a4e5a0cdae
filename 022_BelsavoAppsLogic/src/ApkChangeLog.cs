/*
 * Keeps the change log as a static array of versions, each with its items; callers walk it by
 * index from 0 to GetCount() - 1.
 */
using System;
using Belsavo.Apps.Defs;

namespace Belsavo.Apps.Logic
{
    /// <summary>
    /// The program's change log, newest version first, as the backstage's Changelog page shows it.
    /// </summary>
    internal sealed class ApkChangeLog : IApkChangeLog
    {
        /// <summary>
        /// New versions go at the front, to keep newest first.
        /// </summary>
        private static readonly (Version, ChangeLogItem[])[] Versions =
        {
            (new Version(3, 6, 10), new[]
            {
                new ChangeLogItem(ChangeLogItemType.Technical, "Runs under Mono outside Windows",
                    "The DevExpress controls, SQL Server Compact and the Windows entry points have stand-ins."),
                new ChangeLogItem(ChangeLogItemType.Fixed, "The settings folder and web links open outside Windows", null),
            }),
        };

        public int GetCount()
        {
            return Versions.Length;
        }

        public (Version, ChangeLogItem[]) GetItem(int index)
        {
            // An index outside that range throws IndexOutOfRangeException; with the one entry
            // here, only 0 is valid.
            return Versions[index];
        }
    }
}
