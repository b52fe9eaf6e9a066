/*
 * Success action carrying the fetched UserDto, which the reducers store as UserState.User.
 */
using NavSmartLib.Shared.Models.DTOs;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.UserUseCase.FetchUserInfo
{
    public class FetchUserInfoSuccessAction : SuccessActionBase<UserDto>
    {
        public FetchUserInfoSuccessAction(UserDto result) : base(result) { }
    }
}
