/*
 * Carries a nullable base URI and a nullable navigated URI together.
 */
using System;

#nullable enable
namespace TelleRel.Store.NavigatedItemUseCase.SetNavigatedItem
{
    public class SetNavigatedItemAction
    {
        public string? BaseUri { get; set; }
        public string? Uri { get; set; }
    }
}
