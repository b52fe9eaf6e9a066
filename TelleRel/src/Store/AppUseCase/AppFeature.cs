/*
 * Registers the App store slice that holds the current culture. The culture starts as null until a
 * culture result is reduced into it.
 */
using Fluxor;
using TelleRel.Common.Models;

namespace TelleRel.Store.AppUseCase;

public class AppFeature : Feature<AppState>
{
    public override string GetName() => "AppFeature";

    protected override AppState GetInitialState() => new AppState(null);
}

public class AppState
{
    public Culture CurrentCulture { get; }

    public AppState(Culture currentCulture)
    {
        CurrentCulture = currentCulture;
    }
}
