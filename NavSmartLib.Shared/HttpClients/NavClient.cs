using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Models.WrapperModels;
using Newtonsoft.Json;

namespace NavSmartLib.Shared.HttpClients
{
    /// <summary>
    /// The portal's own web API at the server address: each request carries the language and the
    /// token set on the client, and the answer's Result is read back, also from an error status.
    /// </summary>
    public class NavClient : INavClient
    {
        private readonly HttpClient _httpClient;

        public NavClient(HttpClient httpClient, string serverAddress)
        {
            _httpClient = httpClient;
            _httpClient.BaseAddress = new Uri(serverAddress.TrimEnd('/') + "/");
        }

        public string AcceptLanguage { get; set; }
        public string AuthenticationScheme { get; set; }
        public string AuthenticationToken { get; set; }

        public Task<Result<T>> GetAsync<T>(string requestUri, CancellationToken cancellationToken = default)
            => SendAsync<T>(HttpMethod.Get, requestUri, null, cancellationToken);

        public Task<Result<T>> PostAsync<T>(string requestUri, object content, CancellationToken cancellationToken = default)
            => SendAsync<T>(HttpMethod.Post, requestUri, content, cancellationToken);

        public Task<Result<T>> DeleteAsync<T>(string requestUri, CancellationToken cancellationToken = default)
            => SendAsync<T>(HttpMethod.Delete, requestUri, null, cancellationToken);

        private async Task<Result<T>> SendAsync<T>(HttpMethod method, string requestUri, object content, CancellationToken cancellationToken)
        {
            using (var request = new HttpRequestMessage(method, requestUri))
            {
                if (!string.IsNullOrEmpty(AcceptLanguage))
                    request.Headers.AcceptLanguage.Add(new StringWithQualityHeaderValue(AcceptLanguage));
                if (!string.IsNullOrEmpty(AuthenticationToken))
                    request.Headers.Authorization = new AuthenticationHeaderValue(AuthenticationScheme ?? "Bearer", AuthenticationToken);
                if (content != null)
                    request.Content = new StringContent(content.ToJson(), Encoding.UTF8, "application/json");

                using (var response = await _httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false))
                    return await ReadResultAsync<T>(response).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The Result an API answered with; an answer that is no JSON Result (a proxy's error page,
        /// an empty body) becomes a failed Result with the HTTP status.
        /// </summary>
        internal static async Task<Result<T>> ReadResultAsync<T>(HttpResponseMessage response, JsonSerializerSettings settings = null)
        {
            var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            var result = response.Content.Headers.ContentType?.MediaType == "application/json"
                ? JsonConvert.DeserializeObject<Result<T>>(json, settings)
                : null;
            return result ?? new ErrorResult<T>($"{(int)response.StatusCode} {response.ReasonPhrase}");
        }
    }
}
