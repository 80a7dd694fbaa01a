/*
 * Converts between DateTime values and millisecond counts since the Unix epoch, and checks or
 * builds calendar dates. CurrentTimeMillis measures from UtcNow, FromTimeMillis returns a UTC
 * DateTime, and IsToday compares against the local date.
 */
using System;
using Object = System.Object;

namespace Mmo
{
    public static class DateUtils
    {
        private static readonly DateTime Jan1st1970 = new DateTime(1970, 1, 1);

        public static long CurrentTimeMillis()
        {
            return (long) (DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
        }

        public static long GetTimeMillis(DateTime dateTime)
        {
            // The epoch field has an unspecified kind, so the result is dateTime's own clock
            // reading minus the epoch, with no time-zone conversion: the epoch plus eight hours
            // gives 28800000.
            return (long) (dateTime - Jan1st1970).TotalMilliseconds;
        }


        public static DateTime FromTimeMillis(long timeMillis)
        {
            // Works in ticks, and 1 ms is 10,000 ticks, so 1500 gives the epoch plus 1.5 seconds,
            // marked as UTC.
            return new DateTime(Jan1st1970.Ticks + timeMillis * TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
        }

        /// <summary>
        /// 是否今天
        /// </summary>
        public static bool IsToday(long timestamp)
        {
            // Converts the UTC time to local time before comparing with the local date.
            return IsToday(FromTimeMillis(timestamp).ToLocalTime());
        }

        /// <summary>
        /// 是否今天
        /// </summary>
        public static bool IsToday(DateTime paramDateTime)
        {
            // Only year, month and day are compared, against the local clock, so the argument
            // should be local time, as the long overload ensures.
            var today = DateTime.Now;
            return paramDateTime.Year == today.Year
                   && paramDateTime.Month == today.Month
                   && paramDateTime.Day == today.Day;
        }

        public static DateTime AddTimePart(this DateTime datePart, string timePart, string timePartFormat = "HH:mm")
        {
            // Formats the date as yyyy-MM-dd, appends the time text after a space, and parses the
            // result with the matching pattern; "09:30" gives that day at 09:30. Text that does
            // not match timePartFormat throws FormatException.
            return DateTime.ParseExact(string.Format("{0:yyyy-MM-dd} {1}", datePart, timePart),
                "yyyy-MM-dd " + timePartFormat, null);
        }
    }
}
