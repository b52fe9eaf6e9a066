/*
 * Registers the group browser slice, starting from the empty state that InitState returns.
 */
using Fluxor;

namespace TelleRel.Store.GroupBrowserUseCase;

public class GroupBrowserFeature : Feature<GroupBrowserState>
{
    public override string GetName() => "GroupBrowserFeature";

    protected override GroupBrowserState GetInitialState() => GroupBrowserState.InitState();
}
