/*
 * Empty request to load the group list for the browser.
 */
namespace TelleRel.Store.GroupBrowserUseCase.FetchGroups;

public class FetchGroupBrowserAction
{
}
