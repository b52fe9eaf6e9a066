/*
 * Carries the built menu-item list, top-level item first, as SuccessActionBase's Result into
 * NavigatedItemState.
 */
using System.Collections.Generic;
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
