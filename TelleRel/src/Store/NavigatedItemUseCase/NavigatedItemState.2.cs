/*
 * Holds the navigated menu items next to the loading flag and error message kept by StateBase.
 * InitState builds the starting value: not loading, no error, and a null item list.
 */
using Fluxor;
using TelleRel.Common.Models;
using TelleRel.Store.Base;
using System.Collections.Generic;


#nullable enable
namespace TelleRel.Store.NavigatedItemUseCase
{
    public class NavigatedItemState : StateBase
    {

        public IEnumerable<NavigatedMenuItem>? NavigatedMenuItems { get; set; }

        public NavigatedItemState(bool isLoading, string? errorMessage, IEnumerable<NavigatedMenuItem>? navigatedMenuItems) : base(isLoading, errorMessage)
        {
            NavigatedMenuItems = navigatedMenuItems;
        }

        public static NavigatedItemState InitState()
        {
            return new NavigatedItemState(false, null, null);
        }
    }
}
