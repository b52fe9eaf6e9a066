/*
 * Requests the details of the group with the given GroupId.
 */
namespace TelleRel.Store.GroupBrowserUseCase.FetchGroupDetails
{
    public class FetchGroupDetailsAction
    {
        public int GroupId { get; set; }
    }
}
