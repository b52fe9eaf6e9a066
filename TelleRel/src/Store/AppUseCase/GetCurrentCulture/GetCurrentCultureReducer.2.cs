/*
 * Reducers for reading the culture: the request keeps the state, and the result stores the
 * returned culture.
 */
using Fluxor;

namespace TelleRel.Store.AppUseCase.GetCurrentCulture
{
    public class GetCurrentCultureReducer
    {
        /// <summary>
        /// Builds a new state with the same culture.
        /// </summary>
        [ReducerMethod]
        public static AppState GetCurrentCultureAction(AppState state, GetCurrentCultureAction b)
            => new(
                state.CurrentCulture
            );

        /// <summary>
        /// Replaces the culture with the action's Result.
        /// </summary>
        [ReducerMethod]
        public static AppState GetCurrentCultureResultAction(AppState b, GetCurrentCultureResultAction action)
            => new(
                action.Result
            );
    }
}
