/*
 * Registers the navigated-item state with Fluxor under the name NavigatedItemState, starting from
 * the value built by NavigatedItemState.InitState.
 */
using Fluxor;

namespace TelleRel.Store.NavigatedItemUseCase
{
    public class NavigatedItemFeature : Feature<NavigatedItemState>
    {
        public override string GetName()
        {
            return "NavigatedItemState";
        }

        protected override NavigatedItemState GetInitialState()
        {
            return NavigatedItemState.InitState();
        }
    }
}
