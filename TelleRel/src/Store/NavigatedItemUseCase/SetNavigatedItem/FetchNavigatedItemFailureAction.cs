/*
 * Failure action for setting the navigated item; its reducer stores the message and sets the items
 * to null.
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
