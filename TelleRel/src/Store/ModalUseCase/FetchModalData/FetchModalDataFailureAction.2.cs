/*
 * Failure action for the modal fetch; its message becomes ModalState's error.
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
