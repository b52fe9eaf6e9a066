/*
 * Immutable modal state holding untyped ModalData beside StateBase's loading flag and error.
 * InitState gives the empty, idle starting value.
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

        public static ModalState InitState() => new ModalState(false, null, null);
    }
}
