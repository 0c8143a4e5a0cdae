/*
 * Keeps an in-memory list of events that only grows. AddEvent rejects a null source or name, then
 * stores a time taken from its own Stamper, the source's Id, the enum name and optional info.
 * Entries are added under a lock, because sources such as the pulse executor log from background
 * threads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using Soldetix.Auriga.Bs.Core;

namespace Soldetix.Auriga.App.Services.Implementations
{
    internal sealed class Monitor : IMonitor
    {
        [ExcludeFromCodeCoverage]
        [DebuggerDisplay("{DebuggerValue()}")]
        private struct Event
        {
            internal TimeSpan Time;
            internal string Source;
            internal Enum EventName;
            internal object EventInfo;

            private string DebuggerValue()
            {
                // The debugger view shows, for example, a Time of 62,345 ms as 00:01:02.345 /
                // Pulse / ExecWakeUp; the hh specifier drops any whole days.
                return $"{Time:hh':'mm':'ss'.'fff} / {Source} / {EventName}";
            }
        }

        // ivars

        private readonly IStamper _stamper;
        private readonly List<Event> _events = new List<Event>();
        private readonly object _lock = new object();

        // c-tors

        internal Monitor()
        {
            // The monitor builds its own stamper, so its timestamps do not depend on any injected
            // one.
            _stamper = new Stamper(new TicksProvider());
        }

        void IMonitor.AddEvent(IMonitorSource source, Enum eventName, object eventInfo)
        {
            if (source == null)
                throw CheckPoint.ParameterIsNull(nameof(source));
            if (eventName == null)
                throw CheckPoint.ParameterIsNull(nameof(eventName));

            lock (_lock)
            {
                _events.Add(new Event
                {
                    Time = TimeSpan.FromMilliseconds(_stamper.QueryMs()),
                    Source = source.Id,
                    EventName = eventName,
                    EventInfo = eventInfo
                });
            }
        }
    }
}
