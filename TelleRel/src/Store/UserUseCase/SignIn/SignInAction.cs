/*
 * Action carrying the token request used to sign in.
 */
using NavSmartLib.Shared.Models.Commands.Auth;

namespace TelleRel.Store.UserUseCase.SignIn
{
    public class SignInAction
    {
        public GenerateTokenCommand TokenCommand { get; set; }        
    }
}
