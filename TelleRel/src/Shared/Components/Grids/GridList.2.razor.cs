/*
 * Renders a Blazor list view by building the render tree by hand. The view has a toolbar with the
 * header, a search box and a sort combo, then either a static placeholder table with EmptyText or
 * a DevExpress data grid whose columns are picked per column type. DataSource is both the parent's
 * parameter and the component's working view: search and sort overwrite it from AllReportList, and
 * a new parameter set from the parent replaces the data before the remembered search and sort are
 * applied again. Cell values for search and sort are read by reflection, using each column's
 * ColumnName as a property name.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components.Web;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TelleRel.Shared.Components.Popups.InfoModal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using TelleRel.Shared.Components.Grids.Models;
using NavSmartLib.Shared.Localization;
using System.Threading.Tasks;

namespace TelleRel.Shared.Components.Grids
{
    public class GridList : ComponentBase
    {
        private string _header = string.Empty;

        /// <summary>
        /// Options for the sort combo, two per sortable column. They are added in
        /// OnParametersSetAsync and never removed, so they stay across parameter updates.
        /// </summary>
        protected List<GridListSortItem> SortItems = new List<GridListSortItem>();

        /// <summary>
        /// Rows that pass the current search; the same list as AllReportList when no search is
        /// active.
        /// </summary>
        protected List<object> ReportList;

        /// <summary>
        /// Unfiltered copy of the rows taken on each parameter set; every search filters from this
        /// list, not from the previous result.
        /// </summary>
        protected List<object> AllReportList;

        /// <summary>
        /// Captured through the component reference in BuildGrid; it is assigned only after the
        /// grid branch has rendered.
        /// </summary>
        private DxDataGrid<object> _gridList;

        /// <summary>
        /// Overwritten by OnTextChange and SelectedSortItemChanged, so the rendered rows can differ
        /// from what the parent passed in.
        /// </summary>
        [Parameter]
        public IEnumerable<object> DataSource { get; set; }

        [Parameter]
        public IEnumerable<GridListColumn> Columns { get; set; }

        [Parameter]
        public string Header { get; set; }

        [Parameter]
        public EventCallback<object> OnInfoButtonClicked { get; set; }

        [Parameter]
        public EventCallback<object> OnFavoriteButtonClicked { get; set; }

        [Parameter]
        public bool InfoButtonVisible { get; set; }

        [Parameter]
        public bool InfoModalVisible { get; set; }

        [Parameter]
        public InfoBaseDto InfoDto { get; set; }

        [Parameter]
        public int PageSize { get; set; }

        [Parameter]
        public string EmptyText { get; set; }

        [Inject]
        public INavLocalizer L { get; set; }

        /// <summary>
        /// Render order is toolbar, rule, then a row holding either the placeholder table or the
        /// grid, plus the modal. Sequence numbers are fixed per source position so Blazor's diff
        /// can match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            BuildToolbar(builder);

            builder.AddMarkupContent(37, "<div class=\"page-header\">\r\n    <hr>\r\n</div>\r\n");

            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "row");
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "col-md-12");

            // Which branch renders depends on the current DataSource, so a search with no matches
            // shows the placeholder table instead of an empty grid.
            if (ListExtensions.IsNullOrEmpty(DataSource))
                BuildEmptyTable(builder);
            else
                BuildGrid(builder);

            // The modal needs both a DTO and the visible flag; search and sort clear InfoDto,
            // which hides it again.
            if (InfoDto != null && InfoModalVisible)
            {
                builder.OpenComponent<Popups.InfoModal.InfoModal>(182);
                builder.AddAttribute(183, "Visible", InfoModalVisible);
                builder.AddAttribute(184, "Data", InfoDto);
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildToolbar(RenderTreeBuilder builder)
        {
            // Search and sort controls are enabled only while DataSource has items.
            bool hasData = !ListExtensions.IsNullOrEmpty(DataSource);
            string searchNullText = L["Report.SearchPanelText"];
            string sortNullText = L["Report.SortPanelText"];

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.AddAttribute(2, "style", "margin-top:20px;");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-md-7");
            builder.OpenElement(7, "h3");
            builder.AddContent(8, Header);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "col-md-2");
            builder.OpenComponent<DxTextBox>(14);
            builder.AddAttribute(15, "NullText", searchNullText);
            // Created with this as receiver, so the component re-renders after each text change.
            builder.AddAttribute(16, "TextChanged", EventCallback.Factory.Create<string>(this, searchText => OnTextChange(searchText)));
            builder.AddAttribute(17, "SizeMode", SizeMode.Small);
            builder.AddAttribute(18, "InputCssClass", "iconsearch");
            builder.AddAttribute(19, "Enabled", hasData);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "col-md-3");
            builder.AddAttribute(24, "style", "float:right");
            // The combo binds straight to SortItems and shows each item's SortItemValue text.
            builder.OpenComponent<DxComboBox<GridListSortItem, GridListSortItem>>(26);
            builder.AddAttribute(27, "Data", SortItems);
            builder.AddAttribute(28, "TextFieldName", "SortItemValue");
            builder.AddAttribute(29, "SizeMode", SizeMode.Small);
            builder.AddAttribute(30, "NullText", sortNullText);
            builder.AddAttribute(31, "SelectedItemChanged", EventCallback.Factory.Create<GridListSortItem>(this, sortItem => SelectedSortItemChanged(sortItem)));
            builder.AddAttribute(32, "Enabled", hasData);
            builder.AddAttribute(33, "DropDownWidthMode", DropDownWidthMode.ContentOrEditorWidth);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Uses the grid's own table CSS classes so the empty state looks like an empty grid.
        /// Header captions are anchors whose click returns false, so they show but do nothing.
        /// </summary>
        private void BuildEmptyTable(RenderTreeBuilder builder)
        {
            builder.OpenElement(45, "table");
            builder.AddAttribute(46, "class", "dxbs-table table table-bordered table-sm");

            builder.OpenElement(48, "thead");
            builder.OpenElement(50, "tr");
            foreach (var column in Columns)
            {
                builder.OpenElement(53, "th");
                builder.OpenElement(55, "div");
                builder.AddAttribute(56, "class", "dxbs-fixed-header-content");
                builder.OpenElement(58, "a");
                builder.AddAttribute(59, "href", "javascript:;");
                builder.AddAttribute(60, "onclick", "return false;");
                builder.AddContent(61, column.ColumnCaption);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(68, "tbody");
            builder.OpenElement(70, "tr");
            builder.AddAttribute(71, "class", "dxbs-data-row");
            builder.OpenElement(73, "td");
            // The message cell spans every column; with four columns, colspan is 4.
            builder.AddAttribute(74, "colspan", Columns.Count());
            builder.OpenElement(76, "div");
            builder.AddAttribute(77, "class", "text-center");
            builder.AddMarkupContent(78, "<span class=\"oi oi-warning\" style=\"color: rgb(249,182,60)\"></span>\r\n<br>\r\n");
            builder.AddContent(79, EmptyText);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// The grid's own sorting and filter row are turned off because sorting goes through the
        /// toolbar combo and searching through the text box.
        /// </summary>
        private void BuildGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxDataGrid<object>>(87);
            builder.AddAttribute(88, "Data", DataSource);
            builder.AddAttribute(89, "ShowFilterRow", false);
            builder.AddAttribute(90, "AllowColumnDragDrop", false);
            builder.AddAttribute(91, "AllowSort", false);
            builder.AddAttribute(92, "ColumnResizeMode", DataGridColumnResizeMode.Component);
            builder.AddAttribute(93, "PageSize", PageSize);
            builder.AddAttribute(94, "CssClass", "gridlist");
            builder.AddAttribute(95, "ChildContent", new RenderFragment(BuildColumns));
            builder.AddComponentReferenceCapture(178, value => _gridList = (DxDataGrid<object>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// ColumnType strings choose the column kind. For example, "Currency" gives a spin-edit
        /// column formatted "C", and any unknown type falls to a plain 100px column.
        /// </summary>
        private void BuildColumns(RenderTreeBuilder builder)
        {
            foreach (var column in Columns)
            {
                switch (column.ColumnType)
                {
                    // No Field is bound here; the cell content comes only from the template.
                    case "FavoriteButton":
                        builder.OpenComponent<DxDataGridColumn>(98);
                        builder.AddAttribute(99, "Width", "10px");
                        builder.AddAttribute(100, "DisplayTemplate", new RenderFragment<object>(context => templateBuilder => BuildFavoriteButton(templateBuilder, context)));
                        builder.CloseComponent();
                        break;
                    case "Decimal":
                    case "Number":
                        BuildSpinEditColumn(builder, column, "N");
                        break;
                    case "Currency":
                        BuildSpinEditColumn(builder, column, "C");
                        break;
                    case "Percentage":
                        BuildSpinEditColumn(builder, column, "P");
                        break;
                    // Both date types share one display format, which matches the text
                    // OnTextChange searches for date columns.
                    case "DateShort":
                    case "DateLong":
                        builder.OpenComponent<DxDataGridDateEditColumn>(133);
                        builder.AddAttribute(134, "Field", column.ColumnName);
                        builder.AddAttribute(135, "Caption", column.ColumnCaption);
                        builder.AddAttribute(136, "DisplayFormat", "dd MMMMM yyyy - HH:mm");
                        builder.AddAttribute(137, "Width", "80px");
                        builder.CloseComponent();
                        break;
                    case "InfoButton":
                        builder.OpenComponent<DxDataGridColumn>(140);
                        builder.AddAttribute(141, "Field", column.ColumnName);
                        builder.AddAttribute(142, "Caption", column.ColumnCaption);
                        builder.AddAttribute(143, "Width", "10px");
                        builder.AddAttribute(144, "DisplayTemplate", new RenderFragment<object>(context => templateBuilder => BuildInfoButton(templateBuilder, context)));
                        builder.CloseComponent();
                        break;
                    case "NavigateColumn":
                        builder.OpenComponent<DxDataGridColumn>(157);
                        builder.AddAttribute(158, "Field", column.ColumnName);
                        builder.AddAttribute(159, "Caption", column.ColumnCaption);
                        builder.AddAttribute(160, "Width", "100px");
                        builder.AddAttribute(161, "DisplayTemplate", new RenderFragment<object>(context => templateBuilder => BuildNavigateLink(templateBuilder, context)));
                        builder.CloseComponent();
                        break;
                    default:
                        builder.OpenComponent<DxDataGridColumn>(172);
                        builder.AddAttribute(173, "Field", column.ColumnName);
                        builder.AddAttribute(174, "Caption", column.ColumnCaption);
                        builder.AddAttribute(175, "Width", "100px");
                        builder.CloseComponent();
                        break;
                }
            }
        }

        /// <summary>
        /// displayFormat is a .NET standard numeric format: "N" for grouped numbers, "C" for
        /// currency and "P" for percent, which multiplies by 100 (0.25 shows as 25%).
        /// </summary>
        private void BuildSpinEditColumn(RenderTreeBuilder builder, GridListColumn column, string displayFormat)
        {
            builder.OpenComponent<DxDataGridSpinEditColumn>(112);
            builder.AddAttribute(113, "Field", column.ColumnName);
            builder.AddAttribute(114, "Caption", column.ColumnCaption);
            builder.AddAttribute(115, "DisplayFormat", displayFormat);
            builder.AddAttribute(116, "Width", "50px");
            builder.CloseComponent();
        }

        /// <summary>
        /// The exact-type check means rows of any other type, including subclasses, get an empty
        /// cell.
        /// </summary>
        private void BuildFavoriteButton(RenderTreeBuilder builder, object context)
        {
            if (context.GetType() != typeof(WebReportBrowserDto))
                return;

            var report = context as WebReportBrowserDto;
            builder.OpenComponent<DxButton>(103);
            builder.AddAttribute(104, "RenderStyle", ButtonRenderStyle.None);
            builder.AddAttribute(105, "IconPosition", ButtonIconPosition.AfterText);
            // The icon class follows the row's Favorite flag; the grid shows the new icon only
            // when it renders again.
            builder.AddAttribute(106, "IconCssClass", report.Favorite ? "iconFavorite" : "iconUnFavorite");
            builder.AddAttribute(107, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFavoriteButtonClick(context)));
            builder.CloseComponent();
        }

        private void BuildInfoButton(RenderTreeBuilder builder, object context)
        {
            // The row is captured so the click handler passes back the row it was rendered for.
            object rowObject = context;
            string title = L["Report.InfoButtonTitle"];

            builder.OpenComponent<DxButton>(147);
            builder.AddAttribute(148, "RenderStyle", ButtonRenderStyle.None);
            builder.AddAttribute(149, "Title", title);
            builder.AddAttribute(150, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnInfoButtonClick(rowObject)));
            // The button's content is a single info icon span; the localized title above supplies
            // the tooltip.
            builder.AddAttribute(151, "ChildContent", new RenderFragment<RenderFragment>(content => contentBuilder =>
                contentBuilder.AddMarkupContent(152, "<span class=\"le-info\"></span>")));
            builder.CloseComponent();
        }

        /// <summary>
        /// Same exact-type guard as the favorite button. A row with Id 42 links to
        /// "/reports/view/42", with a space before the name.
        /// </summary>
        private void BuildNavigateLink(RenderTreeBuilder builder, object context)
        {
            if (context.GetType() != typeof(WebReportBrowserDto))
                return;

            var report = (WebReportBrowserDto)context;
            string url = string.Format("/reports/view/{0}", report.Id);
            builder.OpenElement(164, "a");
            builder.AddAttribute(165, "href", url);
            builder.AddContent(166, " ");
            builder.AddContent(167, report.Name);
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Runs on every parameter update from the parent: it takes a fresh copy of the rows, then
        /// applies the remembered search and sort again.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();

            this.ReportList = this.DataSource?.ToList();
            // Both fields point to the same list until a search assigns a filtered list to
            // ReportList.
            AllReportList = ReportList;

            if (!string.IsNullOrWhiteSpace(_searchText) && AllReportList != null)
            {
                // OnTextChange clears InfoDto, so the value the parent just passed is saved and
                // put back, keeping its modal open.
                var infoDto = InfoDto;
                OnTextChange(_searchText);
                InfoDto = infoDto;
            }

            // Reapplies the chosen sort so new data from the parent keeps the order shown in the combo.
            if (SelectedSortItem != null && DataSource != null)
                DataSource = GetOrderedList(SelectedSortItem.FieldName, SelectedSortItem.AscendingSort);

            // For a sortable column captioned "Name", this adds "Name - " plus the ascending label
            // and "Name - " plus the descending label. Matching on display text skips items
            // already present, so two columns with the same caption yield only one pair.
            foreach (var column in Columns.Where(f => f.IsSortEnabled))
            {
                if (!SortItems.Any(p => p.SortItemValue == column.ColumnCaption + " - " + L["Report.Ascending"]))
                {
                    SortItems.Add(new GridListSortItem { FieldName = column.ColumnName, SortItemValue = column.ColumnCaption + " - " + L["Report.Ascending"], AscendingSort = true });
                }

                if (!SortItems.Any(p => p.SortItemValue == column.ColumnCaption + " - " + L["Report.Descending"]))
                {
                    SortItems.Add(new GridListSortItem { FieldName = column.ColumnName, SortItemValue = column.ColumnCaption + " - " + L["Report.Descending"], AscendingSort = false });
                }
            }
        }

        /// <summary>
        /// Re-queries the rendered grid, so it relies on _gridList having been captured by an
        /// earlier grid render.
        /// </summary>
        public async Task OnRefreshGrid()
        {
            await _gridList.Refresh();
        }

        /// <summary>
        /// Last search text, kept so OnParametersSetAsync can apply it again to new data.
        /// </summary>
        private string _searchText = string.Empty;

        /// <summary>
        /// Null is treated as empty, and blank text brings back the full list. Text of one or two
        /// characters returns early without changing the rows: "ab" keeps the current view, while
        /// "abc" filters. Matching is a case-insensitive substring test on each cell's string form.
        /// </summary>
        public void OnTextChange(string searchText)
        {
            _searchText = searchText;
            if (_searchText == null) _searchText = string.Empty;
            if (string.IsNullOrWhiteSpace(_searchText))
            {
                ReportList = AllReportList;
            }
            else
            {
                if (_searchText.Length < 3)
                    return;
                var selectedlist = new List<object>();
                // Columns form the outer loop, so rows that match on an earlier column come first
                // in the result, before any sort is applied.
                foreach (var column in Columns)
                {
                    foreach (var reportitem in AllReportList)
                    {
                        // Columns without a ColumnName, such as a favorite button column, have no
                        // property to read and are skipped.
                        if (string.IsNullOrWhiteSpace(column.ColumnName))
                            continue;

                        Object val = reportitem.GetType().GetProperty(column.ColumnName).GetValue(reportitem, null);

                        if (val == null)
                        {
                            continue;
                        }

                        // Any type containing "Date" is parsed and formatted the way the grid
                        // shows it, so the user matches the text they see, including the month
                        // name.
                        if (column.ColumnType.Contains("Date"))
                        {
                            DateTime dValue = DateTime.Parse(val.ToString());
                            string dateval = dValue.ToString("dd MMMMM yyyy - HH:mm");
                            // The Equals check keeps a row from being added twice when several of
                            // its columns match.
                            if (!selectedlist.Any(p => p.Equals(reportitem)))
                                if (dateval.ToLower().Contains(_searchText.ToLower()))
                                    selectedlist.Add(reportitem);

                            continue;
                        }

                        if (!selectedlist.Any(p => p.Equals(reportitem)))
                            if (val.ToString().ToLower().Contains(_searchText.ToLower()))
                                selectedlist.Add(reportitem);
                    }
                }

                ReportList = selectedlist;
            }
            // The filtered list becomes the rendered source, then the chosen sort is applied on
            // top of it.
            DataSource = ReportList;

            if (SelectedSortItem != null)
                DataSource = GetOrderedList(SelectedSortItem.FieldName, SelectedSortItem.AscendingSort);

            // Clearing InfoDto closes any open info modal whenever the rows change.
            InfoDto = null;

            this.StateHasChanged();
        }

        public GridListSortItem SelectedSortItem { get; set; }

        /// <summary>
        /// The parent callback's task is not awaited, so StateHasChanged runs right after the
        /// handler is started.
        /// </summary>
        public void OnInfoButtonClick(object rowObj)
        {
            if (this.OnInfoButtonClicked.HasDelegate)
            {
                this.OnInfoButtonClicked.InvokeAsync(rowObj);
            }
            this.StateHasChanged();
        }

        public void OnFavoriteButtonClick(object rowObj)
        {
            if (this.OnFavoriteButtonClicked.HasDelegate)
            {
                this.OnFavoriteButtonClicked.InvokeAsync(rowObj);
            }
        }

        /// <summary>
        /// Remembers the choice so later searches and parameter updates apply it again, then
        /// reorders the rows now shown.
        /// </summary>
        private void SelectedSortItemChanged(GridListSortItem sortItem)
        {
            SelectedSortItem = sortItem;
            DataSource = GetOrderedList(sortItem.FieldName, sortItem.AscendingSort);
            InfoDto = null;

            this.StateHasChanged();
        }

        /// <summary>
        /// Orders whatever DataSource holds at the time, filtered or not, by the property named
        /// fieldName. Values are compared with the default comparer, and ToList fixes the order
        /// into a new list.
        /// </summary>
        public IEnumerable<object> GetOrderedList(string fieldName, bool asc)
        {
            IEnumerable<object> list;
            if (asc)
                list = DataSource.OrderBy(o => o.GetType().GetProperty(fieldName).GetValue(o, null)).ToList();
            else
                list = DataSource.OrderByDescending(o => o.GetType().GetProperty(fieldName).GetValue(o, null)).ToList();
            return list;
        }
    }
}
