/*
 * Logs the current user out. The handler marks the cached access-token entry as revoked after the
 * bridge service logs the user out on the api platform, then clears the user's cached session. An
 * already revoked token skips the bridge call but is still rewritten, and its session is still
 * cleared, so repeating the command succeeds.
 */
using MediatR;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Models.BridgeService;
using NavSmartLib.Shared.Models.WrapperModels;
using NavSmartLib.Shared.Models.CacheObjects;
using MiriTec.Shared.Cache;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Services;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.Auth.Commands
{
	/// <summary>
	/// The command has no fields; user and token come from the current user service.
	/// </summary>
	public class RevokeTokenCommand : IRequest<Result<bool>>
	{
        public class RevokeTokenCommandHandler : IRequestHandler<RevokeTokenCommand, Result<bool>>
        {
            private readonly ILogger<RevokeTokenCommandHandler> _logger;
            private readonly ICurrentUserService _currentUser;

            private readonly INavigatorCache _cache;
            private readonly IBridgeServiceClient _bridgeService;
            public RevokeTokenCommandHandler(
                ILogger<RevokeTokenCommandHandler> logger, 
                ICurrentUserService currentUser,

                INavigatorCache cache,
                IBridgeServiceClient bridgeService
                )
            {
                _logger = logger;
                _currentUser = currentUser;
                _cache = cache;
                _bridgeService = bridgeService;
            }

            public async Task<Result<bool>> Handle(RevokeTokenCommand request, CancellationToken cancellationToken)
            {
                // Get current token in redis cache
                var accessToken = await _cache.GetAsync<AccessTokenCacheObject>($"tokens:{_currentUser.AccessToken}", cancellationToken);
                // With no cache entry there is nothing to revoke, so the handler fails instead of
                // writing a new entry.
                if (accessToken == null)
                {
                    throw new AppException("Access token bilgisi bulunamadı.");
                }

                // Only tokens not revoked yet
                if (!accessToken.Revoked)
                {
                    var bridgeResponse = await _bridgeService.LogoutAsync(new BridgeLogoutRequest
                    {
                        UserId = _currentUser.UserId,
                        Platform = "api"
                    }, cancellationToken);

                    // Throwing here leaves the cache entry unrevoked and the session in place,
                    // since both cache writes come later.
                    if(!bridgeResponse.Succeeded)
                    {
                        throw new AppException(bridgeResponse.Message);
                    }

                    // revoke access token
                    accessToken.Revoked = true;
                }

                // Update token cache
                await _cache.SetAsync($"tokens:{_currentUser.AccessToken}", accessToken, 604800d, cancellationToken);
               
                // Clear user session
                await _cache.RemoveAsync($"sessions:{_currentUser.UserId}", cancellationToken);

                // Reaching here means the entry is stored as revoked, kept for 604800 (7 × 24 ×
                // 3600) units, and the session is removed.
                return new SuccessResult<bool>(true);
            }
        }
    }
}
