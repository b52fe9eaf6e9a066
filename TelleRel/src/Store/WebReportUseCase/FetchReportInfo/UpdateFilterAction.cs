/*
 * Replaces the report filters, the selected filter names and the selected pivot items in one step.
 * Any list left unset becomes null in state.
 */
using System.Collections.Generic;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using TelleRel.Shared.Components.Popups.Filter.Model;

namespace TelleRel.Store.WebReportUseCase.FetchReportInfo
{
    public class UpdateFilterAction
    {
        public List<WebReportFilterDto> Filters { get; set; }
        public List<string> SelectedFilters { get; set; }
        public List<PivotFieldFilter> SelectedPivotItems { get; set; }
    }
}
