/*
 * Converts between DateTime values and millisecond counts since the Unix epoch, and tests whether
 * a moment falls on today's local date.
 */
using System;

namespace Zalrevik
{
    public static class DateUtils
    {
        /// <summary>
        /// The Kind is Unspecified. DateTime subtraction ignores Kind, so GetTimeMillis treats a
        /// local DateTime's clock reading as if it were UTC.
        /// </summary>
        private static readonly DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0);

        public static long CurrentTimeMillis()
        {
            // The cast to long drops fractional milliseconds.
            return (long)(DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
        }

        public static long GetTimeMillis(DateTime dateTime)
        {
            return (long)(dateTime - Jan1st1970).TotalMilliseconds;
        }

        public static DateTime FromTimeMillis(long timeMillis)
        {
            // Example: 1000 ms adds 1000 × 10000 = 10,000,000 ticks, giving 00:00:01 UTC on the
            // epoch day.
            return new DateTime(Jan1st1970.Ticks + timeMillis * TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
        }

        /// <summary>
        /// The timestamp is read as UTC and turned into local time before it is compared with local
        /// today.
        /// </summary>
        public static bool IsToday(long timestamp)
        {
            return IsToday(FromTimeMillis(timestamp).ToLocalTime());
        }

        public static bool IsToday(DateTime paramDateTime)
        {
            DateTime dateTime = DateTime.Now;
            // Only the year, month and day fields are compared, ignoring Kind, so a UTC value
            // passed in directly is judged by its UTC date.
            return paramDateTime.Year == dateTime.Year
                && paramDateTime.Month == dateTime.Month
                && paramDateTime.Day == dateTime.Day;
        }

        public static DateTime AddTimePart(DateTime datePart, string timePart, string timePartFormat)
        {
            // Example: timePart "08:30" with format "HH:mm" gives the date part's day at 08:30;
            // the date part's own time of day is discarded.
            return DateTime.ParseExact(string.Format("{0:yyyy-MM-dd} {1}", datePart, timePart), "yyyy-MM-dd " + timePartFormat, null);
        }
    }
}
