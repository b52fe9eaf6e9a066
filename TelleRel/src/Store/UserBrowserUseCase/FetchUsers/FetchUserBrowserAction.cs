/*
 * Parameterless action that starts loading the paginated user browser list.
 */
namespace TelleRel.Store.UserBrowserUseCase.FetchUsers
{
    public class FetchUserBrowserAction
    {
    }
}
