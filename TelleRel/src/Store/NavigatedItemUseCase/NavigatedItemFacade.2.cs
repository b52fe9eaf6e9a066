/*
 * Dispatches a SetNavigatedItemAction carrying the base URL and the navigated URL, so callers can
 * record a navigation without handling the Fluxor dispatcher themselves.
 */
using Fluxor;
using TelleRel.Shared;
using TelleRel.Store.NavigatedItemUseCase.SetNavigatedItem;
using System;

#nullable enable
namespace TelleRel.Store.NavigatedItemUseCase
{
    public class NavigatedItemFacade
    {
        private readonly IDispatcher _dispatcher;

        public NavigatedItemFacade(IDispatcher dispatcher) {
            _dispatcher = dispatcher;
        }

        public void SetNavigatedItem(string baseUrl, string navigatedUrl) {
            _dispatcher.Dispatch(new SetNavigatedItemAction{BaseUri = baseUrl, Uri = navigatedUrl});
        }
    }
}
