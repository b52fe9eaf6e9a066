/*
 * Replaces the selected pivot field filters held in state.
 */
using System.Collections.Generic;
using TelleRel.Shared.Components.Popups.Filter.Model;

namespace TelleRel.Store.WebReportUseCase.PivotItems
{
    public class UpdateSelectedPivotItemsAction
    {
        public List<PivotFieldFilter> SelectedPivotItems { get; set; }
    }
}
