/*
 * Defines an authentication scheme that accepts a token only while it is present and not revoked
 * in the cache, and only if it also passes JwtManager validation.
 */
using System.Net.Http.Headers;
using System.Text.Encodings.Web;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using MiriTec.Shared.Cache;
using NavSmartLib.Shared.Models.CacheObjects;
using TelleRel.Core.Jwt;

namespace TelleRel.Configuration
{
    /// <summary>
    /// Adds no settings beyond the framework's base options.
    /// </summary>
    public class InternalAuthenticationSchemeOptions : AuthenticationSchemeOptions
    {
    }

    /// <summary>
    /// The "Internal" scheme: "Authorization: Internal {token}" with a token the portal issued,
    /// still cached and not revoked (TokenValidatorMiddleware checks only "Bearer" headers).
    /// </summary>
    public class InternalAuthenticationHandler : AuthenticationHandler<InternalAuthenticationSchemeOptions>
    {
        private readonly IJwtManager _jwtManager;
        private readonly INavigatorCache _cache;

        public InternalAuthenticationHandler(IOptionsMonitor<InternalAuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder,
            IJwtManager jwtManager, INavigatorCache cache) : base(options, logger, encoder)
        {
            _jwtManager = jwtManager;
            _cache = cache;
        }

        protected override async Task<AuthenticateResult> HandleAuthenticateAsync()
        {
            // A missing or unparsable header, or one with another scheme, gives NoResult so other
            // schemes can still try. The scheme comparison is case-sensitive.
            if (!AuthenticationHeaderValue.TryParse(Request.Headers.Authorization, out var header) || header.Scheme != Scheme.Name)
                return AuthenticateResult.NoResult();

            // Tokens are looked up under "tokens:{token}". A cache miss fails authentication even
            // for a token that would otherwise validate.
            var cached = await _cache.GetAsync<AccessTokenCacheObject>($"tokens:{header.Parameter}");
            // Validate is never called for missing or revoked entries.
            var principal = cached == null || cached.Revoked ? null : _jwtManager.Validate(header.Parameter);
            // A null principal from Validate also ends in Fail. Success issues a ticket under this
            // scheme's name.
            return principal == null
                ? AuthenticateResult.Fail("Token is invalid.")
                : AuthenticateResult.Success(new AuthenticationTicket(principal, Scheme.Name));
        }
    }
}
