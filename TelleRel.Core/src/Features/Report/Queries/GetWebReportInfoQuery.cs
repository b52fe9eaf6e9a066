/*
 * MediatR request for one report's information, identified by Id and returned as a
 * WebReportInfoDto.
 */
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;

namespace TelleRel.Core.Features.Report.Queries
{
    public class GetWebReportInfoQuery : global::MediatR.IRequest<Result<WebReportInfoDto>>
    {
        public int Id { get; set; }
    }
}
