/*
 * Success action carrying the current culture, as Result.
 */
using TelleRel.Common.Models;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.AppUseCase.GetCurrentCulture
{
    public class GetCurrentCultureResultAction : SuccessActionBase<Culture>
    {
        public GetCurrentCultureResultAction(Culture result) : base(result)
        {
        }
    }
}
