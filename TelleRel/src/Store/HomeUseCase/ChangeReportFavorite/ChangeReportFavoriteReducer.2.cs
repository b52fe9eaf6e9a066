/*
 * Applies a favorite change to all three report lists of HomeState, keeping loading and error as
 * they are.
 */
using Fluxor;

namespace TelleRel.Store.HomeUseCase.ChangeReportFavorite
{
    public static class ChangeReportFavoriteReducer
    {
        [ReducerMethod]
        public static HomeState ChangeReportFavoriteResultAction(HomeState state,
            ChangeReportFavoriteResultAction action)
        {
            // Favorites
            var favoriteReports = action.FavoriteReports;
            if (favoriteReports != null)
            {
                // Sets the changed report's flag in the reloaded favorites, in case that list does
                // not yet reflect the change.
                var latestSelected = favoriteReports.Find(f => f.Id.Equals(action.ReportId));
                if (latestSelected != null)
                {
                    latestSelected.Favorite = action.IsFavorite;
                }

                // Keeps only favorites. For example, after unfavoriting report 7, a list still
                // holding 7 has its flag set to false here, so 7 is dropped.
                favoriteReports = favoriteReports.FindAll(f => f.Favorite);
            }

            // Latest published
            var latestPublishedReports = state.PublishedReports;
            // Null-conditional access means a missing list or a report that is not in it is
            // skipped.
            var latestPublished = latestPublishedReports?.Items?.Find(p => p.Id == action.ReportId);
            if (latestPublished != null)
            {
                // Changes the item inside the existing list, so the new state shares this list
                // object with the previous state.
                latestPublished.Favorite = action.IsFavorite;
            }

            // Authorized
            var authorizedReports = state.AuthorizedReports;
            var authorized = authorizedReports?.Items?.Find(p => p.Id == action.ReportId);
            if (authorized != null)
            {
                authorized.Favorite = action.IsFavorite;
            }

            // Returns the filtered favorites and the two updated lists, with loading and error
            // unchanged.
            return new HomeState(
                state.IsLoading,
                state.ErrorMessage,
                favoriteReports,
                latestPublishedReports,
                authorizedReports);
        }
    }
}
