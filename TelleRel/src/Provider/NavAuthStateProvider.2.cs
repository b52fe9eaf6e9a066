/*
 * Turns a token kept in protected browser local storage into the app's sign-in state. On every
 * state request it copies the culture cookie into the shared client's Accept-Language, then reads
 * the stored token and validates it into claims. Only a validated token is set as the client's
 * bearer token; any other outcome yields an anonymous user. Saving or deleting the token triggers
 * a fresh state computation for subscribers. The username and admin helpers each repeat the whole
 * read-and-validate path instead of caching a result.
 */
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.ProtectedBrowserStorage;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using TelleRel.Common;
using TelleRel.Common.Extensions;
using NavSmartLib.Shared.Extensions;
using TelleRel.Core.Jwt;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Models.DTOs;
using System;
using System.Security.Claims;
using System.Threading.Tasks;

namespace TelleRel.Provider
{
    public class NavAuthStateProvider : AuthenticationStateProvider
    {
        private readonly ProtectedLocalStorage _protectedLocalStorage;
        private readonly IJwtManager _jwtManager;
        private readonly ILogger<NavAuthStateProvider> _logger;
        private readonly IJSRuntime _jsRuntime;
        private readonly INavClient _navClient;

        /// <summary>
        /// Builds a new principal on every access; a ClaimsIdentity with no authentication type
        /// counts as not authenticated.
        /// </summary>
        private AuthenticationState Anonymous =>
            new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity()));

        public NavAuthStateProvider(ProtectedLocalStorage protectedLocalStorage,
            IJwtManager jwtManager,
            ILogger<NavAuthStateProvider> logger,
            IJSRuntime jsRuntime,
            INavClient navClient)
        {
            _protectedLocalStorage = protectedLocalStorage;
            _jwtManager = jwtManager;
            _logger = logger;
            _jsRuntime = jsRuntime;
            _navClient = navClient;
        }

        public override async Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            try
            {
                // Runs before the token check, so the language is applied even when the user ends
                // up anonymous.
                _navClient.AcceptLanguage = await _jsRuntime.GetCultureCookie();

                var result = await GetAccessTokenAsync();
                if (result is null)
                    return Anonymous;

                // A null from Validate means the token was rejected, and the user is treated as
                // anonymous.
                var claims = _jwtManager.Validate(result.AccessToken);
                if (claims is null)
                    return Anonymous;

                // The client only gets the token after validation succeeds; on the anonymous paths
                // above, the client's token is left as it was.
                _navClient.AuthenticationScheme = "Bearer";
                _navClient.AuthenticationToken = result.AccessToken;

                return new AuthenticationState(claims);
            }
            catch (Exception e)
            {            
                // Any failure here, whether JS interop, storage read or validation, is logged and
                // then falls through to the anonymous state.
                _logger.LogError(e, e.Message);
            }

            return Anonymous;
        }

        public async Task<AccessTokenDto> GetAccessTokenAsync()
        {
            return await _protectedLocalStorage.GetAsync<AccessTokenDto>(LocalStorageConstants.Token);
        }

        public async Task SetTokenAsync(AccessTokenDto token)
        {
            await _protectedLocalStorage.SetAsync(LocalStorageConstants.Token, token);
            // Passes the unawaited task, so subscribers receive the recomputed state once it
            // completes.
            NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
        }

        public async Task RemoveTokenAsync()
        {
            await _protectedLocalStorage.DeleteAsync(LocalStorageConstants.Token);
            // Cleared here because GetAuthenticationStateAsync never resets the client's token on
            // its anonymous paths.
            _navClient.AuthenticationToken = null;
            NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
        }

        public async Task<string> GetUsernameAsync()
        {
            var auth = await GetAuthenticationStateAsync();

            return auth.User is null ? string.Empty : auth.User.GetClaimValue("username");
        }

        public async Task<bool> IsCurrentUserAdmin()
        {
            var auth = await GetAuthenticationStateAsync();
            var adminFlag = auth.User.GetClaimValue("isadmin");

            // This is an exact, case-sensitive match against bool.ToString's form, so a claim of
            // "true" or "1" yields false.
            return adminFlag == "True";
        }
    }
}
