/*
 * Posts a password-grant form to the service's api/token route and reports success only when a
 * non-empty access_token comes back. The token itself is discarded, so the call serves only as a
 * check of the configured credentials.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using NavSmartLib.Shared.Models.ErpRestModels.Dorlevel;
using Newtonsoft.Json.Linq;

namespace NavSmartLib.Shared.HttpClients.Erp.Dorlevel
{
    /// <summary>
    /// Asks the Dorlevel ERP's REST service for an access token with the configured branch,
    /// database and user credentials.
    /// </summary>
    public class DorlevelTokenClient
    {
        private readonly HttpClient _httpClient;
        private readonly DorlevelRestSettings _settings;

        public DorlevelTokenClient(HttpClient httpClient, DorlevelRestSettings settings)
        {
            _httpClient = httpClient;
            _settings = settings;
        }

        /// <summary>True when the service grants a token for the settings' credentials.</summary>
        public async Task<bool> CheckLoginAsync()
        {
            // These are the form fields the token route reads: the grant type, branch, database
            // login and user login, all taken from the settings.
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = "password",
                ["branchcode"] = _settings.BranchCode.ToString(),
                ["dbname"] = _settings.DatabaseName,
                ["dbuser"] = _settings.DatabaseUser,
                ["dbpassword"] = _settings.DatabasePassword,
                ["username"] = _settings.Username,
                ["password"] = _settings.Password
            });
            // TrimEnd means a Url ending in "/" does not produce a doubled slash before api/token.
            using (var response = await _httpClient.PostAsync(_settings.Url.TrimEnd('/') + "/api/token", form))
            {
                // A non-success status returns false without reading the body.
                if (!response.IsSuccessStatusCode)
                    return false;
                // The body must be a JSON object or Parse throws; when access_token is missing,
                // token is null and the cast below yields null.
                var token = JObject.Parse(await response.Content.ReadAsStringAsync())["access_token"];
                return !string.IsNullOrEmpty((string)token);
            }
        }
    }
}
