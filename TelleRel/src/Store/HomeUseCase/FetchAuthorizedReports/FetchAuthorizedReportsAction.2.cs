/*
 * Payload-free action that carries nothing beyond its type.
 */
namespace TelleRel.Store.HomeUseCase.FetchAuthorizedReports
{
    public class FetchAuthorizedReportsAction
    {
        public FetchAuthorizedReportsAction()
        {
        }
    }
}
