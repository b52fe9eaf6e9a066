/*
 * Registers NavigatedItemState with Fluxor under its type name, starting from
 * NavigatedItemState.InitState.
 */
using Fluxor;

namespace TelleRel.Store.NavigatedItemUseCase
{
    public class NavigatedItemFeature :Feature<NavigatedItemState>
    {
        public override string GetName() => nameof(NavigatedItemState);
        protected override NavigatedItemState GetInitialState() => NavigatedItemState.InitState();
    }
}
