/*
 * A Blazor popup that edits a web report's filters and visible fields through a Fluxor store. When
 * parameters arrive it loads every report field from WebReportService and builds one grid row per
 * field. It ticks the fields the template already shows, fills operators and values from the saved
 * filters, and for pivot templates also gathers the area fields and the value choices per pivot
 * field. The user edits one row at a time and picks pivot values, which are loaded lazily.
 * OnFilterClick turns GridData, SelectedKeys and SelectedPivotItems into filter and column lists,
 * asks the facade to fetch, and stores the choices after the first success action.
 */
using DevExpress.Blazor;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.NavTemplates;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Shared.Components.Popups.Filter.Data;
using TelleRel.Shared.Components.Popups.Filter.Model;
using TelleRel.Store.WebReportUseCase;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace TelleRel.Shared.Components.Popups.Filter
{
    /// <summary>
    /// Because it derives from FluxorComponent, injected IState values re-render it when they
    /// change. The one-shot action subscription made in OnFilterClick is released either in its own
    /// callback or in Dispose.
    /// </summary>
    public class FilterBase : FluxorComponent
    {
        #region params

        /// <summary>
        /// Read in OnParametersSetAsync, where its Id and Template drive field loading, captions
        /// and the grid's initial selection.
        /// </summary>
        [Parameter]
        public WebReportInfoDto WebReportInfo { get; set; }

        /// <summary>
        /// Only its Items are used, as DataSource.
        /// </summary>
        [Parameter]
        public PaginatedList<ExpandoObject> ReportData { get; set; }

        /// <summary>
        /// Saved filters, taken by reference into Filters, so ClearFilters changes the entries of
        /// the caller's list in place.
        /// </summary>
        [Parameter]
        public List<WebReportFilterDto> ReportFilters { get; set; }

        /// <summary>
        /// Set to true by OnFilterModalButtonClick.
        /// </summary>
        [Parameter]
        public bool Visible { get; set; }

        /// <summary>
        /// Invoked without awaiting, and only when a handler is attached.
        /// </summary>
        [Parameter]
        public EventCallback OnCancelClicked { get; set; }

        /// <summary>
        /// Invoked right after the fetch is dispatched, before its result arrives.
        /// </summary>
        [Parameter]
        public EventCallback OnApplyClicked { get; set; }

        #endregion params

        #region injects

        /// <summary>
        /// Supplies the operator texts. GetFilterStringByFilter and GetFilterType read the same
        /// keys, so the text-to-operator mapping holds only while both use them.
        /// </summary>
        [Inject]
        public INavLocalizer L { get; set; }

        /// <summary>
        /// Dispatches the report fetch and writes the selected fields, filters and pivot choices to
        /// the store.
        /// </summary>
        [Inject]
        public WebReportFacade WebReportFacade { get; set; }

        /// <summary>
        /// Called directly in OnParametersSetAsync and CreateGridDataAsync, and through reflection
        /// in GetFieldValues.
        /// </summary>
        [Inject]
        public IWebReportService WebReportService { get; set; }

        /// <summary>
        /// Provides SelectedPivotItems and SelectedFilters, which CreateGridDataAsync and the
        /// popup-opening code read.
        /// </summary>
        [Inject]
        public IState<WebReportState> WebReportState { get; set; }

        /// <summary>
        /// Used only for the one-shot subscription to the fetch success action in OnFilterClick.
        /// </summary>
        [Inject]
        public IActionSubscriber Subscriber { get; set; }

        #endregion injects

        #region members

        /// <summary>
        /// Null until the grid has rendered. OnAfterRender checks for that, but StopEditingAsync
        /// calls Refresh on it without a check.
        /// </summary>
        protected DxDataGrid<FilterDataForEdit> Grid;
        /// <summary>
        /// Built once in OnInitialized, so the operator texts reflect the localizer at that moment.
        /// </summary>
        protected List<string> FilterTypeList { get; set; }
        protected IEnumerable<ExpandoObject> DataSource { get; set; }
        protected PaginatedList<ExpandoObject> ReportDataDto;
        /// <summary>
        /// One row per report field, rebuilt on every parameter set and sorted by
        /// OrderQueryFieldData.
        /// </summary>
        protected List<FilterDataForEdit> GridData { get; set; }
        /// <summary>
        /// Field names the user has ticked. OnAfterRender copies this list onto the rows, and
        /// OnFilterClick derives the report columns from it.
        /// </summary>
        protected IEnumerable<string> SelectedKeys { get; set; }
        protected WebReportInfoDto ReportInfoDto;
        protected List<WebReportFilterDto> Filters;
        /// <summary>
        /// Current page, page size and show-all flag, passed unchanged to FetchReportInfo.
        /// </summary>
        protected int CurrentPage = 1;
        protected int PageSize = 50;
        protected bool ShowAllData = false;
        /// <summary>
        /// True only while no row is in edit mode; also true when GridData is empty.
        /// </summary>
        protected bool FilterButtonEnabled => GridData.All(p => !p.IsInEditMode);
        /// <summary>
        /// Field names, not captions, across all four pivot areas, with duplicates removed.
        /// </summary>
        protected IEnumerable<string> PivotAllFields { get; set; }
        /// <summary>
        /// One entry per pivot field. Its Values start empty and are filled on the first click for
        /// that field.
        /// </summary>
        protected List<PivotFieldFilter> PivotFieldList { get; set; }
        protected bool PivotTabVisible() => _template is NavPivotTable || _template is NavPivotChart;
        /// <summary>
        /// Set to 0 for pivot templates and 1 otherwise.
        /// </summary>
        protected int ActiveTabIndex { get; set; }
        /// <summary>
        /// Values picked per pivot field. AddPivotFilters turns every non-empty entry into an IN
        /// filter.
        /// </summary>
        protected List<PivotFieldFilter> SelectedPivotItems { get; set; }
        /// <summary>
        /// Captions of the fields in each pivot area, for display.
        /// </summary>
        protected IEnumerable<string> PivotRowFields { get; set; }
        protected IEnumerable<string> PivotColumnFields { get; set; }
        protected IEnumerable<string> PivotDataFields { get; set; }
        protected IEnumerable<string> PivotFilterFields { get; set; }
        
        /// <summary>
        /// The template from the parameters. It decides which branches run across the class.
        /// </summary>
        private NavObjectTemplateBase _template;
        /// <summary>
        /// Template from a fresh GetWebReportInfoAsync call. OnFilterClick reads pivot areas and
        /// captions from it.
        /// </summary>
        private NavObjectTemplateBase _oldTemplate;
        /// <summary>
        /// Every field of the report with its type name. GetFieldValues and the pivot filter
        /// parsing resolve CLR types from those names.
        /// </summary>
        private List<WebReportFieldsDto> _allColumns;

        #endregion members

        #region lifecycle

        /// <summary>
        /// Gives every collection an empty value so handlers and bindings work before parameters
        /// arrive.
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
            PivotAllFields = new List<string>();
            PivotFieldList = new List<PivotFieldFilter>();
            SelectedPivotItems = new List<PivotFieldFilter>();
        }

        /// <summary>
        /// Order matters here: _template and _allColumns must be set before CreateGridDataAsync and
        /// GetColumnCaption run, because both read them.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();

            ReportInfoDto = WebReportInfo;
            ReportDataDto = ReportData;
            DataSource = ReportDataDto.Items;

            _template = ReportInfoDto.Template;

            // The service result is used without a success check.
            _allColumns = WebReportService.GetWebReportFields(ReportInfoDto.Id).Data.Items;
            
            Filters = ReportFilters;
            GridData = await CreateGridDataAsync();
            
            // Select rows
            SelectedKeys = GridData.FindAll(p => p.Selected).Select(p => p.FieldName).ToList();

            ActiveTabIndex = _template is NavPivotTable || _template is NavPivotChart ? 0 : 1;

            // false yields captions for the area lists shown to the user.
            PivotRowFields = GetPivotRowFields(false);
            PivotColumnFields = GetPivotColumnFields(false);
            PivotDataFields = GetPivotDataFields(false);
            PivotFilterFields = GetPivotFilterFields(false);

            // Here the names come from the true branch, so PivotFieldList is keyed by field name.
            PivotAllFields = GetPivotAllFields();

            // Cleared so repeated parameter sets do not add duplicate entries.
            PivotFieldList.Clear();
            foreach (var item in PivotAllFields)
            {
                PivotFieldList.Add(new PivotFieldFilter
                {
                    FieldName = item,
                    Values = new List<ComboboxItem>(),
                    Caption = GetColumnCaption(item)
                });
            }
            
            // The reloaded template becomes _oldTemplate, the stored layout OnFilterClick reads
            // captions and areas from.
            var oldInfo = await WebReportService.GetWebReportInfoAsync(ReportInfoDto.Id);
            _oldTemplate = oldInfo.Data.Template;
            // Replaces the list CreateGridDataAsync just added pivot entries to, so those
            // additions do not outlive this method unless the state holds the same list.
            SelectedPivotItems = GetSelectedPivotItemsFromState();
        }

        /// <summary>
        /// Keeps the first occurrence of each name in area order. Rows [A], columns [B] and data
        /// [A, C] give [A, B, C].
        /// </summary>
        private IEnumerable<string> GetPivotAllFields()
        {
            var result = new List<string>();
            result.AddRange(GetPivotRowFields(true));
            result.AddRange(GetPivotColumnFields(true));
            result.AddRange(GetPivotDataFields(true));
            result.AddRange(GetPivotFilterFields(true));

            return result.GroupBy(x => x).Select(x => x.First()).ToList();
        }

        private List<PivotFieldFilter> GetSelectedPivotItemsFromState()
        {
            // A missing state list gives a fresh empty list rather than a shared one.
            return WebReportState.Value.SelectedPivotItems ?? new List<PivotFieldFilter>();
        }

        /// <summary>
        /// For a chart, the pivot table is its Source. With forAllFields the result holds field
        /// names, otherwise captions.
        /// </summary>
        private IEnumerable<string> GetPivotFilterFields(bool forAllFields)
        {
            if (_template is NavPivotTable || _template is NavPivotChart)
            {
                var pivotTemplate = _template as NavPivotTable ?? (_template as NavPivotChart).Source as NavPivotTable;

                return pivotTemplate.Filters.Select(p => forAllFields ? p.FieldName : p.Caption).ToList();
            }

            return new List<string>();
        }

        /// <summary>
        /// Only the name list is deduplicated; captions keep one entry per data field.
        /// </summary>
        private List<string> GetPivotDataFields(bool forAllFields)
        {
            if (_template is NavPivotTable || _template is NavPivotChart)
            {
                var pivotTemplate = _template as NavPivotTable ?? (_template as NavPivotChart).Source as NavPivotTable;
                if (forAllFields)
                    return pivotTemplate.DataFields.Select(p => p.FieldName).Distinct().ToList();
                else
                    return pivotTemplate.DataFields.Select(p => p.Caption).ToList();
            }

            return new List<string>();
        }

        private List<string> GetPivotColumnFields(bool forAllFields)
        {
            if (_template is NavPivotTable || _template is NavPivotChart)
            {
                var pivotTemplate = _template as NavPivotTable ?? (_template as NavPivotChart).Source as NavPivotTable;
                return pivotTemplate.Columns.Select(p => forAllFields ? p.FieldName : p.Caption).ToList();
            }

            return new List<string>();
        }

        /// <summary>
        /// Rows expose their field name as Name rather than FieldName.
        /// </summary>
        private List<string> GetPivotRowFields(bool forAllFields)
        {
            if (_template is NavPivotTable || _template is NavPivotChart)
            {
                var pivotTemplate = _template as NavPivotTable ?? (_template as NavPivotChart).Source as NavPivotTable;
                return pivotTemplate.Rows.Select(p => forAllFields ? p.Name : p.Caption).ToList();
            }
            
            return new List<string>();
        }

        /// <summary>
        /// Runs after every render and makes row flags match SelectedKeys. With rows A and B
        /// selected and keys [B, C], A is cleared, and B and C are set on both the row and the
        /// grid.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (Grid is not null)
            {
                // With no keys, rows keep their current flags; the clearing runs only when at
                // least one key exists.
                if (SelectedKeys.Any())
                {
                    var notSelectedItems = GridData.FindAll(p => p.Selected).Select(s => s.FieldName).Except(SelectedKeys).ToList();
                    foreach (var unSelectedItem in notSelectedItems)
                    {
                        GridData.FirstOrDefault(p => p.FieldName == unSelectedItem.ToString()).Selected = false;
                    }
                }

                foreach (var selectedRow in SelectedKeys)
                {
                    var item = GridData.FirstOrDefault(p => p.FieldName == selectedRow);
                    item.Selected = true;
                    Grid.SetDataRowSelected(item, true);
                }
            }
        }

        #endregion lifecycle

        #region Events

        /// <summary>
        /// For pivot templates the clicked item is a caption, so it is mapped back to its field
        /// name through Captions, falling back to the text itself.
        /// </summary>
        protected void HandleNavMultiSelectButtonClick(object rowItem)
        {
            var field = rowItem as string;
            if (field is null)
                return;
            field = _template switch
            {
                NavPivotTable p => p.Captions.FirstOrDefault(p => p.Caption == field)?.Name ?? field,
                NavPivotChart c => c.Source.Captions.FirstOrDefault(p => p.Caption == field)?.Name ?? field,
                _ => field
            };

            // Values are loaded once per field. Later clicks keep the list already fetched.
            if (PivotFieldList.First(x => x.FieldName == field).Values.Count > 0)
            {
                return;
            }
            else
            {
                PivotFieldList.First(x => x.FieldName == field).Values = GetFieldValues(field);
            }
        }

        /// <summary>
        /// A null selection is ignored. Otherwise the field's entry gets a copy of the chosen
        /// items.
        /// </summary>
        protected void HandlePivotItemsChanged(List<ComboboxItem> selectedItems, string pivotField)
        {
            if (selectedItems is null)
                return;

            SelectedPivotItems.FirstOrDefault(p => p.FieldName == pivotField).Values = selectedItems.ToList();
        }

        /// <summary>
        /// Only the row in edit mode accepts value changes.
        /// </summary>
        protected void HandleSelectedItemsChanged(List<ComboboxItem> selectedItems, FilterDataForEdit currentObj)
        {
            if (currentObj.IsInEditMode)
                currentObj.SelectedFilterValues = selectedItems;
        }

        /// <summary>
        /// Reloads pivot choices from the store, so picks that were never applied are dropped when
        /// the popup reopens.
        /// </summary>
        protected void OnFilterModalButtonClick(MouseEventArgs args)
        {
            Visible = true;
            SelectedPivotItems = GetSelectedPivotItemsFromState();
            StateHasChanged();
        }

        /// <summary>
        /// Replaces the row with the same FieldName. For IN or NOTIN with chosen values,
        /// FilterValue1 becomes their comma-joined form: 3 and 7 give "3,7". A CLEAR operator also
        /// clears the field's pivot values and its saved filter.
        /// </summary>
        public void UpdateGridData(FilterDataForEdit itemToUpdate)
        {
            var i = GridData.FindIndex(i => i.FieldName == itemToUpdate.FieldName);
            if (i != -1)
            {
                if ((itemToUpdate.Filter == FilterOperandType.IN || itemToUpdate.Filter == FilterOperandType.NOTIN) && itemToUpdate.SelectedFilterValues.Any())
                    itemToUpdate.FilterValue1 = string.Join(',', itemToUpdate.SelectedFilterValues.Select(x => x.Value.ToStringWithFormat()));

                GridData[i] = itemToUpdate;
            }

            if (itemToUpdate.Filter == FilterOperandType.CLEAR)
                ClearFilters(itemToUpdate);
        }

        /// <summary>
        /// Saved names may be bracketed, like "[Amount]", so brackets are stripped before
        /// comparing. The matching entry keeps its place in Filters, with operand CLEAR and empty
        /// values.
        /// </summary>
        private void ClearFilters(FilterDataForEdit itemToUpdate)
        {
            var pivotFilter = SelectedPivotItems.FirstOrDefault(p => p.FieldName == itemToUpdate.FieldName);
            if (pivotFilter is not null && pivotFilter.Values.Any())
            {
                pivotFilter.Values.Clear();
            }

            var stateFilter = Filters.FirstOrDefault(p => p.FieldName.Replace("[", string.Empty).Replace("]", string.Empty).Trim() == itemToUpdate.FieldName);
            if (stateFilter is not null)
            {
                stateFilter.OperandName = itemToUpdate.Filter.ToString();
                stateFilter.FirstValue = string.Empty;
                stateFilter.SecondValue = string.Empty;
            }
        }

        protected void OnValueCheckChanged(bool value, FilterDataForEdit currentObj)
        {
            // A new list is assigned rather than changing the old one, so the property gets a new
            // reference.
            var newSelected = SelectedKeys.ToList();
            if (value)
                newSelected.Add(currentObj.FieldName);
            else
                newSelected.Remove(currentObj.FieldName);

            SelectedKeys = newSelected;
        }

        /// <summary>
        /// At most one row can be in edit mode at a time; a click while another row is editing does
        /// nothing.
        /// </summary>
        protected void OnEditButtonClick(MouseEventArgs e, FilterDataForEdit currentObj)
        {
            if (!GridData.Any(p => p.IsInEditMode))
                currentObj.IsInEditMode = true;
        }

        /// <summary>
        /// Either way the row leaves edit mode, GridData is re-sorted into a new list, and the grid
        /// is refreshed.
        /// </summary>
        protected async Task StopEditingAsync(FilterDataForEdit item, bool shouldBeSaved)
        {
            if (shouldBeSaved)
            {
                UpdateGridData(item);
            }
            else
            {
                // Cancelling rebuilds the rows from Filters and copies the saved values into the
                // edited item itself, so the grid keeps the same row object. The pivot choices
                // not yet saved are kept.
                var pivotItems = SelectedPivotItems;
                // CreateGridDataAsync adds pivot entries to SelectedPivotItems, so this empty list
                // takes those writes before the old one is put back.
                SelectedPivotItems = new List<PivotFieldFilter>();
                var dataList = await CreateGridDataAsync();
                SelectedPivotItems = pivotItems;
                var updatedItem = dataList.FirstOrDefault(x => x.FieldName == item.FieldName);

                item.FieldName = updatedItem.FieldName;
                item.Filter = updatedItem.Filter;
                item.FilterStr = updatedItem.FilterStr;
                item.FilterValue1 = updatedItem.FilterValue1;
                item.FilterValue2 = updatedItem.FilterValue2;
                item.Selected = updatedItem.Selected;
                item.SelectedFilterValues = updatedItem.SelectedFilterValues;
            }
            item.IsInEditMode = false;
            GridData = OrderQueryFieldData(GridData);
            await Grid.Refresh();
        }

        /// <summary>
        /// Query and table columns are matched by FieldName, pivot captions by Name; an unknown
        /// field shows its own name.
        /// </summary>
        public string GetColumnCaption(string fieldName)
        {
            return _template switch
            {
                NavQueryTable q => q.Columns.FirstOrDefault(p => p.FieldName == fieldName)?.Caption ?? fieldName,
                NavTable t => t.Columns.FirstOrDefault(p => p.FieldName == fieldName)?.Caption ?? fieldName,
                NavPivotTable p => p.Captions.FirstOrDefault(p => p.Name == fieldName)?.Caption ?? fieldName,
                NavPivotChart c => c.Source.Captions.FirstOrDefault(p => p.Name == fieldName)?.Caption ?? fieldName,
                _ => fieldName
            };
        }
        #endregion Events

        #region HelperMethods

        /// <summary>
        /// Reads _allColumns, _template, Filters, SelectedPivotItems and WebReportState. It also
        /// adds or replaces entries in SelectedPivotItems. The work is synchronous; the result is
        /// only wrapped in a completed task.
        /// </summary>
        public async Task<List<FilterDataForEdit>> CreateGridDataAsync()
        {
            var dataList = new List<FilterDataForEdit>();

            // 1. Add all columns from params
            foreach (var column in _allColumns)
            {
                dataList.Add(new FilterDataForEdit
                {
                    FieldName = column.FieldName,
                    Caption = GetColumnCaption(column.FieldName),
                    FieldType = column.FieldType,
                    Filter = FilterOperandType.CLEAR,
                    FilterValue1 = string.Empty,
                    FilterValue2 = string.Empty,
                    SelectedFilterValues = new List<ComboboxItem>()
                });
            }

            // 2. Fill default values on Filters
            if (Filters is not null)
            {
                // Query filters
                foreach (var filter in Filters.FindAll(f => f.Type == WebReportFilterType.QueryFilter))
                {
                    // "[Amount]" matches the row "Amount". Enum.Parse is case-sensitive and throws
                    // for an operand name that is not in FilterOperandType.
                    foreach (var filteredRow in dataList.FindAll(p => p.FieldName == filter.FieldName.Replace("[",string.Empty).Replace("]", string.Empty).Trim()))
                    {
                        filteredRow.Filter = (FilterOperandType)Enum.Parse(typeof(FilterOperandType), filter.OperandName);
                        filteredRow.FilterStr = GetFilterStringByFilter(filteredRow.Filter);
                        filteredRow.FilterValue1 = filter.FirstValue;
                        filteredRow.FilterValue2 = filter.SecondValue;
                    }
                }

                // Pivot filters
                foreach (var filter in Filters.FindAll(f => f.Type == WebReportFilterType.PivotFilter))
                {
                    // FirstValue holds the comma-joined values AddPivotFilters wrote. On an Int32
                    // field, "3,7" becomes the items 3 and 7.
                    var pivotFilter = SelectedPivotItems.FirstOrDefault(p => p.FieldName == filter.FieldName.Replace("[", string.Empty).Replace("]", string.Empty).Trim());
                    var fieldName = filter.FieldName.Replace("[", string.Empty).Replace("]", string.Empty).Trim();
                    // The field's CLR type is resolved from its stored type name for the
                    // conversion below.
                    var fieldType = Type.GetType(_allColumns.FirstOrDefault(x => x.FieldName == fieldName).FieldType);

                    if (pivotFilter == null)
                    {
                        SelectedPivotItems.Add(new PivotFieldFilter
                        {
                            FieldName = fieldName,
                            Values = ConvertPivotItemsToTypeList(filter.FirstValue.Split(",").ToList(), fieldType)
                        });
                    }
                    else
                    {
                        pivotFilter.Values = ConvertPivotItemsToTypeList(filter.FirstValue.Split(",").ToList(), fieldType);
                    }
                }
            }

            // 3. Fill query columns as selected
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
            // 4. Fill pivot columns/rows/dataFields as selected
            if (_template is NavPivotTable || _template is NavPivotChart)
            {
                var pivotTemplate = _template as NavPivotTable ?? (_template as NavPivotChart).Source as NavPivotTable;
                // With a ReportId, the loop at the end sets every row's Selected from rowAndCol.
                // This replaces the marks made from colList and from step 3.
                if(pivotTemplate.ReportId.HasValue)
                {
                    var colList = WebReportService.GetWebReportColumns(pivotTemplate.ReportId.Value);
                    foreach (var col in colList.Data)
                    {
                        dataList.FindAll(p => p.FieldName == col.Replace("[", string.Empty).Replace("]", string.Empty).Trim()).ForEach(c => c.Selected = true);
                    }
                    // All selected values
                    NavPivotTable pivTemplate;
                    if (_template is NavPivotTable)
                        pivTemplate = _template as NavPivotTable;
                    else
                        pivTemplate = (_template as NavPivotChart).Source as NavPivotTable;

                    var rowAndCol = pivTemplate.Columns.Select(x => x.FieldName).ToList();
                    rowAndCol.AddRange(pivTemplate.Rows.Select(y => y.Name));
                    rowAndCol.AddRange(pivTemplate.DataFields.Select(y => y.FieldName));
                    if(WebReportState.Value.SelectedFilters is not null)
                        rowAndCol.AddRange(WebReportState.Value.SelectedFilters.Except(rowAndCol));
               
                    foreach (var item in dataList)
                    {
                        if (rowAndCol.Any(r => r == item.FieldName))
                            item.Selected = true;
                        else
                            item.Selected = false;
                    }
                } else
                {
                    // Without a ReportId, the areas are only added to the selection. The saved
                    // filters are applied again once per row field, and each pass writes the same
                    // values.
                    foreach (var col in pivotTemplate.Columns)
                    {
                        dataList.FindAll(p => p.FieldName == col.FieldName).ForEach(c => c.Selected = true);
                    }

                    foreach (var row in pivotTemplate.Rows)
                    {
                        dataList.FindAll(p => p.FieldName == row.Name).ForEach(c => c.Selected = true);
                        foreach (var filter in Filters ?? new List<WebReportFilterDto>())
                        {
                            foreach (var filteredRow in dataList.FindAll(rowFilter => rowFilter.FieldName == filter.FieldName.Replace("[", string.Empty).Replace("]", string.Empty).Trim()))
                            {
                                // Pivot filters parse to IN here, the operand AddPivotFilters
                                // gives them.
                                filteredRow.Filter = (FilterOperandType)Enum.Parse(typeof(FilterOperandType), filter.OperandName);
                                filteredRow.FilterStr = GetFilterStringByFilter(filteredRow.Filter);
                                filteredRow.FilterValue1 = filter.FirstValue;
                                filteredRow.FilterValue2 = filter.SecondValue;
                            }
                        }
                    }

                    foreach (var dataField in pivotTemplate.DataFields)
                    {
                        dataList.FindAll(p => p.FieldName == dataField.FieldName).ForEach(c => c.Selected = true);
                    }
                }
            }

            return await Task.FromResult(OrderQueryFieldData(dataList));
        }

        private List<ComboboxItem> ConvertPivotItemsToTypeList(List<string> values, Type type)
        {
            // Capacity is preset to the number of input values, one item per value.
            List<ComboboxItem> allValues = new List<ComboboxItem>(values.Count());
            if (type == typeof(string))
            {
                foreach (var val in values)
                {
                    allValues.Add(new ComboboxItem
                    {
                        Text = val,
                        Value = val
                    });
                }

                // String fields keep each value as both text and value, without conversion.
                return allValues;
            }

            foreach (var val in values)
            {
                // Blank values and values starting with "@" stay strings. Every other value goes
                // through Convert.ChangeType with the invariant culture it was stored in and throws
                // if it does not parse as the field type. For an int field, "12" becomes 12.
                allValues.Add(new ComboboxItem()
                {
                    Text = val,
                    Value = !(val == null || (!val.ToString().StartsWith("@") && !string.IsNullOrWhiteSpace(val.ToString()))) ? val.ToString() : Convert.ChangeType(val, type, CultureInfo.InvariantCulture)
                });
            }

            return allValues;
        }

        /// <summary>
        /// Selected rows come first. Within each group, rows with operator text come before rows
        /// without, because false sorts before true. LINQ ordering is stable, so the order within a
        /// group stays the same.
        /// </summary>
        private List<FilterDataForEdit> OrderQueryFieldData(List<FilterDataForEdit> data)
        {
            return data.OrderByDescending(p => p.Selected).ThenBy(x =>
                string.IsNullOrEmpty(x.FilterStr)).ToList();
        }

        /// <summary>
        /// Comparison operators map to symbols and word operators to localized text; CLEAR and any
        /// other value give an empty string.
        /// </summary>
        private string GetFilterStringByFilter(FilterOperandType filter)
        {
            return filter switch
            {
                FilterOperandType.EQUALS => "=",
                FilterOperandType.NOTEQUALS => "<>",
                FilterOperandType.LESSTHAN => "<",
                FilterOperandType.GREATERTHAN => ">",
                FilterOperandType.LESSTHANOREQUAL => "<=",
                FilterOperandType.GREATERTHANOREQUAL => ">=",
                FilterOperandType.LIKE => L["Filter.LIKE"],
                FilterOperandType.NOTLIKE => L["Filter.NOTLIKE"],
                FilterOperandType.IN => L["Filter.IN"],
                FilterOperandType.NOTIN => L["Filter.NOTIN"],
                FilterOperandType.BETWEEN => L["Filter.BETWEEN"],
                FilterOperandType.NOTBETWEEN => L["Filter.NOTBETWEEN"],
                _ => string.Empty
            };
        }

        /// <summary>
        /// Reflection is needed because the generic type argument comes from the field's type name
        /// at runtime. FieldType "System.Int32" calls
        /// GetWebReportFieldValuesByType&lt;int&gt;(reportId, fieldName). Any exception, or an
        /// unsuccessful result, gives an empty list. Text is the formatted value and Value the raw
        /// one.
        /// </summary>
        public List<ComboboxItem> GetFieldValues(string fieldName)
        {
            try
            {
                var rawResult = WebReportService.GetType().GetMethod(nameof(WebReportService.GetWebReportFieldValuesByType)).MakeGenericMethod(Type.GetType(_allColumns.First(x => x.FieldName == fieldName).FieldType))
                    .Invoke(WebReportService, new object[] { ReportInfoDto.Id, fieldName });

                var fieldValuesResult = (Result<PaginatedList<object>>)rawResult;
                if (fieldValuesResult.Succeeded)
                {
                    var values = new List<ComboboxItem>(fieldValuesResult.Data.Items.Count);
                    foreach (var item in fieldValuesResult.Data.Items)
                    {
                        values.Add(new ComboboxItem() { Text = item.ToStringWithFormat(), Value = item });
                    }
                    return values;
                }

                return Enumerable.Empty<ComboboxItem>().ToList();
            }
            catch (Exception)
            {
                return Enumerable.Empty<ComboboxItem>().ToList();
            }
        }

        public List<string> GetFilterStrTypes()
        {
            var filterTypes = new List<string>();
            // Ordered by numeric enum value, so the list follows the enum's declaration order
            // whatever the names; CLEAR contributes the empty text.
            var allFilterTypes = Enum.GetValues(typeof(FilterOperandType)).Cast<FilterOperandType>().OrderBy(p => (int)p).ToList();
            foreach (var filter in allFilterTypes)
            {
                filterTypes.Add(GetFilterStringByFilter(filter));
            }
            // Each text once: the enum names most operators several ways.
            return filterTypes.Distinct().ToList();
        }

        /// <summary>
        /// The inverse of GetFilterStringByFilter. Localized texts are read at call time, and any
        /// unmatched text, including an empty one, maps to CLEAR.
        /// </summary>
        public FilterOperandType GetFilterType(string filterStr)
        {
            if (filterStr == "=")
            {
                return FilterOperandType.EQUALS;
            }
            else if (filterStr == "<>")
            {
                return FilterOperandType.NOTEQUALS;
            }
            else if (filterStr == "<")
            {
                return FilterOperandType.LESSTHAN;
            }
            else if (filterStr == ">")
            {
                return FilterOperandType.GREATERTHAN;
            }
            else if (filterStr == "<=")
            {
                return FilterOperandType.LESSTHANOREQUAL;
            }
            else if (filterStr == ">=")
            {
                return FilterOperandType.GREATERTHANOREQUAL;
            }
            else if (filterStr == L["Filter.LIKE"])
            {
                return FilterOperandType.LIKE;
            }
            else if (filterStr == L["Filter.NOTLIKE"])
            {
                return FilterOperandType.NOTLIKE;
            }
            else if (filterStr == L["Filter.IN"])
            {
                return FilterOperandType.IN;
            }
            else if (filterStr == L["Filter.NOTIN"])
            {
                return FilterOperandType.NOTIN;
            }
            else if (filterStr == L["Filter.BETWEEN"])
            {
                return FilterOperandType.BETWEEN;
            }
            else if (filterStr == L["Filter.NOTBETWEEN"])
            {
                return FilterOperandType.NOTBETWEEN;
            }
            return FilterOperandType.CLEAR;
        }

        /// <summary>
        /// Sets the row's operator from its text, then clears values that no longer fit. A blank
        /// operator clears both values, and only BETWEEN or NOTBETWEEN keeps a second value.
        /// Switching from IN with "3,7" to "=" clears "3,7", since a comma-joined list fits only IN
        /// and NOTIN.
        /// </summary>
        protected void SetFilterType(FilterDataForEdit navTableFilter)
        {
            var i = GridData.FindIndex(i => i.FieldName == navTableFilter.FieldName);
            if (i != -1)
            {
                GridData[i].Filter = GetFilterType(navTableFilter.FilterStr);
                if (string.IsNullOrWhiteSpace(navTableFilter.FilterStr))
                {
                    navTableFilter.FilterValue1 = string.Empty;
                    navTableFilter.FilterValue2 = string.Empty;
                }
                // These checks read navTableFilter.Filter, which is the row just updated when the
                // caller passes the grid row itself.
                if (navTableFilter.Filter != FilterOperandType.BETWEEN && navTableFilter.Filter != FilterOperandType.NOTBETWEEN)
                    navTableFilter.FilterValue2 = string.Empty;
                if (navTableFilter.Filter != FilterOperandType.IN && navTableFilter.Filter != FilterOperandType.NOTIN && (navTableFilter.FilterValue1 != null && !string.IsNullOrEmpty(navTableFilter.FilterValue1.ToString()) && navTableFilter.FilterValue1.ToStringWithFormat().Contains(",")))
                    navTableFilter.FilterValue1 = string.Empty;
            }
        }

        public void OnDeleteFilterButtonClick(MouseEventArgs args)
        {
            // Stores the ticked fields in the store, then invokes the cancel callback without
            // awaiting.
            WebReportFacade.UpdateSelectedFilters(SelectedKeys.ToList());

            if (OnCancelClicked.HasDelegate)
            {
                OnCancelClicked.InvokeAsync(null);
            }
        }

        /// <summary>
        /// Wraps names in brackets, the form the readers of Filters strip again. The operand is the
        /// enum name, values are formatted, and null values stay null.
        /// </summary>
        private void AddQueryFilters(List<FilterDataForEdit> selectedFilters, List<WebReportFilterDto> filters)
        {
            foreach (var colFilter in selectedFilters)
            {
                var newFilter = new WebReportFilterDto
                {
                    FieldName = "[" + colFilter.FieldName + "]",
                    OperandName = colFilter.Filter.ToString(),
                    FirstValue = colFilter.FilterValue1 == null ? null : colFilter.FilterValue1.ToStringWithFormat(),
                    SecondValue = colFilter.FilterValue2 == null ? null : colFilter.FilterValue2.ToStringWithFormat(),
                    FieldType = colFilter.FieldType,
                    Type = WebReportFilterType.QueryFilter
                };
                filters.Add(newFilter);
            }
        }

        private void AddPivotFilters(List<WebReportFilterDto> filters)
        {
            // A filter is built only for a field with at least one chosen value and a row in
            // GridData. Its operand is always IN, with the values in their invariant form joined by
            // ','.
            foreach (var pivotFilter in SelectedPivotItems.FindAll(p => p.Values.Count > 0))
            {
                var colFilter = GridData.FirstOrDefault(f => f.FieldName == pivotFilter.FieldName);
                if (colFilter is not null)
                {
                    var newFilter = new WebReportFilterDto
                    {
                        FieldName = "[" + pivotFilter.FieldName + "]",
                        OperandName = FilterOperandType.IN.ToString(),
                        FirstValue = string.Join(',', pivotFilter.Values.Select(x => x.Value.ToStringWithFormat())),
                        FieldType = colFilter.FieldType,
                        Type = WebReportFilterType.PivotFilter
                    };
                    filters.Add(newFilter);
                }
            }
        }

        /// <summary>
        /// Pivot filters are added before query filters, and both go into the fetch. Only the query
        /// filters, the ticked fields and the pivot choices are saved to the store, and only after
        /// a success action.
        /// </summary>
        public void OnFilterClick(MouseEventArgs args)
        {            
            var cols = new List<WebReportColumnDto>();

            var filters = new List<WebReportFilterDto>();
            // Only rows with an operator other than CLEAR become query filters.
            var allFilters = GridData.FindAll(p => p.Filter is not FilterOperandType.CLEAR);

            AddPivotFilters(filters);
            AddQueryFilters(allFilters, filters);

            // Query Template
            if (_template is NavTableBase tableTemplate)
            {
                // Starts from the template's current columns, keeping their captions and indexes.
                foreach (NavTableColumn col in tableTemplate.Columns)
                {
                    cols.Add(new WebReportColumnDto { FieldName = col.FieldName, Caption = col.Caption, FieldType = col.FieldType, Index = col.Index });
                }

                // Ticked fields missing from the template are added from _allColumns with the
                // field name as caption, and their rows are marked Selected.
                foreach (var selectedCol in SelectedKeys)
                {
                    if (tableTemplate.Columns.FirstOrDefault(p => p.FieldName == selectedCol.ToString()) == null)
                    {
                        var newCol = _allColumns.FirstOrDefault(c => c.FieldName == selectedCol.ToString());
                        if (newCol is not null)
                        {
                            cols.Add(new WebReportColumnDto
                            {
                                FieldName = newCol.FieldName,
                                FieldType = newCol.FieldType,
                                Caption = newCol.FieldName
                            });
                        }
                        var selectedData = GridData.FirstOrDefault(p => p.FieldName == selectedCol.ToString());
                        selectedData.Selected = true;
                    }
                }

                // Columns that are not ticked are then removed. Template A, B with ticked B, C
                // gives [B, C].
                var notSelectedItems = cols.Select(s => s.FieldName).Except(SelectedKeys).ToList();
                foreach (var unSelectedItem in notSelectedItems)
                {
                    var removedRow = cols.FirstOrDefault(p => p.FieldName == unSelectedItem.ToString());
                    cols.Remove(removedRow);
                }
            }
            // Pivot Template
            if (_template is NavPivotTable || _template is NavPivotChart)
            {
                // Both queries are deferred and re-read cols each time they run. A field added in
                // one loop drops out of newColums for the later loops, so it lands in the first
                // area of the stored template that holds it: columns, then rows, then data fields.
                var newSelectedItems = SelectedKeys.Except(cols.Select(s => s.FieldName));
                var newColums = _allColumns.Where(x => newSelectedItems.Any(n => n == x.FieldName) && !cols.Any(c => c.FieldName == x.FieldName));

                // Areas and captions come from the stored template loaded in OnParametersSetAsync,
                // not from the edited one.
                var oldPivotTemplate = _oldTemplate as NavPivotTable ?? (_oldTemplate as NavPivotChart).Source as NavPivotTable;

                foreach (var item in oldPivotTemplate.Columns.Where(x => newColums.Any(y => y.FieldName == x.FieldName)))
                {
                    var newColumn = newColums.First(f => f.FieldName == item.FieldName);
                    cols.Add(new WebReportColumnDto
                    {
                        FieldName = newColumn.FieldName,
                        FieldType = newColumn.FieldType,
                        Caption = item.Caption,
                        PivotFieldType = PivotFieldType.ColumnArea
                    });
                }

                foreach (var item in oldPivotTemplate.Rows.Where(x => newColums.Any(y => y.FieldName == x.Name)))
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

                foreach (var item in oldPivotTemplate.DataFields.Where(x => newColums.Any(y => y.FieldName == x.FieldName)))
                {
                    var newColumn = newColums.First(f => f.FieldName == item.FieldName);
                    cols.Add(new WebReportColumnDto
                    {
                        FieldName = newColumn.FieldName,
                        FieldType = newColumn.FieldType,
                        Caption = item.Caption,
                        PivotFieldType = PivotFieldType.DataField
                    });
                }

                // add filters as columns if not columns nor rows
                foreach (var item in newColums.Where(x => !cols.Any(y => y.FieldName == x.FieldName)))
                {
                    cols.Add(new WebReportColumnDto
                    {
                        FieldName = item.FieldName,
                        FieldType = item.FieldType,
                        Caption = item.FieldName,
                        PivotFieldType = PivotFieldType.Unspecified
                    });
                }
            }

            // Sends the filters and columns built above together with the current paging values.
            WebReportFacade.FetchReportInfo(ReportInfoDto.Id, CurrentPage, PageSize, ShowAllData, filters, cols, true);

            var onlyQueryFilters = new List<WebReportFilterDto>();
            // A separate list without pivot filters, because pivot choices are saved through
            // SelectedPivotItems instead.
            AddQueryFilters(allFilters, onlyQueryFilters);

            // The callback runs on the first success action and then removes every subscription of
            // this component. It reads SelectedKeys and SelectedPivotItems when it runs, not at
            // the click.
            Subscriber.SubscribeToAction<Store.WebReportUseCase.FetchReportInfo.FetchReportInfoSuccessAction>(this, action =>
            {
                WebReportFacade.UpdateReporFilters(onlyQueryFilters, SelectedKeys.ToList(), SelectedPivotItems);
                Subscriber.UnsubscribeFromAllActions(this);
            });

            if (OnApplyClicked.HasDelegate)
            {
                OnApplyClicked.InvokeAsync(null);
            }
        }

        /// <summary>
        /// Takes the same path as OnDeleteFilterButtonClick: the ticked fields are stored and the
        /// cancel callback is invoked.
        /// </summary>
        public async Task CloseModal()
        {
            OnDeleteFilterButtonClick(null);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Also removes a pending one-shot subscription, so its callback cannot run after
            // disposal.
            Subscriber.UnsubscribeFromAllActions(this);
        }
        #endregion HelperMethods


    }
}
