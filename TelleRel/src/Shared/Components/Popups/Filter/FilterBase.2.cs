/*
 * Backs a report filter popup. It lists every report field as an editable grid row, together with
 * a per-field list of pivot values, and turns the user's choices into report filters and a column
 * layout. OnParametersSetAsync copies the parameters, sets _template and _allColumns, and then
 * builds GridData through CreateGridDataAsync, which depends on those two fields. Edits pass
 * through OnEditButtonClick, SetFilterType and StopEditingAsync, and all of them change GridData
 * rows in place. OnFilterClick sends the resulting filters and columns through WebReportFacade. It
 * then waits once for the fetch success action and copies the query filters, SelectedKeys and
 * SelectedPivotItems into the Fluxor state.
 */
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.NavTemplates;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Shared.Components.Popups.Filter.Data;
using TelleRel.Shared.Components.Popups.Filter.Model;
using TelleRel.Store.WebReportUseCase;
using TelleRel.Store.WebReportUseCase.FetchReportInfo;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;

namespace TelleRel.Shared.Components.Popups.Filter
{
    /// <summary>
    /// A Fluxor-aware component base. GridData, SelectedKeys and SelectedPivotItems are the working
    /// state that every handler below reads and mutates.
    /// </summary>
    public class FilterBase : FluxorComponent
    {
        /// <summary>
        /// The grid bound to GridData. It stays null until the grid renders, so OnAfterRender
        /// checks it before pushing selection. StopEditingAsync refreshes it after an edit ends.
        /// </summary>
        protected DevExpress.Blazor.DxDataGrid<FilterDataForEdit> Grid;
        /// <summary>
        /// Local copies of the WebReportInfo, ReportData and ReportFilters parameters, reassigned
        /// on every OnParametersSetAsync.
        /// </summary>
        protected PaginatedList<ExpandoObject> ReportDataDto;
        protected WebReportInfoDto ReportInfoDto;
        protected List<WebReportFilterDto> Filters;

        /// <summary>
        /// Paging arguments passed as they stand to FetchReportInfo when filters are applied.
        /// </summary>
        protected int CurrentPage = 1;
        protected int PageSize = 50;
        protected bool ShowAllData = false;

        /// <summary>
        /// The current report template. Its runtime type chooses the branch used for captions, row
        /// selection and column building.
        /// </summary>
        private NavObjectTemplateBase _template;
        /// <summary>
        /// The template reloaded from the service by report id. OnFilterClick reads its pivot
        /// layout to give newly chosen fields their former caption and area.
        /// </summary>
        private NavObjectTemplateBase _oldTemplate;
        /// <summary>
        /// Every field the report exposes, loaded by report id. It yields one grid row per entry
        /// and is the lookup for the type of newly selected columns.
        /// </summary>
        private List<WebReportFieldsDto> _allColumns;

        [Parameter]
        public WebReportInfoDto WebReportInfo { get; set; }

        [Parameter]
        public PaginatedList<ExpandoObject> ReportData { get; set; }

        [Parameter]
        public List<WebReportFilterDto> ReportFilters { get; set; }

        [Parameter]
        public bool Visible { get; set; }

        [Parameter]
        public EventCallback OnCancelClicked { get; set; }

        [Parameter]
        public EventCallback OnApplyClicked { get; set; }

        [Inject]
        public INavLocalizer L { get; set; }

        [Inject]
        public WebReportFacade WebReportFacade { get; set; }

        [Inject]
        public IWebReportService WebReportService { get; set; }

        [Inject]
        public Fluxor.IState<WebReportState> WebReportState { get; set; }

        [Inject]
        public Fluxor.IActionSubscriber Subscriber { get; set; }

        /// <summary>
        /// Display strings for all operands, ordered by enum value. Position i holds the text of
        /// the operand with the i-th smallest value, and None maps to an empty string.
        /// </summary>
        protected List<string> FilterTypeList { get; set; }

        protected IEnumerable<ExpandoObject> DataSource { get; set; }

        /// <summary>
        /// holds the data to use for crud operations
        /// </summary>
        protected List<FilterDataForEdit> GridData { get; set; }

        /// <summary>
        /// Field names of the checked rows. This list decides which columns are applied, and
        /// OnAfterRender copies it into the grid's row selection.
        /// </summary>
        protected IEnumerable<string> SelectedKeys { get; set; }

        /// <summary>
        /// Apply is disabled while any row is in edit mode. With an empty GridData, All returns
        /// true, so the button stays enabled.
        /// </summary>
        protected bool FilterButtonEnabled
        {
            get
            {
                return GridData.All(p => !p.IsInEditMode);
            }
        }

        /// <summary>
        /// Field names, not captions, from all four pivot areas, in the order rows, columns, data,
        /// filters. A field placed in two areas appears twice.
        /// </summary>
        protected IEnumerable<string> PivotAllFields { get; set; }

        /// <summary>
        /// Checks if the template is NavPivotTable or NavPivotChart
        /// </summary>
        protected bool PivotTabVisible() => _template is NavPivotTable or NavPivotChart;

        /// <summary>
        /// Index of the tab shown first. Pivot templates start on tab 0, and all other templates
        /// start on tab 1.
        /// </summary>
        protected int ActiveTabIndex { get; set; }

