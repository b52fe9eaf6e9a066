/*
 * Requests the reports created by Username; the effect filters createdBy by this exact value.
 */
namespace TelleRel.Store.HomeUseCase.FetchPublishedReports
{
    public class FetchPublishedReportsAction
    {
        public FetchPublishedReportsAction(string username)
        {
            Username = username;
        }

        public string Username { get; }
    }
}
