/*
 * Success action carrying the paginated UserBrowserItemDto list from the service;
 * FetchUserBrowserReducers store it as BrowserData.
 */
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.UserBrowserUseCase.FetchUsers
{
    public class FetchUserBrowserSuccessAction : SuccessActionBase<PaginatedList<UserBrowserItemDto>>
    {
        public FetchUserBrowserSuccessAction(PaginatedList<UserBrowserItemDto> result) : base(result)
        {
        }        
    }
}
