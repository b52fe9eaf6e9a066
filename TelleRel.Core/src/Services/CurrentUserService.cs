/*
 * Gives the current request's caller identity: the token from the Authorization header, read on
 * each access, and user id, name, session id and admin flag, read from the claims principal
 * captured at construction.
 */
using Microsoft.AspNetCore.Http;
using System.Net.Http.Headers;
using System.Security.Claims;


namespace TelleRel.Core.Services
{
	using static NavSmartLib.Shared.Extensions.ClaimsPrincipalExtensions;

	public class CurrentUserService : ICurrentUserService
	{
		private readonly IHttpContextAccessor _context;
		private readonly ClaimsPrincipal _claimsPrincipal;

		public CurrentUserService(IHttpContextAccessor context)
		{
			_context = context;
			// The principal is read once here, so this service has to be created while a request
			// is in progress.
			_claimsPrincipal = context.HttpContext.User;
		}
		/// <summary>
		/// A header "Bearer abc" yields "abc"; a missing or unparsable header yields an empty
		/// string.
		/// </summary>
		public string AccessToken => AuthenticationHeaderValue.TryParse(_context.HttpContext.Request.Headers["Authorization"], out AuthenticationHeaderValue headerValue) ? 
									   headerValue.Parameter : string.Empty;

		public int UserId => _claimsPrincipal.GetIntegerClaimValue("userid");
		public string Username => _claimsPrincipal.GetClaimValue("username");
		public string SessionId => _claimsPrincipal.GetClaimValue("sessionid");
		public bool IsAdmin => _claimsPrincipal.GetBooleanClaimValue("isadmin");
	}
}
