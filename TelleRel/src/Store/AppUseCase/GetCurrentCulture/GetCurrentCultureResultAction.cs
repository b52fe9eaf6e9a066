/*
 * Carries the culture found by the lookup, or null when no supported culture matched.
 */
using TelleRel.Common.Models;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.AppUseCase.GetCurrentCulture;

public class GetCurrentCultureResultAction : SuccessActionBase<Culture>
{

    public GetCurrentCultureResultAction(Culture result) : base(result)
    {
    }
}
