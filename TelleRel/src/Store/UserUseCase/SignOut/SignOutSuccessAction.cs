/*
 * Success action carrying the boolean returned by token revocation.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.UserUseCase.SignOut
{
    public class SignOutSuccessAction : SuccessActionBase<bool>
    {
        public SignOutSuccessAction(bool result) : base(result) { }
    }
}
