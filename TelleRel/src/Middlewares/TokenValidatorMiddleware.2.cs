/*
 * Checks bearer tokens against a cache and the JWT manager before passing a request on. Requests
 * whose path contains one of a few listed fragments skip every check. Other requests with a Bearer
 * Authorization header need a cache entry under tokens:{token} that is not revoked, and the token
 * must pass IJwtManager.Validate; otherwise an InvalidTokenException is thrown. Requests with no
 * header, an unparsable one or another scheme pass through unchecked. The manager and cache arrive
 * as Invoke parameters, so they are resolved per request.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Net.Http.Headers;
using MiriTec.Shared.Cache;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Jwt;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace TelleRel.Middlewares
{
    public class TokenValidatorMiddleware
    {
        private readonly RequestDelegate _next;

        public TokenValidatorMiddleware(RequestDelegate next)
        {
            _next = next;
        }

        public async Task Invoke(HttpContext context,IJwtManager jwtManager,INavigatorCache cache)
        {
            // Fragments are matched by substring against the lowercased path, so "api/auth/token"
            // already covers the revoke path; for example /API/Auth/Token lowercases to
            // /api/auth/token and matches.
            var tokenIgnoredPaths = new List<string> {
                "api/auth/token",
                "api/auth/token/revoke",
                "api/settings",
                "api/settings/firms",
                "api/health"
            };

            if (tokenIgnoredPaths.Any(f => context.Request.Path.Value.ToLower().Contains(f)))
            {
                await _next(context);
                return;
            }

            var headerParsed = AuthenticationHeaderValue.TryParse(context.Request.Headers[HeaderNames.Authorization], out AuthenticationHeaderValue headerValue);
            // The scheme comparison is case-insensitive, so "bearer" is checked like "Bearer".
            if (headerParsed && string.Equals(headerValue.Scheme, "Bearer", System.StringComparison.OrdinalIgnoreCase))
            {
                var accessToken = headerValue.Parameter;
                // The cache key is the raw token string, and a missing entry means the token was
                // never issued through the cache or has left it.
                var cachedToken = await cache.GetAsync<NavSmartLib.Shared.Models.CacheObjects.AccessTokenCacheObject>($"tokens:{accessToken}");
                if (cachedToken == null)
                    throw new InvalidTokenException(@"Token is not found.");

                if (cachedToken.Revoked)
                    throw new InvalidTokenException("Token is revoked.");

                // Runs only after both cache checks, so a revoked token is rejected even if
                // Validate would accept it; a null result means failure.
                var tokenValidatorResult = jwtManager.Validate(accessToken);
                if (tokenValidatorResult == null)
                    throw new InvalidTokenException("Token is invalid.");

                await _next(context);
            }
            else
            {
                // Without a Bearer header nothing is checked here, and access then depends on the
                // endpoint's own authorization.
                await _next(context);
            }
        }
    }
}
