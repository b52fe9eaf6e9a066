/*
 * Failure action for the modal data fetch; its message becomes the errorMessage of the new
 * ModalState.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.ModalUseCase.FetchModalData
{
    public class FetchModalDataFailureAction : FailureActionBase
    {
        public FetchModalDataFailureAction(string errorMessage) : base(errorMessage)
        {
        }
    }
}
