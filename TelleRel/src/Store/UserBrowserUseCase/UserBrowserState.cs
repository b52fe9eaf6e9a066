/*
 * State for the user browser: a loading flag and error message from StateBase, plus the paginated
 * user list and a single profile, all set once in the constructor. The initial state is not
 * loading, and every other field is null.
 */
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Store.Base;

namespace TelleRel.Store.UserBrowserUseCase
{
    public class UserBrowserState : StateBase
    {
        public PaginatedList<UserBrowserItemDto> BrowserData { get; }        
        public UserProfileDto Profile { get; }

        public UserBrowserState(bool isLoading, string errorMessage, PaginatedList<UserBrowserItemDto> browserData, UserProfileDto profile) 
            : base(isLoading, errorMessage)
        {
            BrowserData = browserData;            
            Profile = profile;
        }

        public static UserBrowserState InitialState() => new UserBrowserState(false, null, null, null);

    }
    
}
