/*
 * Base for success actions, holding a read-only Result of type T.
 */
namespace TelleRel.Store.Base.Actions
{
    public abstract class SuccessActionBase<T>
    {
        public T Result { get; }

        protected SuccessActionBase(T result)
        {
            Result = result;
        }
    }
}
