using System.Security.Claims;

namespace TelleRel.Core.Jwt
{
  /// <summary>Issues the portal's access tokens and checks them.</summary>
  public interface IJwtManager
  {
    JwtOptions Options { get; }
    string GenerateAccessToken(List<Claim> claims);

    /// <summary>The token's principal, or null when the token is not valid.</summary>
    ClaimsPrincipal Validate(string accessToken);
  }
}
