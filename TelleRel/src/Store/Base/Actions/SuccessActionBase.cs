/*
 * Base for success actions, carrying one payload in Result.
 */
namespace TelleRel.Store.Base.Actions;

public abstract class SuccessActionBase<T>
{
    public T Result { get; }

    protected SuccessActionBase(T result)
    {
        Result = result;
    }
}
