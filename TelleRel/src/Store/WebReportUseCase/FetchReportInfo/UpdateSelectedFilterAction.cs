/*
 * Replaces only the selected filter strings and leaves the rest of the state unchanged.
 */
using System.Collections.Generic;

namespace TelleRel.Store.WebReportUseCase.FetchReportInfo
{
    public class UpdateSelectedFilterAction
    {
        public List<string> SelectedFilters { get; set; }
    }
}
