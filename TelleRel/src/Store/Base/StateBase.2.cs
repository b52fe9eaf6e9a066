/*
 * Base for store states that track loading and an error message, both fixed at construction.
 */
namespace TelleRel.Store.Base
{
    public abstract class StateBase
    {
        public bool IsLoading { get; }
        public string ErrorMessage { get; }
        /// <summary>
        /// True only when ErrorMessage has non-whitespace text; null, empty or spaces count as no
        /// error.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return !string.IsNullOrWhiteSpace(ErrorMessage);
            }
        }

        protected StateBase(bool isLoading, string errorMessage)
        {
            IsLoading = isLoading;
            ErrorMessage = errorMessage;
        }
    }
}
