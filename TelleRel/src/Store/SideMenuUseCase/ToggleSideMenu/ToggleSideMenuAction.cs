/*
 * Carries the requested expanded state of the side menu as its bool Result.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.SideMenuUseCase.ToggleSideMenu
{
    public class ToggleSideMenuAction : SuccessActionBase<bool>
    {
        public ToggleSideMenuAction(bool result) : base(result)
        {
        }
    }
}
