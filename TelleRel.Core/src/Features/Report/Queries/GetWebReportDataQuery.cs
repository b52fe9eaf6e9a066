/*
 * MediatR request for a report's rows as ExpandoObject records, so the result needs no fixed row
 * type, with its own page size, current page, filters and column orderings.
 */
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;
using System.Collections.Generic;
using System.Dynamic;

namespace TelleRel.Core.Features.Report.Queries
{
    public class GetWebReportDataQuery : global::MediatR.IRequest<Result<PaginatedList<ExpandoObject>>>
    {
        public int Id { get; set; }
        public int PageSize { get; set; }
        public int CurrentPage { get; set; }
        public bool ShowAll { get; set; }
        public List<WebReportFilterDto> Filters { get; set; }
        public List<ColumnOrderByDto> Orders { get; set; }
    }
}
