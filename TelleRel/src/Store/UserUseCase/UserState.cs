/*
 * State for the signed-in user: a loading flag and error message from StateBase, plus the user and
 * the paginated user and group lists. User is get-only, while both lists also have setters. The
 * initial state is not loading, and all other fields are null.
 */
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Store.Base;

namespace TelleRel.Store.UserUseCase
{
    public class UserState : StateBase
    {
        public UserDto User { get; }
        public PaginatedList<UserBrowserItemDto> UserBrowser { get; set; }
        public PaginatedList<GroupBrowserItemDto> GroupBrowser { get; set; }      

        public UserState(bool isLoading, string errorMessage, UserDto user, PaginatedList<UserBrowserItemDto> userBrowser, PaginatedList<GroupBrowserItemDto> groupBrowser)                
            : base(isLoading, errorMessage)
        {
            User = user;
            UserBrowser = userBrowser;
            GroupBrowser = groupBrowser;
        }
        public static UserState InitState() => new UserState(false, null, null, null, null);
    }
}
