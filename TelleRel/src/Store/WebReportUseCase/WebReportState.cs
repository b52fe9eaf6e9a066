/*
 * Immutable snapshot of the report feature. It holds loading and error from StateBase, the folder
 * browser, the current report's info, data and filters, the user's selections and the sort orders.
 * Reducers build a new instance for every change, passing most values through from the old
 * instance. The properties are get-only, but the lists themselves are mutable objects that
 * reducers hand from one snapshot to the next.
 */
using System.Collections.Generic;
using System.Dynamic;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Shared.Components.Popups.Filter.Model;
using TelleRel.Store.Base;

namespace TelleRel.Store.WebReportUseCase
{
    public class WebReportState : StateBase
    {
        /// <summary>
        /// Stores exactly the reference given to the constructor. Callers see it only through the
        /// Clone call in the getter.
        /// </summary>
        private List<PivotFieldFilter> _selectedPivotItems;

        public WebReportInfoDto CurrentReportInfo { get; }
        public PaginatedList<ExpandoObject> CurrentReportData { get; }
        public WebReportBrowserContainerDto WebReportBrowserContainerDto { get; }
        public List<WebReportFilterDto> CurrentReportFilters { get; }
        public string CurrentReportsFolderName { get; }
        public List<ColumnOrderByDto> Orders { get; }

        public List<string> SelectedFilters { get; }

        public List<PivotFieldFilter> SelectedPivotItems
        {
            // Runs the Clone extension on each read, so reducers that pass
            // state.SelectedPivotItems forward pass the result of that call.
            get => _selectedPivotItems.Clone();
        }


        /// <summary>
        /// The ten parameters are positional, and every reducer depends on this exact order.
        /// </summary>
        public WebReportState(
            bool isLoading,
            string errorMessage,
            WebReportInfoDto currentReportInfo,
            PaginatedList<ExpandoObject> currentReportData,
            WebReportBrowserContainerDto webReportBrowserContainerDto,
            string currentReportsFolderName,
            List<WebReportFilterDto> currentReportFilters,
            List<string> selectedFilters,
            List<PivotFieldFilter> selectedPivotItems,
            List<ColumnOrderByDto> orders) : base(isLoading, errorMessage)
        {
            CurrentReportInfo = currentReportInfo;
            CurrentReportData = currentReportData;
            WebReportBrowserContainerDto = webReportBrowserContainerDto;
            CurrentReportsFolderName = currentReportsFolderName;
            CurrentReportFilters = currentReportFilters;
            SelectedFilters = selectedFilters;
            _selectedPivotItems = selectedPivotItems;
            Orders = orders;
        }

        /// <summary>
        /// The initial state is not loading, has no error and has an empty folder name; every other
        /// field is null.
        /// </summary>
        public static WebReportState InitState() => new WebReportState(
            false,
            null,
            null,
            null,
            null,
            string.Empty,
            null,
            null,
            null,
            null);
    }
}