        /// <summary>
        /// Chosen values for each pivot field. It is filled from the state and from type 0 filters,
        /// and AddPivotFilters turns each entry that has values into an IN filter.
        /// </summary>
        protected List<PivotFieldFilter> SelectedPivotItems { get; set; }

        /// <summary>
        /// Per instance, so the value list shown for a pivot field belongs to this instance of
        /// the component only.
        /// </summary>
        protected List<string> PivotFieldValues { get; set; }

        /// <summary>
        /// Captions, not field names, of each pivot area, used as combobox items. They are computed
        /// with forAllFields set to false.
        /// </summary>
        protected IEnumerable<string> PivotRowFields { get; set; }

        protected IEnumerable<string> PivotColumnFields { get; set; }

        protected IEnumerable<string> PivotDataFields { get; set; }

        protected IEnumerable<string> PivotFilterFields { get; set; }

        /// <summary>
        /// Creates empty collections so that a render before parameters arrive finds no null lists.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();
            FilterTypeList = GetFilterStrTypes();
            DataSource = new List<ExpandoObject>();
            GridData = new List<FilterDataForEdit>();
            SelectedKeys = new List<string>();
            Filters = new List<WebReportFilterDto>();
            PivotRowFields = new List<string>();
            PivotColumnFields = new List<string>();
            PivotDataFields = new List<string>();
            PivotFilterFields = new List<string>();
            PivotFieldValues = new List<string>();
            PivotAllFields = new List<string>();
            SelectedPivotItems = new List<PivotFieldFilter>();
        }

        protected async override Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();

            // ReportData must be set before this runs, because its Items are read directly.
            ReportInfoDto = WebReportInfo;
            ReportDataDto = ReportData;
            DataSource = ReportDataDto.Items;

            _template = ReportInfoDto.Template;
            // A synchronous service call. Its Data.Items become the full field list that
            // CreateGridDataAsync turns into rows.
            _allColumns = WebReportService.GetWebReportFields(ReportInfoDto.Id).Data.Items;
            Filters = ReportFilters;
            // This must follow the assignments of _template, _allColumns and Filters, because
            // CreateGridDataAsync reads all three.
            GridData = await CreateGridDataAsync();

            //taking the selected items in grid
            SelectedKeys = GridData.FindAll(p => p.Selected).Select(p => p.FieldName).ToList();

            ActiveTabIndex = _template is NavPivotTable or NavPivotChart
                ? 0
                : 1;
            // false asks for captions, which are shown in the comboboxes. GetPivotAllFields calls
            // the same helpers with true to get field names.
            PivotRowFields = GetPivotRowFields(false);
            PivotColumnFields = GetPivotColumnFields(false);
            PivotDataFields = GetPivotDataFields(false);
            PivotFilterFields = GetPivotFilterFields(false);
            PivotAllFields = GetPivotAllFields();

            // Loads the report info a second time by id. Only its template is kept, as
            // _oldTemplate.
            var oldInfo = await WebReportService.GetWebReportInfoAsync(ReportInfoDto.Id);
            _oldTemplate = oldInfo.Data.Template;

