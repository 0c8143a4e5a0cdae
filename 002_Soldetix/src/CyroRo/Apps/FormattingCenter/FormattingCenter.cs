using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Db.Types;

using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;

namespace CyroRo.Apps.FormattingCenter
{
    /// <summary>
    /// Dates and times in the culture chosen for dates (ConfigProxy.General.Regional.
    /// DateTimeFormatter); an empty choice means the current culture.
    /// </summary>
    public static class Date
    {
        public static IFormatProvider GetFormatProvider()
        {
            return GetCulture(ConfigProxy.General.Regional.DateTimeFormatter);
        }

        /// <summary>
        /// Short date and long time; a null time gives an empty string.
        /// </summary>
        public static string Format(DbTimeWn time)
        {
            return time.IsNotNull ? time.ValueNative.ToString("G", GetFormatProvider()) : string.Empty;
        }

        internal static CultureInfo GetCulture(string cultureName)
        {
            return cultureName.IsRegular() ? CultureInfo.GetCultureInfo(cultureName) : CultureInfo.CurrentCulture;
        }
    }

    /// <summary>
    /// Amounts with two decimals in the culture chosen for currencies
    /// (ConfigProxy.General.Regional.CurrencyFormatter); an empty choice means the current culture.
    /// </summary>
    public static class Currency
    {
        public static IFormatProvider GetFormatProvider()
        {
            return Date.GetCulture(ConfigProxy.General.Regional.CurrencyFormatter);
        }

        /// <summary>
        /// A null amount gives an empty string.
        /// </summary>
        public static string ToString(DbDecimalWn amount)
        {
            return amount.IsNotNull ? amount.ValueNative.ToString("N2", GetFormatProvider()) : string.Empty;
        }

        /// <summary>
        /// Empty text is a valid null amount; other text must be a number in the currency culture.
        /// </summary>
        public static bool Parse(string text, out DbDecimalWn amount)
        {
            decimal value;
            amount = DbDecimalWn.Null;
            if (!text.IsRegular())
                return true;
            if (!decimal.TryParse(text, NumberStyles.Currency, GetFormatProvider(), out value))
                return false;
            amount = value;
            return true;
        }
    }

    /// <summary>
    /// Durations as hours:minutes[:seconds], optionally preceded by whole days ("2d 1:30"); each
    /// place has its own CvDurationFmt in ConfigProxy.General.Fmt.
    /// </summary>
    public static class Duration
    {
        private const string DaySuffix = "d ";

        public static string FormatDefault(TimeSpan duration)
        {
            return Format(duration, CvDurationFmt.Default);
        }

        public static string FormatForTasksAndStatistics(TimeSpan duration)
        {
            return Format(duration, ConfigProxy.General.Fmt.FmtDurationTasks);
        }

        public static string FormatForWorkItems(TimeSpan duration)
        {
            return Format(duration, ConfigProxy.General.Fmt.FmtDurationWorkItems);
        }

        public static string FormatForWorkItemsPanel(TimeSpan duration)
        {
            return Format(duration, ConfigProxy.General.Fmt.FmtDurationWorkItemsPanel);
        }

        public static string FormatForWorkItemsStatusBar(TimeSpan duration)
        {
            return Format(duration, ConfigProxy.General.Fmt.FmtDurationWorkItemsSts);
        }

        public static string FormatForTaskbar(TimeSpan duration)
        {
            return Format(duration, ConfigProxy.General.Fmt.FmtDurationTaskbar);
        }

        public static string FormatForExport(TimeSpan duration)
        {
            return Format(duration, ConfigProxy.General.Fmt.FmtDurationExport);
        }

        /// <summary>
        /// Seconds that are not shown are dropped, not rounded, so a running timer shows a minute
        /// only once it is complete.
        /// </summary>
        internal static string Format(TimeSpan duration, CvDurationFmt fmt)
        {
            string sign = duration < TimeSpan.Zero ? "-" : string.Empty;
            long seconds = (long)duration.Duration().TotalSeconds;
            string days = string.Empty;

            if (fmt.UseDays)
            {
                long dayLength = (long)(CvDurationFmt.MakeSafeLength(fmt.DayLength) * 3600);
                if (seconds >= dayLength)
                {
                    days = (seconds / dayLength).ToString(CultureInfo.InvariantCulture) + DaySuffix;
                    seconds %= dayLength;
                }
            }

            string time = string.Format(CultureInfo.InvariantCulture, "{0}:{1:00}", seconds / 3600, seconds / 60 % 60);
            if (fmt.UseSeconds)
                time += string.Format(CultureInfo.InvariantCulture, ":{0:00}", seconds % 60);

            return sign + days + time;
        }
    }

    public static class DurationAndValue
    {
        /// <summary>
        /// The duration, followed by its value when showValue is set and the value is not null.
        /// </summary>
        public static string Format(DurationValue durationValue, CvDurationFmt fmt, bool showValue)
        {
            string text = Duration.Format(durationValue.Duration, fmt);
            if (showValue && durationValue.Value.IsNotNull)
                text += " / " + Currency.ToString(durationValue.Value);
            return text;
        }
    }

    /// <summary>
    /// The time of day with seconds, in the culture chosen for dates.
    /// </summary>
    public static class CurrentTime
    {
        public static string Format(DateTime time)
        {
            return time.ToString("T", Date.GetFormatProvider());
        }
    }

    public static class Calendar
    {
        public static int GetDaysInMonth(int year, int month)
        {
            return DateTime.DaysInMonth(year, month);
        }
    }

    public static class Adapter
    {
        private static readonly ConditionalWeakTable<DateTimePicker, StrongBox<bool>> monoCheckBoxes = new ConditionalWeakTable<DateTimePicker, StrongBox<bool>>();

        /// <summary>
        /// Shows the pickers' dates in the short date pattern of the culture chosen for dates.
        /// </summary>
        public static void InitializeDateTimePickers(params DateTimePicker[] pickers)
        {
            string pattern = DateTimeFormatInfo.GetInstance(Date.GetFormatProvider()).ShortDatePattern;
            foreach (DateTimePicker picker in pickers)
            {
                picker.Format = DateTimePickerFormat.Custom;
                picker.CustomFormat = pattern;
                if (picker.ShowCheckBox && Type.GetType("Mono.Runtime") != null)
                    monoCheckBoxes.GetValue(picker, WatchCheckBox);
            }
        }

        /// <summary>
        /// Windows raises a picker's ValueChanged when its check box is toggled; Mono only redraws
        /// the date, so the toggle is caught there and raised as Windows raises it.
        /// </summary>
        private static StrongBox<bool> WatchCheckBox(DateTimePicker picker)
        {
            var isChecked = new StrongBox<bool>(picker.Checked);
            MethodInfo onValueChanged = typeof(DateTimePicker).GetMethod("OnValueChanged", BindingFlags.Instance | BindingFlags.NonPublic);
            picker.Invalidated += (sender, e) =>
            {
                if (picker.Checked == isChecked.Value)
                    return;
                isChecked.Value = picker.Checked;
                onValueChanged.Invoke(picker, new object[] { EventArgs.Empty });
            };
            return isChecked;
        }
    }
}
