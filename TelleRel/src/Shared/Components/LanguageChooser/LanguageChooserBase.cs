/*
 * Backs a culture picker: it lists the supported cultures, mirrors the current culture held in the
 * Fluxor AppState, and sends a user's pick to AppFacade.SetCurrentCulture rather than assigning
 * SelectedCulture directly, so the picker shows the new value only once the store raises
 * StateChanged.
 */
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using NavSmartLib.Shared.Localization;
using TelleRel.Common;
using TelleRel.Common.Models;
using TelleRel.Store.AppUseCase;
using System.Collections.Generic;
namespace TelleRel.Shared.Components.LanguageChooser
{
    public class LanguageChooserBase : FluxorComponent
    {
        protected Culture SelectedCulture;
        protected List<Culture> Cultures;
        [Inject]
        public IState<AppState> AppState { get; set; }
        [Inject]
        public AppFacade AppFacade { get; set; }
        [Inject]
        public INavLocalizer L { get; set; }
        protected override void OnInitialized()
        {
            Cultures = WebConstants.SupportedCultures;
            // SelectedCulture starts from the current AppState and is kept in step
            // whenever AppState changes.
            SelectedCulture = AppState.Value.CurrentCulture;
            AppState.StateChanged += OnAppStateChanged;
            base.OnInitialized();
        }
        private void OnAppStateChanged(object? sender, EventArgs args)
        {
            var state = AppState.Value;
            SelectedCulture = state.CurrentCulture;
        }
        protected void OnCultureValueChanged(Culture culture)
        {
            AppFacade.SetCurrentCulture(culture);
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Detaching the handler keeps the shared state from holding a reference to, and
            // calling into, a disposed component.
            AppState.StateChanged -= OnAppStateChanged;
        }
    }
}