            // Replaces the list that CreateGridDataAsync filled from type 0 filters with the list
            // held in the Fluxor state, or with a new empty list.
            SelectedPivotItems = GetSelectedPivotItemsFromState();
        }

        /// <summary>
        /// Concatenates the field names of all areas without removing duplicates. For example, rows
        /// [Region], columns [Year] and data [Amount, Amount] give [Region, Year, Amount] once the
        /// data fields pass through Distinct.
        /// </summary>
        private IEnumerable<string> GetPivotAllFields()
        {
            List<string> allFields = new List<string>();

            allFields.AddRange(GetPivotRowFields(true));
            allFields.AddRange(GetPivotColumnFields(true));
            allFields.AddRange(GetPivotDataFields(true));
            allFields.AddRange(GetPivotFilterFields(true));

            return allFields;
        }

        /// <summary>
        /// Gets the filter items selected in editor and in report page
        /// </summary>
        private List<PivotFieldFilter> GetSelectedPivotItemsFromState()
        {
            // When the state holds null, the fresh empty list is not written back to the state, so
            // later changes to it stay in this component until OnFilterClick's success callback
            // stores them.
            return WebReportState.Value.SelectedPivotItems ?? new List<PivotFieldFilter>();
        }

        /// <summary>
        /// Takes a list of filters from NavPivotTable for combobox items
        /// </summary>
        private IEnumerable<string> GetPivotFilterFields(bool forAllFields)
        {
            // A pivot chart is handled through its Source, cast to NavPivotTable. The same cast
            // appears in each pivot helper below. Non-pivot templates give an empty list.
            if (_template is NavPivotTable or NavPivotChart)
            {
                NavPivotTable template = _template is NavPivotTable
                           ? (NavPivotTable)_template
                           : (NavPivotTable)((NavPivotChart)_template).Source;

                return template.Filters
                    .Select(p => forAllFields
                        ? p.FieldName
                        : p.Caption)
                    .ToList();
            }
            else return new List<string>();
        }

        /// <summary>
        /// Takes a list of data fields from NavPivotTable for combobox items
        /// </summary>
        private List<string> GetPivotDataFields(bool forAllFields)
        {
            if (_template is NavPivotTable or NavPivotChart)
            {
                NavPivotTable template = _template is NavPivotTable
                          ? (NavPivotTable)_template
                          : (NavPivotTable)((NavPivotChart)_template).Source;


                // Only the name list is made distinct. A field that appears twice as a data field,
                // for example summed and counted, gives one name but two captions.
                if (forAllFields)
                    return template.DataFields
                                .Select(p => p.FieldName)
                                .Distinct()
                                .ToList();
                else
                    return template.DataFields
                                .Select(p => p.Caption)
                                .ToList();
            }
            else return new List<string>();
        }

        /// <summary>
        /// Takes a list of columns from NavPivotTable for combobox items
        /// </summary>
        private List<string> GetPivotColumnFields(bool forAllFields)
        {
            if (_template is NavPivotTable or NavPivotChart)
            {
                NavPivotTable template = _template is NavPivotTable
                   ? (NavPivotTable)_template
                   : (NavPivotTable)((NavPivotChart)_template).Source;

                return template.Columns
                    .Select(p => forAllFields
                        ? p.FieldName
                        : p.Caption)
                    .ToList();
            }
            else return new List<string>();
        }

        /// <summary>
        /// Takes a list of rows from NavPivotTable for combobox items
        /// </summary>
        private List<string> GetPivotRowFields(bool forAllFields)
        {
            if (_template is NavPivotTable or NavPivotChart)
            {
                NavPivotTable template = _template is NavPivotTable
                         ? (NavPivotTable)_template
                         : (NavPivotTable)((NavPivotChart)_template).Source;

                // Row entries are matched by Name, while columns, data fields and filters use
                // FieldName. CreateGridDataAsync and OnFilterClick follow the same split.
                return template.Rows
                    .Select(p => forAllFields
                                    ? p.Name
                                    : p.Caption)
                    .ToList();
            }
            else return new List<string>();
        }

        /// <summary>
        /// Runs after every render and brings the grid in line with SelectedKeys. For example, with
        /// rows A and B flagged and SelectedKeys [A], B's flag is cleared and A is flagged and
        /// selected in the grid. When SelectedKeys is empty, no flag is cleared.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (Grid != null)
            {
                if (SelectedKeys.Any())
                {
                    List<string> unSelectedItems = GridData.FindAll(p => p.Selected)
                                                    .Select(s => s.FieldName)
                                                    .Except(SelectedKeys)
                                                    .ToList();

                    foreach (string unSelectedItem in unSelectedItems)
                    {
                        GridData
                        .FirstOrDefault(p => p.FieldName == unSelectedItem.ToString())
                        .Selected = false;
                    }
                }

                foreach (string selectedRow in SelectedKeys)
                {
                    // Each key is expected to match a row in GridData, and the row found is
                    // dereferenced without a check.
                    FilterDataForEdit filterDataForEdit = GridData.FirstOrDefault(p => p.FieldName == selectedRow);

                    filterDataForEdit.Selected = true;

                    Grid.SetDataRowSelected(filterDataForEdit, true);
                }
            }
        }

        /// <summary>
        /// Receives a caption from the pivot list, maps it back to the field name through the pivot
        /// Captions, and loads that field's values. For example, the caption "Customer" with Name
        /// "CustNo" loads the values of CustNo. An unknown caption is used as given.
        /// </summary>
        protected void HandleNavMultiSelectButtonClick(object rowItem)
        {
            // Cleared first, so input that is not a string leaves the value list empty.
            PivotFieldValues.Clear();

            if (rowItem is not string field)
                return;

            field = _template switch
            {
                NavPivotTable p => p.Captions.FirstOrDefault(p => p.Caption == field)?.Name ?? field,
                NavPivotChart p => ((NavPivotTable)p.Source).Captions.FirstOrDefault(p => p.Caption == field)?.Name ?? field,
                _ => field
            };

            PivotFieldValues = GetFieldValues(field);
        }

        /// <summary>
        /// A null selection is ignored. Otherwise, the entry for pivotField gets a new copy of the
        /// chosen values, and that entry is expected to exist in SelectedPivotItems.
        /// </summary>
        protected void HandlePivotItemsChanged(IEnumerable<string> selectedItems, string pivotField)
        {
            if (selectedItems is null)
                return;

            SelectedPivotItems.FirstOrDefault(p => p.FieldName == pivotField).Values = selectedItems.ToList();
        }

        /// <summary>
        /// Stores the multi-select choice on the row. UpdateGridData later joins it into
        /// FilterValue1 for IN and NotIN.
        /// </summary>
        protected void HandleSelectedItemsChanged(IEnumerable<string> selectedItems, FilterDataForEdit currentObj)
        {
            currentObj.SelectedFilterValues = selectedItems.ToList();
        }

        /// <summary>
        /// Reopening reloads the pivot choices from the state, which drops any that were changed
        /// locally but not applied.
        /// </summary>
        protected void OnFilterModalButtonClick(MouseEventArgs args)
        {
            Visible = true;
            SelectedPivotItems = GetSelectedPivotItemsFromState();

            StateHasChanged();
        }

        /// <summary>
        /// Saves an edited row by field name. For IN or NotIN with values [a, b], FilterValue1
        /// becomes "a,b". An empty selection leaves FilterValue1 as typed.
        /// </summary>
        public void UpdateGridData(FilterDataForEdit itemToUpdate)
        {
            var index = GridData.FindIndex(i => i.FieldName == itemToUpdate.FieldName);

            if (index != -1)
            {
                // The is-pattern binds tighter than &&, so this reads as (IN or NotIN) and at
                // least one selected value.
                if (itemToUpdate.Filter is FilterOperandType.IN or FilterOperandType.NotIN
                    && itemToUpdate.SelectedFilterValues.Any())
                    itemToUpdate.FilterValue1 = string.Join(',', itemToUpdate.SelectedFilterValues);

                GridData[index] = itemToUpdate;
            }

            // Sits outside the index check, so operand None clears the related pivot values and
            // filter even when the field has no grid row.
            if (itemToUpdate.Filter is FilterOperandType.None)
                ClearFilters(itemToUpdate);
        }

        /// <summary>
        /// Resets a field's filter when its operand becomes None. The pivot values are emptied in
        /// place, and the Filters entry, such as "[Amount]" compared as "Amount", keeps its place
        /// with operand "None" and empty values.
        /// </summary>
        private void ClearFilters(FilterDataForEdit itemToUpdate)
        {
            var item = SelectedPivotItems.FirstOrDefault(p => p.FieldName == itemToUpdate.FieldName);
            if (item != null
                && item.Values.Any())
            {
                item.Values.Clear();
            }
            var filter = Filters.FirstOrDefault(p => p.FieldName.Replace("[", string.Empty)
                                                    .Replace("]", string.Empty).Trim() == itemToUpdate.FieldName);

            if (filter != null)
            {
                filter.OperandName = itemToUpdate.Filter.ToString();
                filter.FirstValue = string.Empty;
                filter.SecondValue = string.Empty;
            }
        }

        /// <summary>
        /// Builds a new list and reassigns SelectedKeys, so OnAfterRender sees the change on the
        /// next render.
        /// </summary>
        protected void OnValueCheckChanged(bool value, FilterDataForEdit currentObj)
        {
            var selectedKeysList = SelectedKeys.ToList();

            if (value)
            {
                selectedKeysList.Add(currentObj.FieldName);
            }
            else
            {
                selectedKeysList.Remove(currentObj.FieldName);
            }

            SelectedKeys = selectedKeysList;
        }

        /// <summary>
        /// Only one row can be edited at a time. A click on another row is ignored while any row is
        /// in edit mode.
        /// </summary>
        protected void OnEditButtonClick(MouseEventArgs e, FilterDataForEdit currentObj)
        {
            var isAnyEditStarted = GridData.Any(p => p.IsInEditMode);

            if (!isAnyEditStarted)
                currentObj.IsInEditMode = true;
        }

        /// <summary>
        /// Ends an edit. Saving goes through UpdateGridData. Cancelling rebuilds the rows from
        /// Filters and copies the stored values back onto the same row instance the grid holds.
        /// </summary>
        protected async Task StopEditingAsync(FilterDataForEdit item, bool shouldBeSaved)
        {
            if (shouldBeSaved)
            {
                UpdateGridData(item);
            }
            else
            {
                // The rebuild writes type 0 filter values into SelectedPivotItems. Swapping in a
                // temporary list sends those writes there and keeps the user's pivot choices,
                // which are restored right after.
                List<PivotFieldFilter> pivotItems = SelectedPivotItems;
                SelectedPivotItems = new List<PivotFieldFilter>();
                List<FilterDataForEdit> dataList = await CreateGridDataAsync();
                SelectedPivotItems = pivotItems;
                FilterDataForEdit updatedItem = dataList.FirstOrDefault(x => x.FieldName == item.FieldName);
                item.FieldName = updatedItem.FieldName;
                item.Filter = updatedItem.Filter;
                item.FilterStr = updatedItem.FilterStr;
                item.FilterValue1 = updatedItem.FilterValue1;
                item.FilterValue2 = updatedItem.FilterValue2;
                item.Selected = updatedItem.Selected;

                // Re-sorts so that checked rows stay on top after the Selected flag is restored.
                GridData = GridData.OrderByDescending(p => p.Selected).ToList();
            }

            item.IsInEditMode = false;
            await Grid.Refresh();
        }

        /// <summary>
        /// Switch arms are tried in order, and the first matching type wins. Table and query
        /// templates look up columns by FieldName, and pivot templates look up Captions by Name. An
        /// unknown field falls back to its own name.
        /// </summary>
        public string GetColumnCaption(string fieldName)
        {
            return _template switch
            {
                NavQueryTable p => p.Columns.FirstOrDefault(p => p.FieldName == fieldName)?.Caption ?? fieldName,
                NavTable p => p.Columns.FirstOrDefault(p => p.FieldName == fieldName)?.Caption ?? fieldName,
                NavPivotTable p => p.Captions.FirstOrDefault(p => p.Name == fieldName)?.Caption ?? fieldName,
                NavPivotChart p => ((NavPivotTable)p.Source).Captions.FirstOrDefault(p => p.Name == fieldName)?.Caption ?? fieldName,
                _ => fieldName
            };
        }

        /// <summary>
        /// Builds one unfiltered row per report field, applies stored filters to them, and flags
        /// the rows the template shows. For example, fields [A, B, C] with template columns [C]
        /// come back ordered [C, A, B].
        /// </summary>
        public async Task<List<FilterDataForEdit>> CreateGridDataAsync()
        {
            var dataList = new List<FilterDataForEdit>();

            foreach (var column in _allColumns)
            {
                dataList.Add(new FilterDataForEdit
                {
                    FieldName = column.FieldName,
                    Caption = GetColumnCaption(column.FieldName),
                    FieldType = column.FieldType,
                    Filter = FilterOperandType.None,
                    FilterValue1 = string.Empty,
                    FilterValue2 = string.Empty
                });
            }

            //Non Pivot filters for other fields from Filters list
            if (Filters != null)
            {
                // Stored names carry brackets, such as "[Amount]", so they are stripped before
                // being compared with grid field names. OperandName must be a FilterOperandType
                // member name, or Enum.Parse throws.
                foreach (var filter in Filters.FindAll(f => f.Type == 1)) //Only query filters
                {
                    foreach (var filteredRow in dataList.FindAll(p => p.FieldName == filter.FieldName.Replace("[", string.Empty).Replace("]", string.Empty).Trim()))
                    {
                        filteredRow.Filter = (FilterOperandType)Enum.Parse(typeof(FilterOperandType), filter.OperandName);
                        filteredRow.FilterStr = GetFilterStringByFilter(filteredRow.Filter);
                        filteredRow.FilterValue1 = filter.FirstValue;
                        filteredRow.FilterValue2 = filter.SecondValue;
                    }
                }

                //Pivot filters for filter items selected on the filter modal
                foreach (var filter in Filters.FindAll(f => f.Type == 0)) //Only pivot filters
                {
                    var pivotFilter = SelectedPivotItems.FirstOrDefault(p => p.FieldName == filter.FieldName.Replace("[", string.Empty)
                                                    .Replace("]", string.Empty).Trim());

                    if (pivotFilter == null)
                    {
                        // FirstValue is split on commas. For example, "North,South" gives [North,
                        // South], and an empty FirstValue gives one empty value.
                        SelectedPivotItems.Add(
                        new PivotFieldFilter
                        {
                            FieldName = filter.FieldName.Replace("[", string.Empty)
                                        .Replace("]", string.Empty).Trim(),
                            Values = filter.FirstValue.Split(",").ToList()
                        });
                    }
                    else
                    {
                        pivotFilter.Values = filter.FirstValue.Split(",").ToList();
                    }
                }
            }

            // For table templates, a row is flagged exactly when the template has a column with
            // that field name.
            if (_template is NavTableBase tableTemplate)
            {
                foreach (var selectedCol in tableTemplate.Columns)
                {
                    foreach (var selectedRow in dataList.FindAll(p => p.FieldName == selectedCol.FieldName))
                    {
                        selectedRow.Selected = true;
                    }
                }
            }

            if (_template is NavPivotTable or NavPivotChart)
            {
                NavPivotTable pivotTemplate = _template is NavPivotTable
                                ? (NavPivotTable)_template
                                : (NavPivotTable)((NavPivotChart)_template).Source;

                // A pivot with a ReportId takes its field list from that report through the
                // service. Otherwise the pivot's own areas decide the selection.
                bool pivotShared = pivotTemplate.ReportId.HasValue;

                if (pivotShared)
                {
                    var colList = WebReportService.GetWebReportColumns(pivotTemplate.ReportId.Value);
                    foreach (var col in colList.Data)
                    {
                        dataList
                            .FindAll(p => p.FieldName == col.Replace("[", string.Empty)
                                                .Replace("]", string.Empty).Trim())
                            .ForEach(c => c.Selected = true);
                    }

                    var pivTemplate = _template as NavPivotTable is not null
                        ? _template as NavPivotTable
                        : (_template as NavPivotChart).Source as NavPivotTable;

                    List<string> rowAndCol = pivTemplate.Columns.Select(x => x.FieldName).ToList();
                    rowAndCol.AddRange(pivTemplate.Rows.Select(y => y.Name));
                    rowAndCol.AddRange(pivTemplate.DataFields.Select(y => y.FieldName));

                    // Except skips state fields that the area lists already contain.
                    if (WebReportState.Value.SelectedFilters is not null)
                        rowAndCol.AddRange(WebReportState.Value.SelectedFilters.Except(rowAndCol));

                    // Sets every row's flag, so the final selection here is exactly the fields in
                    // the pivot columns, rows and data fields, plus the filter fields held in
                    // state.
                    foreach (var item in dataList)
                    {
                        if (rowAndCol.Any(r => r == item.FieldName))
                        {
                            item.Selected = true;
                        }
                        else
                        {
                            item.Selected = false;
                        }
                    }
                }
                else
                {
                    foreach (var col in pivotTemplate.Columns)
                    {
                        dataList
                            .FindAll(p => p.FieldName == col.FieldName)
                            .ForEach(c => c.Selected = true);
                    }

                    foreach (var row in pivotTemplate.Rows)
                    {
                        dataList
                            .FindAll(p => p.FieldName == row.Name)
                            .ForEach(c => c.Selected = true);

                        // This loop sits inside the rows loop, so it runs once per pivot row,
                        // writing the same values each time, and not at all when the pivot has no
                        // rows. Unlike the earlier pass, it applies filters of every Type.
                        foreach (var filter in Filters ?? new List<WebReportFilterDto>())
                        {
                            foreach (var filteredRow in dataList.FindAll(p => p.FieldName == filter.FieldName.Replace("[", string.Empty)
                                                    .Replace("]", string.Empty).Trim()))
                            {
                                filteredRow.Filter = (FilterOperandType)Enum.Parse(typeof(FilterOperandType), filter.OperandName);
                                filteredRow.FilterStr = GetFilterStringByFilter(filteredRow.Filter);
                                filteredRow.FilterValue1 = filter.FirstValue;
                                filteredRow.FilterValue2 = filter.SecondValue;
                            }
                        }
                    }

                    foreach (var dataField in pivotTemplate.DataFields)
                    {
                        dataList
                            .FindAll(p => p.FieldName == dataField.FieldName)
                            .ForEach(c => c.Selected = true);
                    }
                }
            }

            // OrderByDescending is stable, so checked rows come first and each group keeps the
            // order of _allColumns.
            return await Task.FromResult(dataList.OrderByDescending(p => p.Selected).ToList());
        }

        /// <summary>
        /// Comparison operands map to fixed symbols, and word operands map to localized texts.
        /// GetFilterType must stay the exact reverse of this mapping, or edited rows lose their
        /// operand.
        /// </summary>
        private string GetFilterStringByFilter(FilterOperandType filter)
        {
            return filter switch
            {
                FilterOperandType.None => string.Empty,
                FilterOperandType.EQUALTO => "=",
                FilterOperandType.NOTEQUALTO => "<>",
                FilterOperandType.LESS => "<",
                FilterOperandType.MORE => ">",
                FilterOperandType.LESSOREQUAL => "<=",
                FilterOperandType.MOREOREQUAL => ">=",
                FilterOperandType.LIKE => L["Filter.LIKE"],
                FilterOperandType.NotLIKE => L["Filter.NOTLIKE"],
                FilterOperandType.IN => L["Filter.IN"],
                FilterOperandType.NotIN => L["Filter.NOTIN"],
                FilterOperandType.BETWEEN => L["Filter.BETWEEN"],
                FilterOperandType.NotBETWEEN => L["Filter.NOTBETWEEN"],
                _ => string.Empty
            };
        }

        /// <summary>
        /// A failed result or any exception gives an empty list, so the value picker simply shows
        /// nothing.
        /// </summary>
        public List<string> GetFieldValues(string fieldName)
        {
            try
            {
                var values = WebReportService.GetWebReportFieldValues(ReportInfoDto.Id, fieldName);

                return values.Succeeded
                    ? values.Data.Items
                    : Enumerable.Empty<string>().ToList();
            }
            catch (Exception)
            {
                return Enumerable.Empty<string>().ToList();
            }
        }

        /// <summary>
        /// Sorting by the numeric value makes the list order independent of the order in which the
        /// enum members are declared.
        /// </summary>
        public List<string> GetFilterStrTypes()
        {
            var filterTypes = new List<string>();

            var filters = Enum.GetValues(typeof(FilterOperandType))
                             .Cast<FilterOperandType>()
                             .OrderBy(p => (int)p)
                             .ToList();

            foreach (var filter in filters)
            {
                filterTypes.Add(GetFilterStringByFilter(filter));
            }

            return filterTypes.ToList();
        }

        /// <summary>
        /// The reverse of GetFilterStringByFilter. Localized texts are compared in the current
        /// language, and blank or unknown text gives None.
        /// </summary>
        public FilterOperandType GetFilterType(string filterStr)
        {
            if (filterStr == "=")
            {
                return FilterOperandType.EQUALTO;
            }
            else if (filterStr == "<>")
            {
                return FilterOperandType.NOTEQUALTO;
            }
            else if (filterStr == "<")
            {
                return FilterOperandType.LESS;
            }
            else if (filterStr == ">")
            {
                return FilterOperandType.MORE;
            }
            else if (filterStr == "<=")
            {
                return FilterOperandType.LESSOREQUAL;
            }
            else if (filterStr == ">=")
            {
                return FilterOperandType.MOREOREQUAL;
            }
            else if (filterStr == L["Filter.LIKE"])
            {
                return FilterOperandType.LIKE;
            }
            else if (filterStr == L["Filter.NOTLIKE"])
            {
                return FilterOperandType.NotLIKE;
            }
            else if (filterStr == L["Filter.IN"])
            {
                return FilterOperandType.IN;
            }
            else if (filterStr == L["Filter.NOTIN"])
            {
                return FilterOperandType.NotIN;
            }
            else if (filterStr == L["Filter.BETWEEN"])
            {
                return FilterOperandType.BETWEEN;
            }
            else if (filterStr == L["Filter.NOTBETWEEN"])
            {
                return FilterOperandType.NotBETWEEN;
            }
            else
            {
                return FilterOperandType.None;
            }
        }

        /// <summary>
        /// Applies the operand picked as text and clears values the new operand cannot use. For
        /// example, switching from IN with "a,b" to "=" clears FilterValue1 because it holds a
        /// comma. Switching to LIKE keeps "abc" but clears FilterValue2, which only BETWEEN and
        /// NotBETWEEN use.
        /// </summary>
        protected void SetFilterType(FilterDataForEdit navTableFilter)
        {
            var index = GridData.FindIndex(i => i.FieldName == navTableFilter.FieldName);

            if (index != -1)
            {
                // Writes to the row stored in GridData, while the value checks below read
                // navTableFilter.Filter.
                GridData[index].Filter = GetFilterType(navTableFilter.FilterStr);

                if (string.IsNullOrWhiteSpace(navTableFilter.FilterStr))
                {
                    navTableFilter.FilterValue1 = string.Empty;
                    navTableFilter.FilterValue2 = string.Empty;
                }

                if (navTableFilter.Filter != FilterOperandType.BETWEEN
                    && navTableFilter.Filter != FilterOperandType.NotBETWEEN)
                    navTableFilter.FilterValue2 = string.Empty;

                if (navTableFilter.Filter != FilterOperandType.IN
                    && navTableFilter.Filter != FilterOperandType.NotIN
                    && !string.IsNullOrEmpty(navTableFilter.FilterValue1)
                    && navTableFilter.FilterValue1.Contains(","))
                    navTableFilter.FilterValue1 = string.Empty;
            }
        }

        /// <summary>
        /// Writes the checked field names to the state as the selected filters, then asks the
        /// parent to close. The callback is started without being awaited.
        /// </summary>
        public void OnDeleteFilterButtonClick(MouseEventArgs args)
        {
            WebReportFacade.UpdateSelectedFilters(SelectedKeys.ToList());

            if(OnCancelClicked.HasDelegate)
            {
                OnCancelClicked.InvokeAsync(null);
            }
        }

        /// <summary>
        /// Turns edited rows into query filters (Type 1), wrapping names in brackets, which is the
        /// reverse of the stripping done in CreateGridDataAsync. For example, Amount with MORE and
        /// 100 becomes "[Amount]", "MORE", "100".
        /// </summary>
        private void AddQueryFilters(List<FilterDataForEdit> selectedFilters, List<WebReportFilterDto> filters)
        {
            foreach (var filter in selectedFilters)
            {
                WebReportFilterDto reportFilter = new WebReportFilterDto
                {
                    FieldName = $"[{filter.FieldName}]",
                    OperandName = filter.Filter.ToString(),
                    FirstValue = filter.FilterValue1,
                    SecondValue = filter.FilterValue2,
                    FieldType = filter.FieldType,
                    Type = 1
                };

                filters.Add(reportFilter);
            }
        }

        /// <summary>
        /// Emits one IN filter (Type 0) for each pivot field that has values and a grid row. For
        /// example, Region with [North, South] gives "[Region]" IN "North,South". A field without a
        /// grid row is skipped.
        /// </summary>
        private void AddPivotFilters(List<WebReportFilterDto> filters)
        {
            //Gets the currently selected items in the pivot fields area
            //this loop FindAll command prevent to add empty filters to queried data
            foreach (var pivotFilter in SelectedPivotItems.FindAll(p => p.Values.Count > 0))
            {
                FilterDataForEdit filter = GridData.FirstOrDefault(f => f.FieldName == pivotFilter.FieldName);

                if (filter != null)
                {
                    WebReportFilterDto reportFilter = new WebReportFilterDto
                    {
                        FieldName = $"[{pivotFilter.FieldName}]",
                        OperandName = FilterOperandType.IN.ToString(),
                        FirstValue = string.Join(',', pivotFilter.Values),
                        FieldType = filter.FieldType,
                        Type = 0
                    };

                    filters.Add(reportFilter);
                }
            }
        }

        /// <summary>
        /// Gets called when apply button is clicked
        /// </summary>
        public void OnFilterClick(MouseEventArgs args)
        {
            // Pivot filters are added before query filters, and both go into one list sent with
            // the fetch.
            var filters = new List<WebReportFilterDto>();

            var cols = new List<WebReportColumnDto>();

            // A row counts as filtered only when its operand is not None and at least one of its
            // two values is not blank.
            var selectedFilters = GridData.FindAll(p => (int)p.Filter != (int)FilterOperandType.None
                                    && (!string.IsNullOrWhiteSpace(p.FilterValue1) || !string.IsNullOrWhiteSpace(p.FilterValue2)));

            AddPivotFilters(filters);
            AddQueryFilters(selectedFilters, filters);

            //Gets the newly selected columns from the grid
            if (_template is NavTableBase queryTableTemplate)
            {
                // Starts from the template's current columns, adds newly checked fields with their
                // field name as caption, and then removes unchecked ones. For example, template
                // [A, B] with SelectedKeys [B, C] ends as [B, C].
                foreach (var column in queryTableTemplate.Columns)
                {
                    cols.Add(new WebReportColumnDto
                    {
                        FieldName = column.FieldName,
                        Caption = column.Caption,
                        FieldType = column.FieldType,
                        Index = column.Index
                    });
                }

                foreach (var selectedCol in SelectedKeys)
                {
                    if (queryTableTemplate.Columns.FirstOrDefault(p => p.FieldName == selectedCol.ToString()) == null)
                    {
                        var column = _allColumns.FirstOrDefault(c => c.FieldName == selectedCol.ToString());
                        if (column != null)
                        {
                            cols.Add(new WebReportColumnDto
                            {
                                FieldName = column.FieldName,
                                FieldType = column.FieldType,
                                Caption = column.FieldName
                            });
                        }

                        // also enable newly created column
                        FilterDataForEdit item = GridData.FirstOrDefault(p => p.FieldName == selectedCol.ToString());
                        item.Selected = true;
                    }
                }

                // Removal runs after the additions, so it also drops template columns the user
                // unchecked.
                var unselected = cols.Select(s => s.FieldName).Except(SelectedKeys).ToList();
                foreach (var unSelectedItem in unselected)
                {
                    var col = cols.FirstOrDefault(p => p.FieldName == unSelectedItem.ToString());
                    cols.Remove(col);
                }
            }

            if (_template is NavPivotTable or NavPivotChart)
            {
                // newColums is a deferred query that also checks cols. Each field added below
                // therefore drops out of it at once, and a field gets a single entry: a column
                // placement wins over a row, and a row over a data field.
                IEnumerable<string> newSelectedItems = SelectedKeys.Except(cols.Select(s => s.FieldName));
                IEnumerable<WebReportFieldsDto> newColums = _allColumns.Where(x =>
                                    newSelectedItems.Any(n => n == x.FieldName)
                                    && !cols.Any(c => c.FieldName == x.FieldName));

                // Assumes the reloaded template is a pivot table or a pivot chart whose Source is
                // a pivot table.
                NavPivotTable oldPivot = _oldTemplate is NavPivotTable ? (NavPivotTable)_oldTemplate : (NavPivotTable)((NavPivotChart)_oldTemplate).Source;

                foreach (var item in oldPivot.Columns.Where(x => newColums.Any(y => y.FieldName == x.FieldName)))
                {
                    var newColumn = newColums.First(f => f.FieldName == item.FieldName);
                    cols.Add(new WebReportColumnDto
                    {
                        FieldName = newColumn.FieldName,
                        FieldType = newColumn.FieldType,
                        Caption = item.Caption,
                        PivotFieldType = PivotFieldType.Column
                    });
                }

                foreach (var item in oldPivot.Rows.Where(x => newColums.Any(y => y.FieldName == x.Name)))
                {
                    var newColumn = newColums.First(f => f.FieldName == item.Name);
                    cols.Add(new WebReportColumnDto
                    {
                        FieldName = newColumn.FieldName,
                        FieldType = newColumn.FieldType,
                        Caption = item.Caption,
                        PivotFieldType = PivotFieldType.Row
                    });
                }

                foreach (var item in oldPivot.DataFields.Where(x => newColums.Any(y => y.FieldName == x.FieldName)))
                {
                    var newColumn = newColums.First(f => f.FieldName == item.FieldName);
                    cols.Add(new WebReportColumnDto
                    {
                        FieldName = newColumn.FieldName,
                        FieldType = newColumn.FieldType,
                        Caption = item.Caption,
                        PivotFieldType = PivotFieldType.Data
                    });
                }

                // Checked fields not found in the old layout are added with their field name as
                // caption and no area.
                foreach (var newItem in newColums
                                            .Where(x => !cols.Any(c => c.FieldName == x.FieldName)))
                {
                    cols.Add(new WebReportColumnDto
                    {
                        FieldName = newItem.FieldName,
                        FieldType = newItem.FieldType,
                        Caption = newItem.FieldName,
                        PivotFieldType = PivotFieldType.Unused
                    });
                }
            }

            // The trailing true is passed with the new filters and columns. The component learns
            // of success only through the subscription below.
            WebReportFacade.FetchReportInfo(ReportInfoDto.Id,
                CurrentPage,
                PageSize,
                ShowAllData,
                filters,
                cols,
                true);

            // A second list holding only the query filters. The state keeps these, while pivot
            // choices are stored separately as SelectedPivotItems.
            List<WebReportFilterDto> onlyQueryFilters = new List<WebReportFilterDto>();
            AddQueryFilters(selectedFilters, onlyQueryFilters);

            // The handler reads SelectedKeys and SelectedPivotItems when the action arrives, not
            // now, and then unsubscribes every action of this component, so it runs once per
            // apply.
            Subscriber.SubscribeToAction<FetchReportInfoSuccessAction>
                (this, action =>
                {
                    WebReportFacade
                    .UpdateReporFilters(onlyQueryFilters,
                                        SelectedKeys.ToList(),
                                        SelectedPivotItems);

                    Subscriber.UnsubscribeFromAllActions(this);
                });

            // The parent is notified at once, without waiting for the fetch or awaiting the
            // callback.
            if(OnApplyClicked.HasDelegate)
            {
                OnApplyClicked.InvokeAsync(null);
            }
        }

        /// <summary>
        /// Closing the dialog does the same as the delete button: it stores the checked fields in
        /// state and raises the cancel callback.
        /// </summary>
        public async Task CloseModal()
        {
            OnDeleteFilterButtonClick(null);
        }

        /// <summary>
        /// Drops a pending success subscription so its handler cannot run after the component is
        /// gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Subscriber.UnsubscribeFromAllActions(this);
        }
    }
}
