/*
 * Base for failure actions; reducers copy ErrorMessage into state.
 */
namespace TelleRel.Store.Base.Actions;

public abstract class FailureActionBase
{
    public string ErrorMessage { get; }

    protected FailureActionBase(string errorMessage)
    {
        ErrorMessage = errorMessage;
    }
}
