/*
 * Event data carrying the OpenRecordSource that caused a record to open. Source is fixed at
 * construction.
 */
using System;

namespace Soldetix.Builder.Framework.DvExpress
{
    public sealed class OpenRecordEventArgs : EventArgs
    {
        public OpenRecordSource Source  { get; private set; }
        public OpenRecordEventArgs(OpenRecordSource source) { Source = source; }
    }
}
