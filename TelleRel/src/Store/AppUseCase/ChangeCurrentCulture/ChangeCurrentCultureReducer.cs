/*
 * Reduces culture-change actions into AppState.
 */
using Fluxor;

namespace TelleRel.Store.AppUseCase.ChangeCurrentCulture;

public class ChangeCurrentCultureReducer
{
    /// <summary>
    /// Copies the existing culture into a new AppState, so the request alone changes nothing.
    /// </summary>
    [ReducerMethod]
    public static AppState ChangeCurrentCultureAction(AppState state,
        ChangeCurrentCultureAction b) =>
        new AppState(state.CurrentCulture);

    /// <summary>
    /// Replaces the culture with the action's Result.
    /// </summary>
    [ReducerMethod]
    public static AppState ChangeCurrentCultureResultAction(AppState b,
        ChangeCurrentCultureResultAction action) =>
        new AppState(action.Result);
}
