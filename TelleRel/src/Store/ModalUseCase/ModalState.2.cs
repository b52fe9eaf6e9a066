   /*
    * State for the modal. ModalData is an untyped object, so consumers must cast it; InitState
    * gives not loading, no error and null data.
    */
   using TelleRel.Store.Base;

namespace TelleRel.Store.ModalUseCase
{
    public class ModalState : StateBase
    {
        public object ModalData { get; }

        public ModalState(bool isLoading, string errorMessage, object modalData) : base(isLoading, errorMessage)
        {
            ModalData = modalData;
        }

        public static ModalState InitState()
        {
            return new ModalState(false, null, null);
        }
    }
}
