namespace TelleRel.Core.Authorizers
{
    /// <summary>Checks that the current user may send the request; throws ForbiddenException when not.</summary>
    public interface IAuthorizer<in TRequest>
    {
        Task AuthorizeAsync(TRequest request, CancellationToken cancellationToken);
    }
}
