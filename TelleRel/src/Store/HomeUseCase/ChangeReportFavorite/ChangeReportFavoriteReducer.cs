/*
 * Applies one favorite change to all three Home lists. It sets Favorite on the matching report
 * objects in place and trims the fetched favorites to those still marked. It then builds a new
 * HomeState that reuses those same list objects, with loading and error carried over.
 */
using Fluxor;
using NavSmartLib.Shared.Models.WrapperModels;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using System.Linq;

namespace TelleRel.Store.HomeUseCase.ChangeReportFavorite;

public static class ChangeReportFavoriteReducer
{
    [ReducerMethod]
    public static HomeState ChangeReportFavoriteResultAction(HomeState state,
        ChangeReportFavoriteResultAction action)
    {
        var favoriteReports = action.FavoriteReports;


        if (favoriteReports != null)
        {
            var selectedReport = favoriteReports.FirstOrDefault(f => f.Id.Equals(action.ReportId));
            if (selectedReport != null)
            {
                selectedReport.Favorite = action.IsFavorite;
            }
            
            // For example, fetched ids 3, 5 and 7 with action ReportId 5 and IsFavorite false
            // leave 3 and 7.
            favoriteReports = favoriteReports.FindAll(f => f.Favorite);
        }
        
        
        PaginatedList<WebReportBrowserDto> publishedReports = state.PublishedReports;
        // Because of the null-conditional, a missing page skips its update instead of throwing.
        var selectedPublishedReport = publishedReports?.Items.FirstOrDefault(p => p.Id == action.ReportId);
        if (selectedPublishedReport != null)
        {
            selectedPublishedReport.Favorite = action.IsFavorite;
        }
        
        var authorizedReports = state.AuthorizedReports;
        var selectedAuthorizedReport = authorizedReports?.Items.FirstOrDefault(p => p.Id == action.ReportId);
        if (selectedAuthorizedReport != null)
        {
            selectedAuthorizedReport.Favorite = action.IsFavorite;
        }

        return new HomeState(state.IsLoading, state.ErrorMessage, favoriteReports, publishedReports, authorizedReports);
    }
}
