/*
 * Base for a language picker that lists the supported cultures, mirrors the app state's current
 * culture into the selection and hands the user's choice to AppFacade instead of changing the
 * selection itself.
 */
using NavSmartLib.Shared.Localization;
using TelleRel.Common;
using TelleRel.Common.Models;
using TelleRel.Store.AppUseCase;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;

namespace TelleRel.Shared.Components.LanguageChooser
{
    public class LanguageChooserBase : FluxorComponent
    {
        protected Culture SelectedCulture;
        protected List<Culture> Cultures;

        [Inject] public Fluxor.IState<AppState> AppState { get; set; }
        [Inject] public AppFacade AppFacade { get; set; }
        [Inject] public INavLocalizer L { get; set; }

        protected override void OnInitialized()
        {
            Cultures = WebConstants.SupportedCultures;
            // The selection starts from the current state and follows every state change,
            // including ones made elsewhere.
            SelectedCulture = AppState.Value.CurrentCulture;
            AppState.StateChanged += OnAppStateChanged;
            base.OnInitialized();
        }
        private void OnAppStateChanged(object? sender, AppState e)
        {
            SelectedCulture = e.CurrentCulture;
        }
        protected void OnCultureValueChanged(Culture culture)
        {
            // SelectedCulture is not assigned here; it changes only when OnAppStateChanged
            // receives a new state.
            AppFacade.SetCurrentCulture(culture);
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // This undoes the subscription made in OnInitialized; without it the state's event
            // would keep a reference to this disposed component.
            AppState.StateChanged -= OnAppStateChanged;
        }
    }
}
