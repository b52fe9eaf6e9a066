/*
 * Success action carrying the AccessTokenDto, whether it was issued at sign-in or restored by
 * InitializeAuthEffect.
 */
using NavSmartLib.Shared.Models.DTOs;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.UserUseCase.SignIn
{
    public class SignInSuccessAction : SuccessActionBase<AccessTokenDto>
    {
        public SignInSuccessAction(AccessTokenDto result) : base(result) { }       
    }
}
