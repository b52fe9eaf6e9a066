/*
 * Empty action that requests the group browser list.
 */
namespace TelleRel.Store.GroupBrowserUseCase
{
    public class FetchGroupBrowserAction
    {
    }
}
