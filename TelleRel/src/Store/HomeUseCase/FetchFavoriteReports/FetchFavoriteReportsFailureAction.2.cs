/*
 * Failure action for the favorite-report fetch; its message becomes HomeState.ErrorMessage through
 * the reducer.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.HomeUseCase.FetchFavoriteReports
{
    public class FetchFavoriteReportsFailureAction : FailureActionBase
    {
        public FetchFavoriteReportsFailureAction(string errorMessage) : base(errorMessage)
        {
        }
    }
}
