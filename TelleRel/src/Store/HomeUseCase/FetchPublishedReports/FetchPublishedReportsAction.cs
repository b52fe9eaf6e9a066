/*
 * Carries the username whose published reports the fetch effect filters on, through the createdBy
 * field.
 */
using Fluxor;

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
