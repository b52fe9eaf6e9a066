/*
 * Parameters for loading one report's info, filters and a page of data. The reducer copies only
 * IsLoading and Orders into state right away.
 */
using System.Collections.Generic;
using NavSmartLib.Shared.Models.DTOs.WebReports;

namespace TelleRel.Store.WebReportUseCase.FetchReportInfo
{
    public class FetchReportInfoAction
    {
        #region Props

        public int ReportId { get; set; }
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public bool ShowAllData { get; set; }
        /// <summary>
        /// Null keeps the server's saved filters, while an empty list replaces them with none.
        /// </summary>
        public List<WebReportFilterDto> Filters { get; set; }
        public List<WebReportColumnDto> Columns { get; set; }
        public bool IsLoading { get; set; }
        public List<ColumnOrderByDto> Orders { get; set; }

        #endregion
    }
}
