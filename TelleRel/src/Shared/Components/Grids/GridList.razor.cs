/*
 * Backs a DevExpress grid that filters and sorts any list of objects by reading, through
 * reflection, the properties named by its columns. Each time parameters are set, the incoming
 * DataSource is copied into ReportList and AllReportList. Any remembered search text or chosen
 * sort order is then applied again, and the sort choices for each sortable column are built.
 * Searching scans AllReportList, writes the matches back into DataSource and reorders them by the
 * selected sort item. The row buttons pass the clicked row object up to callbacks supplied by the
 * parent.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using PelveTixLib.Shared.Extensions;
using PelveTixLib.Shared.Localization;
using PelveTixLib.Shared.Models.DTOs;
using PelveTixLib.Shared.Models.DTOs.WebReports;
using TelleRel.Shared.Components.Grids.Models;
using TelleRel.Shared.Components.Popups.InfoModal;

namespace TelleRel.Shared.Components.Grids;

public partial class GridList : ComponentBase
{
    protected List<object> ReportList;
    /// <summary>
    /// AllReportList keeps the full unfiltered list, so each search starts from it rather than from
    /// the previous results.
    /// </summary>
    protected List<object> AllReportList;

    private string _header = string.Empty;
    /// <summary>
    /// Entries are added across repeated parameter sets, so they are matched by display text to
    /// avoid duplicates.
    /// </summary>
    protected List<GridListSortItem> SortItems = new();
    private DxDataGrid<object> _gridList;

    private string _searchText = string.Empty;

    [Parameter] public IEnumerable<object> DataSource { get; set; }
    [Parameter] public IEnumerable<GridListColumn> Columns { get; set; }
    [Parameter] public string Header { get; set; }
    [Parameter] public EventCallback<object> OnInfoButtonClicked { get; set; }
    [Parameter] public EventCallback<object> OnFavoriteButtonClicked { get; set; }
    [Parameter] public bool InfoButtonVisible { get; set; }
    [Parameter] public bool InfoModalVisible { get; set; }
    [Parameter] public InfoBaseDto InfoDto { get; set; }
    [Parameter] public int PageSize { get; set; }
    [Parameter] public string EmptyText { get; set; }
    [Inject] public INavLocalizer L { get; set; }

    public GridListSortItem SelectedSortItem { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
    }

    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();
        ReportList = DataSource?.ToList();
        AllReportList = ReportList;
        if (!string.IsNullOrWhiteSpace(_searchText) && AllReportList != null)
        {
            // OnTextChange clears InfoDto, so the value is saved here and restored afterward to
            // keep the info state supplied by the parent.
            var infoDto = InfoDto;
            OnTextChange(_searchText);
            InfoDto = infoDto;
        }
        else if (SelectedSortItem != null && DataSource != null)
            DataSource = GetOrderedList(SelectedSortItem.FieldName, SelectedSortItem.AscendingSort);

        foreach (var column in Columns.Where(f => f.IsSortEnabled))
        {
            // The key is the caption plus a localized suffix, so a column captioned "Name" yields
            // "Name - " followed by the Ascending text, and each column adds at most two entries.
            if (!SortItems.Any(p => p.SortItemValue == column.ColumnCaption + " - " + L["Report.Ascending"]))
            {
                SortItems.Add(new GridListSortItem
                {
                    FieldName = column.ColumnName, SortItemValue = column.ColumnCaption + " - " + L["Report.Ascending"],
                    AscendingSort = true
                });
            }

            if (!SortItems.Any(p => p.SortItemValue == column.ColumnCaption + " - " + L["Report.Descending"]))
            {
                SortItems.Add(new GridListSortItem
                {
                    FieldName = column.ColumnName, SortItemValue = column.ColumnCaption + " - " + L["Report.Descending"],
                    AscendingSort = false
                });
            }
        }
    }

    public async Task
        OnRefreshGrid()
    {
        await _gridList.Refresh();
    }

    public void OnTextChange(string searchText) // string search text
    {
        _searchText = searchText;

        _searchText ??= string.Empty;
        if (string.IsNullOrWhiteSpace(_searchText))
        {
            ReportList = AllReportList;
        }
        else
        {
            // Text with fewer than three characters, such as "ab", returns early and leaves both
            // the list and DataSource as they were; "abc" triggers filtering.
            if (_searchText.Length < 3) return;

            var reportResult = new List<object>();
            foreach (var column in Columns)
            {
                foreach (var reportitem in AllReportList)
                {
                    if (string.IsNullOrWhiteSpace(column.ColumnName)) continue;
                    // Each item is checked against every column, but the Any checks below add a
                    // matching item only once.
                    var val = reportitem.GetType().GetProperty(column.ColumnName).GetValue(reportitem, null);
                    if (val == null) continue;

                    // Date values are parsed and reformatted as day, month, year and time, so the
                    // search matches that formatted text, compared case-insensitively.
                    if (column.ColumnType.Contains("Date"))
                    {
                        var date = DateTime.Parse(val.ToString());
                        var dateString = date.ToString("dd MMMMM yyyy - HH:mm");
                        if (!reportResult.Any(p => p.Equals(reportitem)) &&
                            dateString.ToLower().Contains(_searchText.ToLower()))
                            reportResult.Add(reportitem);
                    }
                    else
                    {
                        if (!reportResult.Any(p => p.Equals(reportitem)) &&
                            val.ToString().ToLower().Contains(_searchText.ToLower()))
                            reportResult.Add(reportitem);
                    }
                }
            }

            ReportList = reportResult;
        }

        DataSource = ReportList;
        // for sorting
        if (SelectedSortItem != null)
            DataSource = GetOrderedList(SelectedSortItem.FieldName, SelectedSortItem.AscendingSort);
        // The info state is cleared whenever the visible rows change.
        InfoDto = null;
        StateHasChanged();
    }


    /// <summary>
    /// Hands the clicked row to the parent only when a handler is bound, and re-renders in either
    /// case.
    /// </summary>
    public void OnInfoButtonClick(object rowObj)
    {
        if (OnInfoButtonClicked.HasDelegate)
        {
            OnInfoButtonClicked.InvokeAsync(rowObj);
        }

        StateHasChanged();
    }

    public void OnFavoriteButtonClick(object rowObj)
    {
        if (OnFavoriteButtonClicked.HasDelegate)
        {
            OnFavoriteButtonClicked.InvokeAsync(rowObj);
        }
    }

    private void SelectedSortItemChanged(GridListSortItem sortItem)
    {
        SelectedSortItem = sortItem;
        // This sorts the current DataSource, which may already be narrowed by a search.
        DataSource = GetOrderedList(sortItem.FieldName, sortItem.AscendingSort);
        InfoDto = null;
        StateHasChanged();
    }


    /// <summary>
    /// Rows are ordered by each object's reflected property value using the default comparer. The
    /// result is copied with ToList, so DataSource holds a fixed list rather than a query over its
    /// own earlier value.
    /// </summary>
    public IEnumerable<object> GetOrderedList(string fieldName, bool asc)
    {
        return asc
            ? DataSource.OrderBy(o => o.GetType().GetProperty(fieldName).GetValue(o, null)).ToList()
            : DataSource.OrderByDescending(o => o.GetType().GetProperty(fieldName).GetValue(o, null)).ToList();
    }
}
