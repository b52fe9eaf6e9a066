/*
 * Checks a sign-in request, asks the authentication service for an access token and dispatches the
 * outcome. A blank username is rejected with a localized message. When the configured ERP type is
 * BC, the command must also list at least one company. These checks, an unsuccessful token
 * response and any thrown error all end in the catch, which logs and dispatches
 * SignInFailureAction with the message; a granted token goes out in SignInSuccessAction.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Localization;
using MiriTec.Shared.Configuration;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace TelleRel.Store.UserUseCase.SignIn
{
	public class SignInEffect : Effect<SignInAction>
	{
		private readonly ILogger<SignInEffect> _logger;
		private readonly IAuthenticationService _authService;
		private readonly INavLocalizer _localizer;
		private readonly INavigatorConfiguration _navConfig;

		public SignInEffect(ILogger<SignInEffect> logger, IAuthenticationService authService, INavLocalizer localizer, INavigatorConfiguration navConfig)
		{
			_logger = logger;
			_authService = authService;
			_localizer = localizer;
			_navConfig = navConfig;
		}

		public async override Task HandleAsync(SignInAction action, IDispatcher dispatcher)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(action.TokenCommand.Username))
				{
					throw new Exception(_localizer["Login.EmptyUsernameError"]);
				}

				if (_navConfig.ErpType == ErpType.BC)
				{
					if (!action.TokenCommand.Companies.Any())
						throw new Exception(_localizer["Login.EmptyCompanyError"]);
				}

				var response = await _authService.GetAccessTokenAsync(action.TokenCommand);
				if (!response.Succeeded)
				{
					throw new Exception(response.Message);
				}
				dispatcher.Dispatch(new SignInSuccessAction(response.Data));
			}
			catch (Exception e)
			{
				_logger.LogError(e, e.Message);
				dispatcher.Dispatch(new SignInFailureAction(e.Message));
			}
		}
	}
}
