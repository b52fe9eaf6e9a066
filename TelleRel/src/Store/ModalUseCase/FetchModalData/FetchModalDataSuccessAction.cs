/*
 * Carries the fetched modal data, untyped; it is null when the object type has no loader.
 */
namespace TelleRel.Store.ModalUseCase.FetchModalData
{
    public class FetchModalDataSuccessAction
    {
        public object ModalData { get; }

        public FetchModalDataSuccessAction(object modalData)
        {
            ModalData = modalData;
        }
    }
}
