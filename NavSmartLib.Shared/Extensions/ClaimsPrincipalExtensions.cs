using System.Security.Claims;

namespace NavSmartLib.Shared.Extensions
{
    /// <summary>Reads a claim of the signed-in user; a missing or unreadable claim gives the type's default.</summary>
    public static class ClaimsPrincipalExtensions
    {
        public static string GetClaimValue(this ClaimsPrincipal principal, string claimType)
        {
            return principal?.FindFirst(claimType)?.Value;
        }

        public static int GetIntegerClaimValue(this ClaimsPrincipal principal, string claimType)
        {
            return int.TryParse(principal.GetClaimValue(claimType), out var value) ? value : 0;
        }

        public static bool GetBooleanClaimValue(this ClaimsPrincipal principal, string claimType)
        {
            return bool.TryParse(principal.GetClaimValue(claimType), out var value) && value;
        }
    }
}
