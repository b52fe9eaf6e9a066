/*
 * Checks bearer tokens on each request before the rest of the pipeline runs. Listed paths skip the
 * check, and a Bearer token must exist in the cache under a tokens: key, must not be marked
 * revoked, and must pass JWT validation. Each failure throws InvalidTokenException, which becomes
 * a 401 when the error-handling middleware runs earlier in the pipeline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Net.Http.Headers;
using NavSmartLib.Shared.Models.CacheObjects;
using MiriTec.Shared.Cache;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Jwt;

namespace TelleRel.Middlewares
{
    public class TokenValidatorMiddleware
    {
        private readonly RequestDelegate _next;
        
        public TokenValidatorMiddleware(RequestDelegate next)
        {
            _next = next;
        }

        /// <summary>
        /// The JWT manager and cache are method parameters, so they are resolved for each request
        /// rather than held by the middleware.
        /// </summary>
        public async Task Invoke(HttpContext context, IJwtManager jwtManager, INavigatorCache cache)
        {
            var tokenIgnoredPaths = new List<string>
            {
                "api/auth/token",
                "api/auth/token/revoke",
                "api/settings",
                "api/settings/firms",
                "api/health"
            };
            
            // StartsWithSegments matches whole path segments only, so /api/settings/firms/1 skips
            // the check but /api/settingsx does not; the api/auth/token entry already covers
            // api/auth/token/revoke.
            if (tokenIgnoredPaths.Any(f => context.Request.Path.StartsWithSegments(new PathString("/" + f), StringComparison.OrdinalIgnoreCase)))
            {
                await _next(context);
                return;
            }

            var headerParsed =
                AuthenticationHeaderValue.TryParse(context.Request.Headers[HeaderNames.Authorization], out var headerValue);
            
            // Only the scheme "Bearer", in any letter case, triggers the checks. Any other header
            // goes on unchecked.
            if (headerParsed && string.Equals(headerValue.Scheme, "Bearer", StringComparison.OrdinalIgnoreCase))
            {
                var accessToken = headerValue.Parameter;

                // The cache lookup runs before JWT validation, so a well-formed token that was
                // never stored is still rejected.
                var cachedToken = await cache.GetAsync<AccessTokenCacheObject>($"tokens:{accessToken}");
                if (cachedToken == null)
                {
                    throw new InvalidTokenException("Token is not found.");
                }

                if (cachedToken.Revoked)
                {
                    throw new InvalidTokenException("Token is revoked.");
                }
                
                var validJwt = jwtManager.Validate(accessToken);
                if (validJwt == null)
                {
                    throw new InvalidTokenException("Token is invalid.");
                }
                
                await _next(context);
            }
            else
            {
                await _next(context);
            }
        }
    }    
}
