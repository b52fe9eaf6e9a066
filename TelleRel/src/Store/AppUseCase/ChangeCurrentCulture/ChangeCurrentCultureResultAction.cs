/*
 * Success action that hands the resulting Culture of a current-culture change to its base.
 */
using TelleRel.Common.Models;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.AppUseCase.ChangeCurrentCulture;

public class ChangeCurrentCultureResultAction : SuccessActionBase<Culture>
{
    public ChangeCurrentCultureResultAction(Culture result) : base(result)
    {
    }
}
