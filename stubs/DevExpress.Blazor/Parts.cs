// Stand-in plumbing for the DevExpress Blazor components: reading a row's field, formatting, and the
// registration of child parts (grid columns, tabs, pivot fields, chart series) with the component
// that draws them.
using System.Globalization;
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
    internal static class DxData
    {
        /// <summary>A row's field: a dictionary entry (ExpandoObject rows) or a property; the row itself without a field name.</summary>
        public static object Get(object row, string field) =>
            row == null || string.IsNullOrEmpty(field) ? row
            : row is IDictionary<string, object> d ? (d.TryGetValue(field, out var v) ? v : null)
            : row.GetType().GetProperty(field)?.GetValue(row);

        /// <summary>Formats with a composite format ("{0:N2}") or a plain one ("D", "N2").</summary>
        public static string Format(object value, string format) =>
            value == null ? null
            : string.IsNullOrEmpty(format) ? value.ToString()
            : format.Contains('{') ? string.Format(format, value)
            : value is IFormattable f ? f.ToString(format, CultureInfo.CurrentCulture) : value.ToString();

        public static int Compare(object a, object b) =>
            a is IComparable c && b != null && a.GetType() == b.GetType() ? c.CompareTo(b)
            : string.Compare(a?.ToString(), b?.ToString(), StringComparison.CurrentCulture);

        public static double? Number(object value) =>
            value is IConvertible c and not string ? c.ToDouble(CultureInfo.InvariantCulture)
            : double.TryParse(value?.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : null;

        public static string Size(string prefix, SizeMode? size) =>
            size switch { SizeMode.Small => prefix + "-sm", SizeMode.Large => prefix + "-lg", _ => null };
    }

    /// <summary>A component that draws the parts registered in it, in their order.</summary>
    internal interface IPartOwner
    {
        List<DxPart> Parts { get; }
        void Refresh();
    }

    /// <summary>A part that renders nothing itself and registers with the component around it.</summary>
    public abstract class DxPart : ComponentBase, IDisposable
    {
        [CascadingParameter] internal IPartOwner Owner { get; set; }

        protected override void OnInitialized()
        {
            Owner?.Parts.Add(this);
            Owner?.Refresh();
        }

        public void Dispose() => Owner?.Parts.Remove(this);
    }
}
