/*
 * Holds the fetched modal data as object; it is null when ObjectType is not WebReportBrowserDto.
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
