/*
 * Registers WebReportState with Fluxor under the name WebReportFeature, starting from
 * WebReportState.InitState.
 */
using Fluxor;

namespace TelleRel.Store.WebReportUseCase
{
    public class WebReportFeature : Feature<WebReportState>
    {
        public override string GetName() => nameof(WebReportFeature);

        protected override WebReportState GetInitialState()
        {
            return WebReportState.InitState();
        }
    }
}
