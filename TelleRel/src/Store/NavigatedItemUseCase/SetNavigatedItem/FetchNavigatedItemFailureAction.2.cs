/*
 * Failure action of the navigated-item effect; its message becomes NavigatedItemState's error
 * through the reducer.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.NavigatedItemUseCase.SetNavigatedItem
{
    public class FetchNavigatedItemFailureAction : FailureActionBase
    {
        public FetchNavigatedItemFailureAction(string errorMessage) : base(errorMessage)
        {
        }
    }
}
