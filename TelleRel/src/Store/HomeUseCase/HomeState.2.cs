/*
 * Snapshot of the home page: three report collections with get-only properties, plus the loading
 * flag and error message passed to StateBase. Reducers build a new instance for every change and
 * must pass every collection, copying the ones they leave untouched. FavoriteReports is a plain
 * list, while the other two are paginated.
 */
using System.Collections.Generic;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Store.Base;

namespace TelleRel.Store.HomeUseCase
{
    public class HomeState : StateBase
    {
        public List<WebReportBrowserDto> FavoriteReports { get; }
        public PaginatedList<WebReportBrowserDto> PublishedReports { get; }
        public PaginatedList<WebReportBrowserDto> AuthorizedReports { get; }

        public HomeState(bool isLoading, string errorMessage,
            List<WebReportBrowserDto> favoriteReports,
            PaginatedList<WebReportBrowserDto> publishedReports,
            PaginatedList<WebReportBrowserDto> authorizedReports) : base(isLoading, errorMessage)
        {
            FavoriteReports = favoriteReports;
            PublishedReports = publishedReports;
            AuthorizedReports = authorizedReports;
        }
    }
}
