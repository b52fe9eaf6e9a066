/*
 * Registers ModalState with Fluxor under the name ModalFeature, starting from InitState: not
 * loading, no error, no data.
 */
using Fluxor;

namespace TelleRel.Store.ModalUseCase
{
    public class ModalFeature : Feature<ModalState>
    {
        public override string GetName()
        {
            return "ModalFeature";
        }

        protected override ModalState GetInitialState()
        {
            return ModalState.InitState();
        }
    }
}
