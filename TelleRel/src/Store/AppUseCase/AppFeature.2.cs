/*
 * Registers the app-wide store slice, which starts with no current culture.
 */
using Fluxor;

namespace TelleRel.Store.AppUseCase
{
    public class AppFeature : Feature<AppState>
    {
        public override string GetName() => nameof(AppFeature);
        protected override AppState GetInitialState() => new AppState(null);
    }
}
