/*
 * Payload-free action; the favorite-report effect and reducers react to its type alone.
 */
namespace TelleRel.Store.HomeUseCase.FetchFavoriteReports
{
    public class FetchFavoriteReportsAction
    {
        public FetchFavoriteReportsAction()
        {
        }
    }
}
