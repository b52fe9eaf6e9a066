/*
 * Dispatches a SetNavigatedItemAction carrying the base URL and the navigated URL. Its reducer
 * sets loading and clears the navigated menu items until a success action supplies them.
 */
using TelleRel.Store.NavigatedItemUseCase.SetNavigatedItem;
using Fluxor;

namespace TelleRel.Store.NavigatedItemUseCase
{
    public class NavigatedItemFacade
    {
        private readonly IDispatcher _dispatcher;
        public NavigatedItemFacade(IDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void SetNavigatedItem(string baseUrl, string navigatedUrl)
        {
            _dispatcher.Dispatch(new SetNavigatedItemAction
            {
                BaseUri = baseUrl,
                Uri = navigatedUrl
            });
        }
    }
}
