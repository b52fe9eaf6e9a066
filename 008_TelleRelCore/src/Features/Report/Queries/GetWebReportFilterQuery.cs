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
    }
}
