/*
 * Attaches a per-firm bearer token to each outgoing ERP request. The token comes from a shared
 * cache while it is valid, and otherwise is fetched with the configured credentials. A 401 reply
 * triggers one resend with a freshly fetched token. The firm comes from the request's "firmId"
 * property, set by the report client.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using NavSmartLib.Shared.HttpClients.Erp.Tiger;
using NavSmartLib.Shared.Models.ErpRestModels.Tiger;
using MiriTec.Shared.Cache;
using MiriTec.Shared.Configuration;

namespace TelleRel.Core.ErpReports.Tiger
{
	public class TigerAccessTokenHandler : DelegatingHandler
	{
		private readonly ITigerTokenClient _tokenClient;
		private readonly INavigatorCache _cache;
		private readonly TigerRestSettings _settings;

		private readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);
		private bool _disposed;

		public TigerAccessTokenHandler(ITigerTokenClient tokenClient, INavigatorCache cache, INavigatorConfiguration navConfig)
		{
			_settings = navConfig.TigerRestSettings;
			_tokenClient = tokenClient;
			_cache = cache;
		}

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			// Without the property no firm can be chosen, so the request fails before any token
			// lookup.
			if(!request.Properties.TryGetValue("firmId", out var firmIdValue))
				throw new HttpRequestException("'firmId' must be set.");

			var firmNumber = Convert.ToInt32(firmIdValue);

			var responseMessage = await SendRequest(firmNumber);

			// Only one retry: the second response is returned whatever its status.
			return responseMessage.StatusCode == HttpStatusCode.Unauthorized
				? await SendRequest(firmNumber, refreshToken: true)
				: responseMessage;

			async Task<HttpResponseMessage> SendRequest(int firmId, bool refreshToken = false)
			{
				var bearerToken = await GetToken(firmId, refreshToken, cancellationToken);
				request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", bearerToken);

				return await base.SendAsync(request, cancellationToken);
			}
		}

		private async Task<string> GetToken(int firmId, bool refreshToken, CancellationToken cancellationToken)
		{
			// One semaphore serves all firms, so lookups for different firms also wait on each
			// other. A caller that queued behind a fetch for the same firm then finds the cached
			// token instead of fetching again.
			await _lock.WaitAsync(cancellationToken);
			try
			{
				var cacheKey = $"erp:token:{firmId}";

				// A refresh skips the cache so a token the server rejected is replaced even if it
				// has not expired locally.
				if (!refreshToken)
				{
					var existingToken = await _cache.GetAsync<TigerAccessToken>(cacheKey, cancellationToken);
					if (existingToken != null && !existingToken.IsExpired())
						return existingToken.AccessToken;
				}

				var token = await _tokenClient.GetAccessTokenAsync(
					_settings.Username,
					_settings.Password,
					firmId.ToString()
				);

				// The cache entry lives for the token's ExpiresIn value.
				await _cache.SetAsync(cacheKey, token, token.ExpiresIn, cancellationToken);

				return token.AccessToken;
			}
			finally
			{
				_lock.Release();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && !_disposed)
			{
				_disposed = true;

				_lock.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
