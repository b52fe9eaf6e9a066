/*
 * Parameterless action that restores a sign-in from the stored authentication state.
 */
namespace TelleRel.Store.UserUseCase.InitializeAuth
{
    public class InitializeAuthAction
    {
    }
}
