/*
 * Builds a SQL N'...' literal from a filter value. A preset name becomes the date it computes,
 * text that parses as a date becomes an ISO date-time, and anything else is quoted as text.
 * GetDateFilterValues lists the preset names that can be offered for picking.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using NavSmartLib.Shared.Helpers.Contracts;

namespace NavSmartLib.Shared.Helpers
{
    /// <summary>
    /// Presets that stand for a day counted from today; other values are dates in the current or
    /// the invariant culture. A value that is neither stays text.
    /// </summary>
    public class DateFilterHelper : IDateFilterHelper
    {
        private static readonly Dictionary<string, Func<DateTime>> Presets = new Dictionary<string, Func<DateTime>>(StringComparer.OrdinalIgnoreCase)
        {
            { "@Today", () => DateTime.Today },
            { "@Yesterday", () => DateTime.Today.AddDays(-1) },
            { "@FirstDayOfMonth", () => new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1) },
            { "@FirstDayOfYear", () => new DateTime(DateTime.Today.Year, 1, 1) }
        };

        public List<string> GetDateFilterValues()
        {
            return new List<string>(Presets.Keys);
        }

        public string GetParameterSqlValues(string value)
        {
            // Null becomes empty text, which matches no preset or date and is returned as N''.
            var text = value?.Trim() ?? string.Empty;
            if (Presets.TryGetValue(text, out var preset))
                return Literal(preset());

            // The current culture is tried before the invariant one.
            return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out var date)
                   || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                ? Literal(date)
                : "N'" + text.Replace("'", "''") + "'";
        }

        /// <summary>
        /// The ISO form with a T does not depend on the server's language or date-format setting.
        /// </summary>
        private static string Literal(DateTime date) => "N'" + date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "'";
    }
}
