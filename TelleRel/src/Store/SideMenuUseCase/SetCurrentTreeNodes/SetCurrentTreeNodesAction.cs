/*
 * Carries the menu items to show as the current tree nodes in its inherited Result.
 */
using TelleRel.Common.Models;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.SideMenuUseCase.SetCurrentTreeNodes
{
    public class SetCurrentTreeNodesAction : SuccessActionBase<IEnumerable<NavMenuItem>>
    {
        public SetCurrentTreeNodesAction(IEnumerable<NavMenuItem> result) : base(result)
        {
        }
    }
}
