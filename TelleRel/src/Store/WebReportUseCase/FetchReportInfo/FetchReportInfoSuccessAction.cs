/*
 * Result of a successful report load. It carries the report info with any column rewrites already
 * applied, one page of rows as ExpandoObject, and the filters used for the query. The reducer
 * copies all three into state.
 */
using System.Collections.Generic;
using System.Dynamic;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;

namespace TelleRel.Store.WebReportUseCase.FetchReportInfo
{
    public class FetchReportInfoSuccessAction
    {
        public WebReportInfoDto ReportInfo { get; }
        /// <summary>
        /// Each row is an ExpandoObject, so its fields are read by name at runtime rather than
        /// through a fixed type.
        /// </summary>
        public PaginatedList<ExpandoObject> DataSource { get; }
        public List<WebReportFilterDto> Filters { get; }

        public FetchReportInfoSuccessAction(WebReportInfoDto reportInfo, PaginatedList<ExpandoObject> dataSource, List<WebReportFilterDto> filters)
        {
            ReportInfo = reportInfo;
            DataSource = dataSource;
            Filters = filters;
        }
    }
}
