/*
 * Request to load modal data for one object, identified by id and runtime type.
 */
namespace TelleRel.Store.ModalUseCase.FetchModalData
{
    public class FetchModalDataAction
    {
        public int ObjectId { get; set; }
        public Type ObjectType { get; set; }
    }
}
