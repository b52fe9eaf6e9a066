/*
 * Base for failure actions, holding a read-only error message set once at construction.
 */
namespace TelleRel.Store.Base.Actions
{
    public abstract class FailureActionBase
    {
        public string ErrorMessage { get; }

        protected FailureActionBase(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }
    }
}
