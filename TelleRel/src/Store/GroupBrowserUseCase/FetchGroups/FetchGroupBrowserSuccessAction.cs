/*
 * Carries the paginated group list in Result; the success reducer copies it into BrowserData.
 */
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.GroupBrowserUseCase.FetchGroups;

public class FetchGroupBrowserSuccessAction : SuccessActionBase<PaginatedList<GroupBrowserItemDto>>
{
    public FetchGroupBrowserSuccessAction(PaginatedList<GroupBrowserItemDto> result) : base(result)
    {
    }
}
