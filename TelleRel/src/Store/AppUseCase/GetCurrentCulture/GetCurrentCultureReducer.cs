/*
 * Reduces the culture lookup into AppState.
 */
using Fluxor;

namespace TelleRel.Store.AppUseCase.GetCurrentCulture;

public class GetCurrentCultureReducer
{
    /// <summary>
    /// The request only copies the current culture into a fresh AppState.
    /// </summary>
    [ReducerMethod]
    public static AppState GetCurrentCultureAction(AppState state,
        GetCurrentCultureAction b) =>
        new AppState(state.CurrentCulture);

    /// <summary>
    /// Stores the culture that was looked up, which is null when nothing matched.
    /// </summary>
    [ReducerMethod]
    public static AppState GetCurrentCultureResultAction(AppState b,
        GetCurrentCultureResultAction action) =>
        new AppState(action.Result);
}
