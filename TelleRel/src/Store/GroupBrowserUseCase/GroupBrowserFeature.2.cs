/*
 * Registers the group browser store slice, starting from an empty state.
 */
using Fluxor;

namespace TelleRel.Store.GroupBrowserUseCase
{
    public class GroupBrowserFeature : Feature<GroupBrowserState>
    {
        public override string GetName() => nameof(GroupBrowserFeature);
        protected override GroupBrowserState GetInitialState()
         => GroupBrowserState.InitState();
    }
}
