/*
 * State for the navigated menu items, with the loading flag and error held by StateBase; InitState
 * starts idle with null items. Unlike the other states here, NavigatedMenuItems has a public
 * setter.
 */
using TelleRel.Common.Models;
using TelleRel.Store.Base;

namespace TelleRel.Store.NavigatedItemUseCase
{
    public class NavigatedItemState : StateBase
    {
        public IEnumerable<NavigatedMenuItem> NavigatedMenuItems { get; set; }

        public NavigatedItemState(bool isLoading, string errorMessage, IEnumerable<NavigatedMenuItem> navigatedMenuItems) : base(isLoading, errorMessage)
        {
            NavigatedMenuItems = navigatedMenuItems;
        }
        
        public static NavigatedItemState InitState() => new NavigatedItemState(false, null, null);
    }
}
