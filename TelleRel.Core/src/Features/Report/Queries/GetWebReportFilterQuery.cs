using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;
using System.Collections.Generic;

namespace TelleRel.Core.Features.Report.Queries
{
    /// <summary>
    /// Returns the filters defined for the report with this Id.
    /// </summary>
    public class GetWebReportFilterQuery : global::MediatR.IRequest<Result<List<WebReportFilterDto>>>
    {
        public int Id { get; set; }

        /// <summary>With GetWithValue, only the filter of the column FilterWithColumnName is returned, with its values; the report's data must be loaded.</summary>
        public bool GetWithValue { get; set; }
        public string FilterWithColumnName { get; set; }
    }
}
