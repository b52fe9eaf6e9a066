/*
 * Reads one query-string parameter from the current navigation URI and converts it to int, int? or
 * string; any other type argument always yields defaultValue.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;
using System.Collections.Generic;

namespace TelleRel.Common.Extensions
{
    public static class NavigationManagerExtensions
    {
        public static T GetQueryString<T>(this NavigationManager navManager, string key, T defaultValue = default)
        {
            var uri = navManager.ToAbsoluteUri(navManager.Uri);

            Dictionary<string, StringValues> queryStrings = QueryHelpers.ParseQuery(uri.Query);
            queryStrings.TryGetValue(key, out StringValues valueFromQueryString);

            // A missing key, or a value that does not parse as an int, falls through to
            // defaultValue; for "?id=5", GetQueryString<int>("id") returns 5.
            if ((typeof(T) == typeof(int) || typeof(T) == typeof(int?)) &&
                    int.TryParse((string)valueFromQueryString, out int valueAsInt))
            {
                return (T)(object)valueAsInt;
            }

            if (typeof(T) == typeof(string))
            {
                // For strings, a missing key gives an empty string, not defaultValue.
                return (T)(object)valueFromQueryString.ToString();
            }

            return defaultValue;
        }
    }
}
