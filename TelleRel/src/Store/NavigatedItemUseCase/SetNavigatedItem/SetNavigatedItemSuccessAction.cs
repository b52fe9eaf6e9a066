/*
 * Success action whose Result, the navigated menu items, becomes
 * NavigatedItemState.NavigatedMenuItems.
 */
using TelleRel.Common.Models;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.NavigatedItemUseCase.SetNavigatedItem
{
    public class SetNavigatedItemSuccessAction : SuccessActionBase<IEnumerable<NavigatedMenuItem>>
    {
        public SetNavigatedItemSuccessAction(IEnumerable<NavigatedMenuItem> result) : base(result)
        {
        }
    }
}
