/*
 * Holds the loading and error fields shared by feature states.
 */
namespace TelleRel.Store.Base;

public abstract class StateBase
{
    public bool IsLoading { get; }

    public string ErrorMessage { get; }

    /// <summary>
    /// False for a null, empty or whitespace-only message such as "  ".
    /// </summary>
    public bool HasErrors=> !string.IsNullOrWhiteSpace(ErrorMessage);

    protected StateBase(bool isLoading, string errorMessage)
    {
        IsLoading = isLoading;
        ErrorMessage = errorMessage;
    }
}
