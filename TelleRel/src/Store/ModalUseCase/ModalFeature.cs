/*
 * Registers ModalState with Fluxor under the name ModalFeature, starting from
 * ModalState.InitState.
 */
using Fluxor;

namespace TelleRel.Store.ModalUseCase
{
    public class ModalFeature : Feature<ModalState>
    {
        public override string GetName() => nameof(ModalFeature);
        protected override ModalState GetInitialState() => ModalState.InitState();
    }
}
