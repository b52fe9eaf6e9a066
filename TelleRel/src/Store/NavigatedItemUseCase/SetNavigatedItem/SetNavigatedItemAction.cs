/*
 * Names the base URI and the navigated URI for the navigated-item use case.
 */
namespace TelleRel.Store.NavigatedItemUseCase.SetNavigatedItem
{
    public class SetNavigatedItemAction
    {
        public string BaseUri { get; set; }
        public string Uri { get; set; }
    }
}
