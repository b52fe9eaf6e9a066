/*
 * Supplies Blazor's authentication state from a JWT kept in protected browser local storage, and
 * keeps the shared API client's language and bearer token in step with it. Each state query reads
 * the stored token and validates it into claims, and only on success copies the token onto the
 * client; a missing or invalid token, or any error, gives an anonymous user. Storing or removing a
 * token starts a fresh query and passes it to subscribers through
 * NotifyAuthenticationStateChanged. The username and admin helpers query the state again on each
 * call rather than caching it.
 */
using System;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Server.ProtectedBrowserStorage;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Models.DTOs;
using TelleRel.Core.Jwt;
using TelleRel.Common;
using TelleRel.Common.Extensions;

namespace TelleRel.Provider
{
    public class NavAuthStateProvider : AuthenticationStateProvider
    {
        #region Fields

        private readonly ProtectedLocalStorage _protectedLocalStorage;
        private readonly IJwtManager _jwtManager;
        private readonly ILogger<NavAuthStateProvider> _logger;
        private readonly IJSRuntime _jsRuntime;
        private readonly INavClient _navClient;

        #endregion

        #region Constructor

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

        #endregion

        #region Properties

        /// <summary>
        /// A new principal on each access whose identity has no authentication type, so
        /// IsAuthenticated is false.
        /// </summary>
        private AuthenticationState Anonymous =>
            new(new ClaimsPrincipal(new ClaimsIdentity()));

        #endregion

        #region Methods

        public override async Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            try
            {
                // The culture cookie is read before the token, so Accept-Language is updated even
                // when the result turns out anonymous.
                _navClient.AcceptLanguage = await _jsRuntime.GetCultureCookie();
                var token = await GetAccessTokenAsync();

                if (token == null)
                    return Anonymous;

                // A null result means the token failed validation.
                var claims = _jwtManager.Validate(token.AccessToken);

                // Something went wrong login user will not pass
                if (claims == null)
                    return Anonymous;
                
                // Bearer credentials are set only after validation passes, so later client calls
                // carry this exact token.
                _navClient.AuthenticationScheme = "Bearer";
                _navClient.AuthenticationToken = token.AccessToken;

                return new AuthenticationState(claims);
            }
            catch (Exception e)
            {
                // Storage, interop or validation errors are logged and turned into an anonymous
                // state instead of reaching the caller.
                _logger.LogError(e, e.Message);
                return Anonymous;
            }
        }

        public async Task<AccessTokenDto> GetAccessTokenAsync()
        {
            var storage = await _protectedLocalStorage.GetAsync<AccessTokenDto>(LocalStorageConstants.Token);
            // When no entry exists under the key, the result's Value is null, which
            // GetAuthenticationStateAsync reads as signed out.
            return storage.Value;
        }

        public async Task SetTokenAsync(AccessTokenDto token)
        {
            await _protectedLocalStorage.SetAsync(LocalStorageConstants.Token, token);
            // The task is passed unawaited; subscribers await it, and running the query again also
            // pushes the new token onto the client.
            NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
        }

        public async Task RemoveTokenAsync()
        {
            await _protectedLocalStorage.DeleteAsync(LocalStorageConstants.Token);
            // Cleared here because the anonymous path of the state query never touches the client
            // token.
            _navClient.AuthenticationToken = null;
            NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
        }

        public async Task<string> GetUsernameAsync()
        {
            var user = (await GetAuthenticationStateAsync()).User;
            // Empty string only when User is null; otherwise whatever GetClaimValue returns for
            // "username".
            return user == null ? string.Empty : user.GetClaimValue("username"); 
        }
        
        public async Task<bool> IsCurrentUserAdmin()
        {
            var user = (await GetAuthenticationStateAsync()).User;
            var adminFlag = user.GetClaimValue("isadmin");

            // Exact, case-sensitive comparison, so any other value, such as "true", counts as not
            // admin.
            return adminFlag == "True";
        }

        #endregion
    }
}
