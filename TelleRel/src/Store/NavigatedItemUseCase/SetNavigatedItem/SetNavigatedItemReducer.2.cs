/*
 * Reducers for the navigated-item flow, each ignoring the previous state. The start action clears
 * the result and sets loading, success stores the menu-item list, and failure stores the error
 * with no result.
 */
using Fluxor;

namespace TelleRel.Store.NavigatedItemUseCase.SetNavigatedItem
{
    public class SetNavigatedItemReducer
    {
        /// <summary>
        /// Fluxor matches each reducer by its action parameter type, so these method names need not
        /// match the action classes.
        /// </summary>
        [ReducerMethod]
        public static NavigatedItemState FetchNavigatedItemAction(NavigatedItemState state, SetNavigatedItemAction action)
        {
            return new NavigatedItemState(isLoading: true, errorMessage: null, result: null);
        }

        [ReducerMethod]
        public static NavigatedItemState FetchNavigatedItemSuccessAction(NavigatedItemState state,
            SetNavigatedItemSuccessAction action)
        {
            return new NavigatedItemState(isLoading: false, errorMessage: null, result: action.Result);
        }

        [ReducerMethod]
        public static NavigatedItemState FetchNavigatedItemFailureAction(NavigatedItemState state,
            FetchNavigatedItemFailureAction action)
        {
            return new NavigatedItemState(isLoading: false, errorMessage: action.ErrorMessage, result: null);
        }
    }
}
