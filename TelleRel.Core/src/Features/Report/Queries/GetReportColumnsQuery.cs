/*
 * MediatR request for the column names of the report with this Id, returned as a plain string
 * list.
 */
using NavSmartLib.Shared.Models.WrapperModels;
using System.Collections.Generic;

namespace TelleRel.Core.Features.Report.Queries
{
    public class GetReportColumnsQuery : global::MediatR.IRequest<Result<List<string>>>
    {
        public int Id { get; set; }
    }
}
