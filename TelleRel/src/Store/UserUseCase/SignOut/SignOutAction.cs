/*
 * Parameterless action that asks to sign the current user out.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.UserUseCase.SignOut
{
    public class SignOutAction
    {
    }
}
