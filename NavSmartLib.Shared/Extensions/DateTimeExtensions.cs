using System;

namespace NavSmartLib.Shared.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>Seconds since 1970-01-01 UTC; a local or unspecified time is taken as local.</summary>
        public static long ToUnixEpoch(this DateTime date)
        {
            return new DateTimeOffset(date.Kind == DateTimeKind.Utc ? date : DateTime.SpecifyKind(date, DateTimeKind.Local)).ToUnixTimeSeconds();
        }
    }
}
