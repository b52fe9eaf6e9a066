using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NavSmartLib.Shared.Models;
using NavSmartLib.Shared.Models.WrapperModels;

namespace NavSmartLib.Shared.Extensions
{
    public static class EnumerableExtensions
    {
        public static bool In<T>(this T value, params T[] values)
        {
            return values != null && values.Contains(value);
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        /// <summary>
        /// The items meeting every filter. A filter compares the text of the property its Field
        /// names (any case; the item itself when Field is blank) with its Value, ignoring case:
        /// Equal, NotEqual, Contains or StartsWith.
        /// </summary>
        public static IEnumerable<T> Filter<T>(this IEnumerable<T> source, List<Filter> filters)
        {
            if (filters.IsNullOrEmpty()) return source;

            foreach (var filter in filters)
            {
                var property = string.IsNullOrWhiteSpace(filter.Field) ? null
                    : typeof(T).GetProperty(filter.Field, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)
                      ?? throw new ArgumentException($"No field named {filter.Field}.");
                var value = filter.Value ?? string.Empty;
                Func<string, bool> match = (filter.Operand ?? "Equal").ToLowerInvariant() switch
                {
                    "equal" => text => string.Equals(text, value, StringComparison.OrdinalIgnoreCase),
                    "notequal" => text => !string.Equals(text, value, StringComparison.OrdinalIgnoreCase),
                    "contains" => text => text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0,
                    "startswith" => text => text.StartsWith(value, StringComparison.OrdinalIgnoreCase),
                    _ => throw new ArgumentException($"No filter operand named {filter.Operand}.")
                };
                source = source.Where(item => match(Convert.ToString(property == null ? item : property.GetValue(item)) ?? string.Empty));
            }

            return source;
        }

        /// <summary>The items where the text of one of the named properties contains text, ignoring case.</summary>
        public static IEnumerable<T> Search<T>(this IEnumerable<T> source, List<string> fields, string text)
        {
            var properties = fields.Select(f => typeof(T).GetProperty(f, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase))
                .Where(p => p != null).ToList();
            return source.Where(item => properties.Any(p =>
                (Convert.ToString(p.GetValue(item)) ?? string.Empty).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0));
        }

        /// <summary>A deep copy (through JSON), so changing its items leaves the list's own; null stays null.</summary>
        public static List<T> Clone<T>(this List<T> source)
        {
            return source?.ToJson().FromJson<List<T>>();
        }

        /// <summary>Sorted by a comma list of property names, each optionally followed by "desc".</summary>
        public static IEnumerable<T> Sort<T>(this IEnumerable<T> source, string sort)
        {
            if (string.IsNullOrWhiteSpace(sort)) return source;

            IOrderedEnumerable<T> sorted = null;
            foreach (var part in sort.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var words = part.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                var property = typeof(T).GetProperty(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)
                               ?? throw new ArgumentException($"No field named {words[0]}.");
                var descending = words.Length > 1 && words[1].Equals("desc", StringComparison.OrdinalIgnoreCase);
                Func<T, object> key = item => property.GetValue(item);
                sorted = sorted == null
                    ? (descending ? source.OrderByDescending(key) : source.OrderBy(key))
                    : (descending ? sorted.ThenByDescending(key) : sorted.ThenBy(key));
            }

            return sorted;
        }

        /// <summary>Page `page` (1-based) of `pageSize` items; page or size 0 gives all items as one page.</summary>
        public static PaginatedList<T> Paginate<T>(this IEnumerable<T> source, int page, int pageSize)
        {
            var items = source.ToList();
            if (page <= 0 || pageSize <= 0)
                return new PaginatedList<T>(items, items.Count, 1, items.Count);

            return new PaginatedList<T>(items.Skip((page - 1) * pageSize).Take(pageSize).ToList(), items.Count, page, pageSize);
        }
    }
}
