namespace TelleRel.Core.Services;

/// <summary>The signed-in user of the request, read from its access token's claims.</summary>
public interface ICurrentUserService
{
    string AccessToken { get; }
    int UserId { get; }
    string Username { get; }
    string SessionId { get; }
    bool IsAdmin { get; }
}
