/*
 * MediatR request for the contents of a report folder, returned as a browser container; it has its
 * own sort string, page, page size and generic filters.
 */
using NavSmartLib.Shared.Models;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;
using System.Collections.Generic;

namespace TelleRel.Core.Features.Report.Queries
{
    public class GetWebReportListQuery : global::MediatR.IRequest<Result<WebReportBrowserContainerDto>>
    {
        public int FolderId { get; set; }
        /// <summary>
        /// Nullable, so a request may leave the user or the group unset.
        /// </summary>
        public int? UserId { get; set; }
        public int? GroupId { get; set; }
        public string Sort { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
        public List<Filter> Filters { get; set; }
    }
}
