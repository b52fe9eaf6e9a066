/*
 * Reduces the navigated-item actions. The request sets loading with null items and no error,
 * success replaces the items with the action's Result, and failure keeps only the error message.
 * None of them read the previous state, so each step overwrites everything.
 */
using Fluxor;

namespace TelleRel.Store.NavigatedItemUseCase.SetNavigatedItem
{
    public class SetNavigatedItemReducer
    {
        [ReducerMethod] 
        public static NavigatedItemState FetchNavigatedItemAction(NavigatedItemState state, SetNavigatedItemAction action) => new (true,null, null);

        [ReducerMethod]
        public static NavigatedItemState FetchNavigatedItemSuccessAction(NavigatedItemState state, SetNavigatedItemSuccessAction action) => new (false,null, action.Result);

        [ReducerMethod]
        public static NavigatedItemState FetchNavigatedItemFailureAction(NavigatedItemState state, FetchNavigatedItemFailureAction action) => new (false,action.ErrorMessage, null);
    }
}
