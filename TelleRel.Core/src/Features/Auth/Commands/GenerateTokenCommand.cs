/*
 * Logs a user in through the bridge service and returns a JWT access token tied to the bridge
 * session. The nested validator checks the command first. The handler then checks the ERP
 * configuration and sends a login request shaped for the configured ERP type. Next it loads the
 * user through MediatR to get the username claim, builds the token from the bridge's session data,
 * and caches both the user's current token and a non-revoked entry for that token.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Security.Claims;
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.BridgeService;
using NavSmartLib.Shared.Models.CacheObjects;
using NavSmartLib.Shared.Models.Commands.Auth;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using MiriTec.Shared.Cache;
using MiriTec.Shared.Configuration;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Features.User.Queries;
using TelleRel.Core.Jwt;
using TelleRel.Core.Validators;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.Auth.Commands;
public class GenerateTokenCommand : NavSmartLib.Shared.Models.Commands.Auth.GenerateTokenCommand, IRequest<Result<AccessTokenDto>>
{
    public GenerateTokenCommand() : base() { }
    public class GenerateTokenCommandValidator : AbstractValidator<GenerateTokenCommand>
    {
        public GenerateTokenCommandValidator()
        {
            // Only Username and Language are checked; Password and Companies reach the bridge
            // request without validation.
            RuleFor(x => x.Username)
                .NotEmpty();
            RuleFor(x => x.Language).NotEmpty().Must(CommonValidator.BeValidLanguage);
        }
    }

    public class GenerateTokenCommandHandler : IRequestHandler<GenerateTokenCommand, Result<AccessTokenDto>>
    {
        private readonly ILogger<GenerateTokenCommandHandler> _logger;
        private readonly IMediator _mediator;
        private readonly INavigatorCache _cache;
        private readonly IJwtManager _jwtManager;
        private readonly IBridgeServiceClient _bridgeServiceClient;
        private readonly INavigatorConfiguration _navConfig;
        private readonly INavLocalizer _localizer;

        public GenerateTokenCommandHandler(ILogger<GenerateTokenCommandHandler> logger,
            IMediator mediator,
            INavigatorCache cache,
            IJwtManager jwtManager,
            IBridgeServiceClient bridgeServiceClient,
            INavigatorConfiguration navConfig,
            INavLocalizer localizer)
        {
            _logger = logger;
            _mediator = mediator;
            _cache = cache;
            _jwtManager = jwtManager;
            _bridgeServiceClient = bridgeServiceClient;
            _navConfig = navConfig;
            _localizer = localizer;
        }

        public async Task<Result<AccessTokenDto>> Handle(GenerateTokenCommand request, CancellationToken cancellationToken)
        {
            // Fails before any network call when no ERP database name is configured, using a
            // localized message.
            if (string.IsNullOrEmpty(_navConfig.ErpDatabaseName))
            {
                throw new AppException(_localizer["Login.CheckErpDatabaseName"]);
            }
            // Sends the current culture name (for example de-DE) as the bridge's Accept-Language
            // header before the login call.
            _bridgeServiceClient.SetAcceptLanguageHeader(CultureInfo.CurrentCulture.Name);
            // The ERP type decides the request shape: NavSmart sends plain credentials, Dorlevel
            // also sends the requested companies, and any other value throws before any login is
            // attempted.
            Result<BridgeLoginResponse> bridge = _navConfig.ErpType switch
            {
                ErpType.NavSmart => await _bridgeServiceClient.LoginAsync(new BridgeLoginRequest
                {
                    Username = request.Username,
                    Password = request.Password,
                    Language = request.Language,
                    Platform = "api"
                }, cancellationToken),

                ErpType.Dorlevel => await _bridgeServiceClient.LoginAsync(new BridgeDorlevelLoginRequest
                {
                    Username = request.Username,
                    Password = request.Password,
                    Companies = request.Companies,
                    Language = request.Language,
                    Platform = "api"
                }, cancellationToken),

                _ => throw new AppException(_localizer["Common.SaveNavSmartConfigMessage"])
            };
            // A failed login is rethrown with the bridge's own message, so no token or cache entry
            // is created.
            if (!bridge.Succeeded)
            {
                throw new AppException(bridge.Message);
            }

            // The username claim comes from the stored user record found by the bridge's UserId,
            // not from the username the caller submitted.
            var userDetails = await _mediator.Send(new GetUserByIdQuery { Id = bridge.Data.UserId }, cancellationToken);
            if (!userDetails.Succeeded)
            {
                throw new AppException(userDetails.Message);
            }

            // Claim values are strings, so UserId and IsAdmin are converted with ToString, while
            // SessionId is used as returned.
            var claims = new List<Claim>
            {
                new Claim("userid", bridge.Data.UserId.ToString()),
                new Claim("isadmin", bridge.Data.IsAdmin.ToString()),
                new Claim("sessionid", bridge.Data.SessionId),
                new Claim("username", userDetails.Data.Username)
            };

            var accessToken = _jwtManager.GenerateAccessToken(claims);
            // ExpiresIn is the configured expiration from the JWT options converted to Unix epoch;
            // it is not read back from the generated token.
            var result = new AccessTokenDto
            {
                SessionId = bridge.Data.SessionId,
                AccessToken = accessToken,
                ExpiresIn = _jwtManager.Options.Expiration.ToUnixEpoch()
            };
            // Keyed by user id, this entry holds one token per user, so a later login for the same
            // user overwrites it. Both entries are written with the same lifetime value, 604800.
            await _cache.SetAsync($"sessions:{bridge.Data.UserId}", accessToken, 604800, cancellationToken);
            // Keyed by the token string itself, this entry is created with Revoked set to false.
            await _cache.SetAsync($"tokens:{accessToken}",
                new AccessTokenCacheObject
                {
                    Revoked = false
                },
                604800,
                cancellationToken
            );
            return new SuccessResult<AccessTokenDto>(result);
        }
    }

}
