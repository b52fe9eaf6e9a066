/*
 * MediatR request for a report's field descriptions, returned a page at a time using the inherited
 * pagination settings.
 */
using NavSmartLib.Shared.Models;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;

namespace TelleRel.Core.Features.Report.Queries
{
    public class GetReportFieldsQuery : RequestPaginationQuery, global::MediatR.IRequest<Result<PaginatedList<WebReportFieldsDto>>>
    {
        public int Id { get; set; }
    }
}
