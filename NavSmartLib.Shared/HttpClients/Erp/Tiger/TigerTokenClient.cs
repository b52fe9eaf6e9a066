using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Models.ErpRestModels.Tiger;

namespace NavSmartLib.Shared.HttpClients.Erp.Tiger
{
    /// <summary>
    /// Asks the Tiger REST service at the settings' Url for a token: POST api/v1/token with the
    /// password grant of the user on the firm, answered with access_token and expires_in.
    /// </summary>
    public class TigerTokenClient : ITigerTokenClient
    {
        private readonly HttpClient _httpClient;

        public TigerTokenClient(HttpClient httpClient, TigerRestSettings settings)
        {
            _httpClient = httpClient;
            if (!string.IsNullOrEmpty(settings?.Url))
                _httpClient.BaseAddress = new Uri(settings.Url.TrimEnd('/') + "/");
        }

        public async Task<TigerAccessToken> GetAccessTokenAsync(string username, string password, string firmId)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "grant_type", "password" },
                { "username", username },
                { "password", password },
                { "firmno", firmId }
            });
            using (var response = await _httpClient.PostAsync("api/v1/token", form).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return json.FromJson<TigerAccessToken>();
            }
        }
    }
}
