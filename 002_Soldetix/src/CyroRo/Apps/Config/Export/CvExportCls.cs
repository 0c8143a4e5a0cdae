/*
 * Holds the settings of one export and gives them value equality, copying and a keyed serialized
 * form. The constructor fills a usable default by calling GetPredefinedDate for the current month,
 * and the same static method turns any period choice into a first and last day relative to today.
 * Equals, Clone and the private serializer each list the properties by hand, so a new property
 * must be added to all three, or it will be ignored in comparisons, shared between copies or lost
 * on save. Deserialization builds through the public constructor and then overwrites every value
 * with the stored one.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Belsavo.Apps.Defs.UI;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Serialization;

namespace CyroRo.Apps.Config.Export
{
    /// <summary>
    /// The choices of the last export: which tasks and work items, the period, the columns and the
    /// output format. A new instance covers the current month.
    /// </summary>
    [QsSerializer(typeof(PrivateSerializer))]
    public sealed class CvExportCls : IEquatable<CvExportCls>, ICloneable
    {
        public StxExportedTasks ExportedTasks { get; set; }
        public DbIntWn[] TaskSelection { get; set; }
        public StxExportedWorkItems ExportedWorkItems { get; set; }
        public StdExportedPeriod ExportedPeriod { get; set; }
        public DbDateWn TimePeriodFromEx { get; set; }
        public DbDateWn TimePeriodToEx { get; set; }
        public StxExportedDurationFormatting ExportedDurationFmt { get; set; }
        public StxExportedOutputFormatting ExportedOutputFmt { get; set; }
        public FilterByInvoiced FilterByInvoiced { get; set; }

        public bool ExportHeaderRow { get; set; }
        public bool ExportNumberOfSessions { get; set; }
        public bool ExportDescription { get; set; }
        public bool ExportDuration { get; set; }
        public bool ExportDurationQnt { get; set; }
        public bool ExportValue { get; set; }
        public bool ExportValueQnt { get; set; }
        public bool ExportRate { get; set; }
        public bool ExportInvoiced { get; set; }
        public bool ExportEvidence { get; set; }
        public bool ExportNickname { get; set; }

        /// <summary>
        /// Only the period, its two dates and three columns differ from the type defaults; the
        /// task, work-item and format choices start at their enums' zero values, and TaskSelection
        /// starts null.
        /// </summary>
        public CvExportCls()
        {
            DbDateWn from, to;
            ExportedPeriod = StdExportedPeriod.ThisMonth;
            // The dates are computed once here, so an instance kept across a change of month still
            // holds the month it was made in.
            GetPredefinedDate(ExportedPeriod, out from, out to);
            TimePeriodFromEx = from;
            TimePeriodToEx = to;
            ExportHeaderRow = true;
            ExportDuration = true;
            ExportValue = true;
        }

        /// <summary>
        /// The first and last day of a period relative to today. Weeks start on the current
        /// culture's first day of the week; AllData spans every date a date picker can show, and
        /// Custom gives today.
        /// </summary>
        public static void GetPredefinedDate(StdExportedPeriod period, out DbDateWn from, out DbDateWn to)
        {
            DateTime today = DateTime.Today;
            DateTime month = new DateTime(today.Year, today.Month, 1);
            // Steps back to the culture's first day of the week; the + 7 keeps the difference
            // non-negative before % 7, because C# % keeps the sign of its left side. Example:
            // today Sunday (0) with Monday (1) as first day gives (0 - 1 + 7) % 7 = 6, so the week
            // starts six days earlier.
            DateTime week = today.AddDays(-(((int)today.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 7) % 7));
            DateTime year = new DateTime(today.Year, 1, 1);

            switch (period)
            {
                case StdExportedPeriod.AllData:
                    // The picker's own limits, cut to whole days, so the range can be shown in
                    // date pickers without falling outside what they accept.
                    from = DateTimePicker.MinimumDateTime.Date;
                    to = DateTimePicker.MaximumDateTime.Date;
                    break;
                case StdExportedPeriod.ThisYear:
                    from = year;
                    // One year on, less a day, is always December 31 of this year.
                    to = year.AddYears(1).AddDays(-1);
                    break;
                case StdExportedPeriod.ThisMonth:
                    from = month;
                    // The first of next month minus one day lands on this month's last day
                    // whatever its length, for example day 30 in a 30-day month and day 28 or 29
                    // in February.
                    to = month.AddMonths(1).AddDays(-1);
                    break;
                case StdExportedPeriod.ThisWeek:
                    from = week;
                    to = week.AddDays(6);
                    break;
                case StdExportedPeriod.LastYear:
                    from = year.AddYears(-1);
                    // From January 1 of last year to the day before this year's January 1, which
                    // is last year's December 31.
                    to = year.AddDays(-1);
                    break;
                case StdExportedPeriod.LastMonth:
                    from = month.AddMonths(-1);
                    // AddMonths(-1) crosses the year boundary on its own: in January this gives
                    // December 1 to December 31 of last year.
                    to = month.AddDays(-1);
                    break;
                case StdExportedPeriod.LastWeek:
                    // The seven days that end the day before this week's first day.
                    from = week.AddDays(-7);
                    to = week.AddDays(-1);
                    break;
                case StdExportedPeriod.Yesterday:
                    from = today.AddDays(-1);
                    to = today.AddDays(-1);
                    break;
                // Custom and any value not listed above.
                default:
                    from = today;
                    to = today;
                    break;
            }
        }

        /// <summary>
        /// Compares every stored property, including both dates, so two settings with the same
        /// period but computed on different days are not equal; TaskSelection goes through AreEqual
        /// instead of ==.
        /// </summary>
        public bool Equals(CvExportCls other)
        {
            return other != null
                && ExportedTasks == other.ExportedTasks
                && TaskSelection.AreEqual(other.TaskSelection)
                && ExportedWorkItems == other.ExportedWorkItems
                && ExportedPeriod == other.ExportedPeriod
                && TimePeriodFromEx == other.TimePeriodFromEx
                && TimePeriodToEx == other.TimePeriodToEx
                && ExportedDurationFmt == other.ExportedDurationFmt
                && ExportedOutputFmt == other.ExportedOutputFmt
                && FilterByInvoiced == other.FilterByInvoiced
                && ExportHeaderRow == other.ExportHeaderRow
                && ExportNumberOfSessions == other.ExportNumberOfSessions
                && ExportDescription == other.ExportDescription
                && ExportDuration == other.ExportDuration
                && ExportDurationQnt == other.ExportDurationQnt
                && ExportValue == other.ExportValue
                && ExportValueQnt == other.ExportValueQnt
                && ExportRate == other.ExportRate
                && ExportInvoiced == other.ExportInvoiced
                && ExportEvidence == other.ExportEvidence
                && ExportNickname == other.ExportNickname;
        }

        public object Clone()
        {
            var o = (CvExportCls)MemberwiseClone();
            // MemberwiseClone shares the array with the original, so a new array is made to keep
            // edits to one selection out of the other; a null selection stays null.
            o.TaskSelection = (DbIntWn[])TaskSelection?.Clone();
            return o;
        }

        /// <summary>
        /// Writes and reads each property under a fixed key name; the two methods must use the same
        /// keys.
        /// </summary>
        private sealed class PrivateSerializer : ICustomSerializer
        {
            /// <summary>
            /// These strings are the stored key names, so renaming one means values saved under the
            /// old name are no longer found, while the property names themselves are free to
            /// change.
            /// </summary>
            private const string STR_TASKS = "ExportedTasks";
            private const string STR_SELECTION = "TaskSelection";
            private const string STR_WORKITEMS = "ExportedWorkItems";
            private const string STR_PERIOD = "ExportedPeriod";
            private const string STR_FROM = "TimePeriodFromEx";
            private const string STR_TO = "TimePeriodToEx";
            private const string STR_DURATIONFMT = "ExportedDurationFmt";
            private const string STR_OUTPUTFMT = "ExportedOutputFmt";
            private const string STR_INVOICED = "FilterByInvoiced";
            private const string STR_HEADER = "ExportHeaderRow";
            private const string STR_SESSIONS = "ExportNumberOfSessions";
            private const string STR_DESCRIPTION = "ExportDescription";
            private const string STR_DURATION = "ExportDuration";
            private const string STR_DURATIONQNT = "ExportDurationQnt";
            private const string STR_VALUE = "ExportValue";
            private const string STR_VALUEQNT = "ExportValueQnt";
            private const string STR_RATE = "ExportRate";
            private const string STR_INVOICEDCLM = "ExportInvoiced";
            private const string STR_EVIDENCE = "ExportEvidence";
            private const string STR_NICKNAME = "ExportNickname";

            public void Serialize(ISerializationContext serialContext, object obj)
            {
                // The serializer hands over a plain object; it is taken as CvExportCls before its
                // properties are written.
                CvExportCls o = obj.Casted<CvExportCls>();
                serialContext.Serialize(STR_TASKS, o.ExportedTasks);
                serialContext.Serialize(STR_SELECTION, o.TaskSelection);
                serialContext.Serialize(STR_WORKITEMS, o.ExportedWorkItems);
                serialContext.Serialize(STR_PERIOD, o.ExportedPeriod);
                serialContext.Serialize(STR_FROM, o.TimePeriodFromEx);
                serialContext.Serialize(STR_TO, o.TimePeriodToEx);
                serialContext.Serialize(STR_DURATIONFMT, o.ExportedDurationFmt);
                serialContext.Serialize(STR_OUTPUTFMT, o.ExportedOutputFmt);
                serialContext.Serialize(STR_INVOICED, o.FilterByInvoiced);
                serialContext.Serialize(STR_HEADER, o.ExportHeaderRow);
                serialContext.Serialize(STR_SESSIONS, o.ExportNumberOfSessions);
                serialContext.Serialize(STR_DESCRIPTION, o.ExportDescription);
                serialContext.Serialize(STR_DURATION, o.ExportDuration);
                serialContext.Serialize(STR_DURATIONQNT, o.ExportDurationQnt);
                serialContext.Serialize(STR_VALUE, o.ExportValue);
                serialContext.Serialize(STR_VALUEQNT, o.ExportValueQnt);
                serialContext.Serialize(STR_RATE, o.ExportRate);
                serialContext.Serialize(STR_INVOICEDCLM, o.ExportInvoiced);
                serialContext.Serialize(STR_EVIDENCE, o.ExportEvidence);
                serialContext.Serialize(STR_NICKNAME, o.ExportNickname);
            }

            public object Deserialize(IDeserializationContext deserialContext)
            {
                // The object initializer runs the constructor first, which computes this month's
                // dates, and then every property is replaced with the stored value, so the stored
                // dates win over the computed ones.
                return new CvExportCls
                {
                    ExportedTasks = deserialContext.Deserialize<StxExportedTasks>(STR_TASKS),
                    TaskSelection = deserialContext.Deserialize<DbIntWn[]>(STR_SELECTION),
                    ExportedWorkItems = deserialContext.Deserialize<StxExportedWorkItems>(STR_WORKITEMS),
                    ExportedPeriod = deserialContext.Deserialize<StdExportedPeriod>(STR_PERIOD),
                    TimePeriodFromEx = deserialContext.Deserialize<DbDateWn>(STR_FROM),
                    TimePeriodToEx = deserialContext.Deserialize<DbDateWn>(STR_TO),
                    ExportedDurationFmt = deserialContext.Deserialize<StxExportedDurationFormatting>(STR_DURATIONFMT),
                    ExportedOutputFmt = deserialContext.Deserialize<StxExportedOutputFormatting>(STR_OUTPUTFMT),
                    FilterByInvoiced = deserialContext.Deserialize<FilterByInvoiced>(STR_INVOICED),
                    ExportHeaderRow = deserialContext.Deserialize<bool>(STR_HEADER),
                    ExportNumberOfSessions = deserialContext.Deserialize<bool>(STR_SESSIONS),
                    ExportDescription = deserialContext.Deserialize<bool>(STR_DESCRIPTION),
                    ExportDuration = deserialContext.Deserialize<bool>(STR_DURATION),
                    ExportDurationQnt = deserialContext.Deserialize<bool>(STR_DURATIONQNT),
                    ExportValue = deserialContext.Deserialize<bool>(STR_VALUE),
                    ExportValueQnt = deserialContext.Deserialize<bool>(STR_VALUEQNT),
                    ExportRate = deserialContext.Deserialize<bool>(STR_RATE),
                    ExportInvoiced = deserialContext.Deserialize<bool>(STR_INVOICEDCLM),
                    ExportEvidence = deserialContext.Deserialize<bool>(STR_EVIDENCE),
                    ExportNickname = deserialContext.Deserialize<bool>(STR_NICKNAME),
                };
            }
        }
    }
}
