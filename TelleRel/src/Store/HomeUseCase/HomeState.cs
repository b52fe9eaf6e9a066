/*
 * Immutable store state for the home page: the favorite, published and authorized report lists,
 * beside the loading flag and error message kept by StateBase. Every property is get-only, so a
 * change means building a new HomeState.
 */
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

        public HomeState(bool isLoading, string errorMessage, List<WebReportBrowserDto> favoriteReports, PaginatedList<WebReportBrowserDto> publishedReports, PaginatedList<WebReportBrowserDto> authorizedReports) : base(isLoading, errorMessage)
        {
            FavoriteReports = favoriteReports;
            PublishedReports = publishedReports;
            AuthorizedReports = authorizedReports;
        }
    }
}
