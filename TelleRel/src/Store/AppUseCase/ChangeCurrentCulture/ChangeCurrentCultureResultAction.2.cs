/*
 * Success action carrying the culture that is now current, as Result.
 */
using TelleRel.Common.Models;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.AppUseCase.ChangeCurrentCulture
{
    public class ChangeCurrentCultureResultAction : SuccessActionBase<Culture>
    {
        public ChangeCurrentCultureResultAction(Culture result) : base(result)
        {
        }
    }
}
