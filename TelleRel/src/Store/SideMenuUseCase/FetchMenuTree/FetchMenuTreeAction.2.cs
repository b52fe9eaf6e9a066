/*
 * Parameterless action that starts a side menu tree fetch.
 */
#nullable enable
namespace TelleRel.Store.SideMenuUseCase.FetchMenuTree
{
    public class FetchMenuTreeAction
    {
        public FetchMenuTreeAction()
        {
        }
    }
}
