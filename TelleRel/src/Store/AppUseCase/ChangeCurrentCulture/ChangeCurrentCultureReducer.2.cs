/*
 * Reducers for the culture change: the request leaves the culture as it is, and the result stores
 * the new one.
 */
using Fluxor;

namespace TelleRel.Store.AppUseCase.ChangeCurrentCulture
{
    public class ChangeCurrentCultureReducer
    {
        /// <summary>
        /// Builds a new state with the same culture.
        /// </summary>
        [ReducerMethod]
        public static AppState ChangeCurrentCultureAction(AppState state, ChangeCurrentCultureAction b)
            => new(
                state.CurrentCulture
            );

        /// <summary>
        /// Replaces the culture with the action's Result.
        /// </summary>
        [ReducerMethod]
        public static AppState ChangeCurrentCultureResultAction(AppState b, ChangeCurrentCultureResultAction action)
            => new(
                action.Result
            );
    }
}
