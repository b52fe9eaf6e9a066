/*
 * Success action carrying the paginated group list as Result.
 */
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.GroupBrowserUseCase
{
    public class FetchGroupBrowserSuccessAction : SuccessActionBase<PaginatedList<GroupBrowserItemDto>>
    {
        public FetchGroupBrowserSuccessAction(PaginatedList<GroupBrowserItemDto> result) : base(result)
        {
        }
    }
}
