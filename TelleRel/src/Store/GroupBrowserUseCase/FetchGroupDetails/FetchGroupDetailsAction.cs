/*
 * Requests the reports of one group, picked by GroupId.
 */
namespace TelleRel.Store.GroupBrowserUseCase.FetchGroupDetails;

public class FetchGroupDetailsAction
{
    public int GroupId { get; set; }
}
