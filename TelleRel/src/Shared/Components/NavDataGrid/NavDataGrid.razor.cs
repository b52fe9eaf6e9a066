/*
 * Wraps a DevExpress DxDataGrid over an in-memory Items list and adds text search and single-field
 * sorting, both done in memory. Child NavDataGridColumn components register through AddColumn. It
 * records each one and, for sortable columns, adds ascending and descending entries to
 * SortableColumns. GetDataSource rebuilds the filtered and sorted list from Items,
 * CurrentSearchText and CurrentSortingColumn on every call. The search and sort handlers only
 * store that state and request a rerender. CssClass, FilteringEnabled and SortingEnabled each
 * recompute the whole list through GetDataSource.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;

namespace TelleRel.Shared.Components.NavDataGrid
{
  public partial class NavDataGrid<TItem> : ComponentBase, IDisposable
  {

    [Parameter]
    public IReadOnlyList<TItem>? Items { get; set; }

    [Parameter]
    public HeaderSizeMode HeaderSizeMode { get; set; } = HeaderSizeMode.Small;

    [Parameter]
    public int PageSize { get; set; } = 12;

    [Parameter]
    public bool AllowFiltering { get; set; } = true;

    [Parameter]
    public bool AllowSorting { get; set; } = true;

    [Parameter]
    public RenderFragment? Columns { get; set; }

    protected List<NavDataGridColumn<TItem>> GridColumns = new();
    protected List<NavDataGridSortColumn> SortableColumns = new();
    protected DevExpress.Blazor.DxDataGrid<TItem>? GridRef;
    protected NavDataGridSortColumn? CurrentSortingColumn;
    protected string? CurrentSearchText;

    [Parameter]
    public string? HeaderText { get; set; } = default;

    private string? _emptyText;

    [Parameter]
    public string? EmptyText
    {
      // An unset or whitespace value falls back to the localized "NavDataGrid.EmptyText" entry.
      get { return string.IsNullOrWhiteSpace(_emptyText) ? L["NavDataGrid.EmptyText"] : _emptyText; }
      set { _emptyText = value; }
    }

    [Inject]
    public INavLocalizer L { get; set; }

    private string CssClass
    {
      // The grid is hidden with "d-none" whenever the current search and sort leave no rows.
      get { return GetDataSource().IsNullOrEmpty() ? "d-none" : string.Empty; }
    }

    private bool FilteringEnabled
    {
      // Filtering stays enabled while a search is active even if it matches nothing, so the search
      // text can still be changed.
      get { return !GetDataSource().IsNullOrEmpty() || !string.IsNullOrWhiteSpace(CurrentSearchText); }
    }

    private bool SortingEnabled
    {
      get { return !GetDataSource().IsNullOrEmpty(); }
    }

    private List<TItem> GetDataSource()
    {
      // Null Items yields an empty list rather than null, so callers can test emptiness directly.
      if (Items == null)
        return Enumerable.Empty<TItem>().ToList();
      List<TItem> dataSource = new(Items);
      if (!string.IsNullOrWhiteSpace(CurrentSearchText))
      {
        // Only fields of columns marked Filterable take part in the search.
        List<string> searchFields = GridColumns.FindAll(p => p.Filterable).Select(s => s.Field).ToList();
        dataSource = dataSource.Search(searchFields, CurrentSearchText).ToList();
      }
      if (CurrentSortingColumn == null)
        return dataSource;
      // The sort key is read by reflection from the property named by Field on each item's runtime
      // type. If that property is absent, every key is null and the stable OrderBy keeps the
      // searched order.
      dataSource = CurrentSortingColumn.SortDirection switch
      {
        NavDataGridSortDirection.Ascending => dataSource.OrderBy(o => o.GetType().GetProperty(CurrentSortingColumn.Field)?.GetValue(o)).ToList(),
        NavDataGridSortDirection.Descending => dataSource.OrderByDescending(o => o.GetType().GetProperty(CurrentSortingColumn.Field)?.GetValue(o)).ToList(),
        _ => dataSource
      };
      return dataSource;
    }

    public void AddColumn(NavDataGridColumn<TItem> column)
    {
      GridColumns.Add(column);
      if (column.Sortable)
      {
        // Each sortable column adds two choices; a column captioned "Name" gives "Name - " plus
        // the localized Ascending text, and "Name - " plus the localized Descending text.
        SortableColumns.Add(new NavDataGridSortColumn { Field = column.Field, Caption = column.Caption + " - " + L["Common.Ascending"], SortDirection = NavDataGridSortDirection.Ascending });
        SortableColumns.Add(new NavDataGridSortColumn { Field = column.Field, Caption = column.Caption + " - " + L["Common.Descending"], SortDirection = NavDataGridSortDirection.Descending });
      }
      StateHasChanged();
    }

    public void RemoveColumn(NavDataGridColumn<TItem> column)
    {
      // A removed column no longer adds its field to the search; its entries in SortableColumns
      // stay in place.
      GridColumns.Remove(column);
    }

    public async Task Refresh()
    {
      await GridRef.Refresh();
    }

    private void OnSearchTextChanged(string searchText)
    {
      // The search is cleared first, so short input leaves no search active. For example, " ab "
      // trims to length 2 and clears the search, while " abc " becomes "abc".
      CurrentSearchText = null;
      var preparedText = searchText.Trim();
      if (preparedText.Length < 3)
        return;
      CurrentSearchText = preparedText;
      StateHasChanged();
    }

    private void OnSortingColumnChanged(NavDataGridSortColumn column)
    {
      CurrentSortingColumn = column;
      StateHasChanged();
    }

    protected virtual void Dispose(bool disposing)
    {
      // The grid reference is disposed only on an explicit Dispose, and a null GridRef is skipped.
      if (disposing)
        ((IDisposable?)GridRef)?.Dispose();
    }

    public void Dispose()
    {
      Dispose(disposing: true);
      GC.SuppressFinalize(this);
    }
  }
}
