/*
 * Registers UserState as a Fluxor feature named "UserFeature", starting from the empty initial
 * state.
 */
using Fluxor;
using TelleRel.Store.UserUseCase;

namespace TelleRel.Store.UserUseCase
{
    public class UserFeature : Feature<UserState>
    {
        public override string GetName() => "UserFeature";

        protected override UserState GetInitialState() => UserState.InitState();
    }

    
}
