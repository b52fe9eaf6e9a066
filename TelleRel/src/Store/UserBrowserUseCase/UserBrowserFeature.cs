/*
 * Registers UserBrowserState as a Fluxor feature named "UserBrowserState", starting from the empty
 * initial state.
 */
using Fluxor;

namespace TelleRel.Store.UserBrowserUseCase
{
    public class UserBrowserFeature : Feature<UserBrowserState>
    {
        public override string GetName() => "UserBrowserState";

        protected override UserBrowserState GetInitialState() => UserBrowserState.InitialState();
    }

}
