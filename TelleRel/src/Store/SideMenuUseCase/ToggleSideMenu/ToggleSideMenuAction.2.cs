/*
 * Carries the wanted expanded state of the side menu in Result.
 */
using TelleRel.Store.Base.Actions;

#nullable enable
namespace TelleRel.Store.SideMenuUseCase.ToggleSideMenu
{
    public class ToggleSideMenuAction : SuccessActionBase<bool>
    {
        public ToggleSideMenuAction(bool result) : base(result)
        {
        }
    }
}
