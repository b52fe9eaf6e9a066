// Stand-in for DevExpress Blazor's pivot grid data side: the fields a DxPivotGrid groups and sums by,
// the grouping itself, and DxPivotGridDataProvider, which hands one data set to a pivot grid and a
// chart so that the chart plots the grid's summaries.
using System.Collections;
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
    public class DxPivotGridField : DxPart
    {
        [Parameter] public string Field { get; set; }
        [Parameter] public string Caption { get; set; }
        [Parameter] public PivotGridFieldArea Area { get; set; }
        /// <summary>Null keeps the order the values come in.</summary>
        [Parameter] public PivotGridSortOrder? SortOrder { get; set; }
        [Parameter] public PivotGridGroupInterval GroupInterval { get; set; }
        [Parameter] public PivotGridSummaryType SummaryType { get; set; }
        [Parameter] public RenderFragment<object> HeaderTemplate { get; set; }
        [Parameter] public RenderFragment<object> DataTemplate { get; set; }

        internal string Title => Caption ?? Field;

        /// <summary>The row's value of this field, grouped by the date interval.</summary>
        internal object GroupValue(object row)
        {
            var value = DxData.Get(row, Field);
            if (GroupInterval == PivotGridGroupInterval.Default) return value;
            if (value is string text && DateTime.TryParse(text, out var parsed)) value = parsed;
            if (value is not DateTime date) return value;
            return GroupInterval switch
            {
                PivotGridGroupInterval.DateYear => date.Year,
                PivotGridGroupInterval.DateQuarter => (date.Month + 2) / 3,
                PivotGridGroupInterval.DateMonth => date.Month,
                _ => date.Date
            };
        }

        internal object Summary(IEnumerable<object> rows)
        {
            var values = rows.Select(row => DxData.Get(row, Field)).Where(v => v != null).ToList();
            if (SummaryType == PivotGridSummaryType.Count) return values.Count;
            var numbers = values.Select(DxData.Number).OfType<double>().ToList();
            if (numbers.Count == 0) return null;
            return SummaryType switch
            {
                PivotGridSummaryType.Average => numbers.Average(),
                PivotGridSummaryType.Min => numbers.Min(),
                PivotGridSummaryType.Max => numbers.Max(),
                _ => numbers.Sum()
            };
        }
    }

    /// <summary>Rows grouped by the row fields and by the column fields, with each data field summarised per cell.</summary>
    internal class PivotLayout
    {
        public readonly List<DxPivotGridField> Rows, Columns, Data;
        public readonly List<object[]> RowKeys, ColumnKeys;
        private readonly Dictionary<(object[], object[]), List<object>> cells = new(new CellKeys());

        public PivotLayout(IEnumerable data, IEnumerable<DxPivotGridField> fields)
        {
            Rows = fields.Where(f => f.Area == PivotGridFieldArea.Row).ToList();
            Columns = fields.Where(f => f.Area == PivotGridFieldArea.Column).ToList();
            Data = fields.Where(f => f.Area == PivotGridFieldArea.Data).ToList();
            foreach (var row in data?.Cast<object>() ?? Enumerable.Empty<object>())
            {
                var key = (Rows.Select(f => f.GroupValue(row)).ToArray(), Columns.Select(f => f.GroupValue(row)).ToArray());
                if (!cells.TryGetValue(key, out var list)) cells[key] = list = new List<object>();
                list.Add(row);
            }
            RowKeys = Sorted(cells.Keys.Select(k => k.Item1), Rows);
            ColumnKeys = Sorted(cells.Keys.Select(k => k.Item2), Columns);
        }

        public object Cell(object[] rowKey, object[] columnKey, DxPivotGridField field) =>
            cells.TryGetValue((rowKey, columnKey), out var rows) ? field.Summary(rows) : null;

        private static List<object[]> Sorted(IEnumerable<object[]> keys, List<DxPivotGridField> fields)
        {
            return keys.Distinct(new CellKeys()).OrderBy(k => k, Comparer<object[]>.Create((a, b) =>
            {
                for (var i = 0; i < fields.Count; i++)
                {
                    // Any SortOrder that is set orders keys ascending here, Descending included,
                    // whereas DevExpress reverses the order for Descending; later fields only
                    // break ties between earlier ones.
                    var order = fields[i].SortOrder == null ? 0 : DxData.Compare(a[i], b[i]);
                    if (order != 0) return order;
                }
                return 0;
            })).ToList();
        }

        private class CellKeys : IEqualityComparer<(object[], object[])>, IEqualityComparer<object[]>
        {
            private static readonly IEqualityComparer Items = StructuralComparisons.StructuralEqualityComparer;
            public bool Equals(object[] a, object[] b) => Items.Equals(a, b);
            public int GetHashCode(object[] key) => Items.GetHashCode(key);
            public bool Equals((object[], object[]) a, (object[], object[]) b) => Equals(a.Item1, b.Item1) && Equals(a.Item2, b.Item2);
            public int GetHashCode((object[], object[]) key) => HashCode.Combine(GetHashCode(key.Item1), GetHashCode(key.Item2));
        }
    }

    /// <summary>A view of a provider's data that tells when it changes (the data arrived, the grid's fields registered).</summary>
    internal interface IProviderView
    {
        event Action Changed;
        void SetFields(IEnumerable<DxPivotGridField> fields);
    }

    /// <summary>Keeps a component's handler on the Changed event of the provider view handed to it as Data, if any.</summary>
    internal sealed class ProviderViewSubscription(Action changed) : IDisposable
    {
        public IProviderView View { get; private set; }

        public void Follow(object data)
        {
            if (ReferenceEquals(View, data as IProviderView)) return;
            Dispose();
            View = data as IProviderView;
            if (View != null) View.Changed += changed;
        }

        public void Dispose()
        {
            if (View != null) View.Changed -= changed;
        }
    }

    public class DxPivotGridDataProvider<T>
    {
        private readonly Task<List<T>> data;
        private List<DxPivotGridField> fields = new();
        private event Action Changed;

        private DxPivotGridDataProvider(Task<List<T>> data)
        {
            this.data = data;
            data.ContinueWith(_ => Changed?.Invoke(), TaskScheduler.Default);
        }

        public static DxPivotGridDataProvider<T> Create(Task<List<T>> data) => new(data);

        private IEnumerable<T> Items => data.IsCompletedSuccessfully ? data.Result : Enumerable.Empty<T>();

        /// <summary>The rows, for a DxPivotGrid whose fields then shape ChartDataSource.</summary>
        public IEnumerable<T> PivotGridDataSource => new View<T>(this, () => Items);

        /// <summary>One item per pivot cell: series = column group, argument = row group, pane = data field.</summary>
        public IEnumerable<IChartDataItem> ChartDataSource => new View<IChartDataItem>(this, ChartItems);

        private IEnumerable<IChartDataItem> ChartItems()
        {
            var pivot = new PivotLayout(Items, fields);
            foreach (var rowKey in pivot.RowKeys)
            foreach (var columnKey in pivot.ColumnKeys)
            foreach (var field in pivot.Data)
                yield return new ChartItem(columnKey.Length == 0 ? field.Title : string.Join(" | ", columnKey),
                    string.Join(" | ", rowKey), pivot.Cell(rowKey, columnKey, field), field.Title);
        }

        private record ChartItem(string SeriesName, string Argument, object Value, string ValueFieldName) : IChartDataItem;

        private class View<TItem>(DxPivotGridDataProvider<T> owner, Func<IEnumerable<TItem>> items) : IEnumerable<TItem>, IProviderView
        {
            public event Action Changed { add => owner.Changed += value; remove => owner.Changed -= value; }

            public void SetFields(IEnumerable<DxPivotGridField> fields)
            {
                owner.fields = fields.ToList();
                owner.Changed?.Invoke();
            }

            public IEnumerator<TItem> GetEnumerator() => items().GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}
