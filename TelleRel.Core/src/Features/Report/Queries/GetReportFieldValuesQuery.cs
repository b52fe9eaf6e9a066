/*
 * MediatR request for the values of one named field of a report, paged by the inherited pagination
 * settings.
 */
using NavSmartLib.Shared.Models;
using NavSmartLib.Shared.Models.WrapperModels;

namespace TelleRel.Core.Features.Report.Queries
{
    public class GetReportFieldValuesQuery : RequestPaginationQuery, global::MediatR.IRequest<Result<PaginatedList<string>>>
    {
        public int Id { get; set; }
        public string FieldName { get; set; }
    }
}
