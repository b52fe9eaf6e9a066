/*
 * Every public method forwards to PostAsync with its action name. The injected HttpClient supplies
 * the base address and default headers, so SetAcceptLanguageHeader changes the language of every
 * later call made through that client. Requests are serialized with the default JSON settings, and
 * each answer is read through NavClient.ReadResultAsync.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Models.BridgeService;
using NavSmartLib.Shared.Models.WrapperModels;
using Newtonsoft.Json;

namespace NavSmartLib.Shared.HttpClients
{
    /// <summary>
    /// The bridge service over HTTP: each call posts its request model as JSON to
    /// api/bridge/{login|logout|execute|formula} under the client's base address and reads a
    /// Result back.
    /// </summary>
    public class BridgeServiceClient : IBridgeServiceClient
    {
        private const string RoutePrefix = "api/bridge/";

        // Values stay as sent: text that looks like a date is not turned into a DateTime.
        private static readonly JsonSerializerSettings ResultSettings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        private readonly HttpClient _httpClient;

        public BridgeServiceClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public void SetAcceptLanguageHeader(string language)
        {
            // Clearing first leaves at most one language on the client. Null or empty text leaves
            // no Accept-Language header at all.
            _httpClient.DefaultRequestHeaders.AcceptLanguage.Clear();
            if (!string.IsNullOrEmpty(language))
                _httpClient.DefaultRequestHeaders.AcceptLanguage.Add(new StringWithQualityHeaderValue(language));
        }

        public Task<Result<BridgeLoginResponse>> LoginAsync(BridgeLoginRequest request, CancellationToken cancellationToken = default)
            => PostAsync<BridgeLoginResponse>("login", request, cancellationToken);

        public Task<Result<bool>> LogoutAsync(BridgeLogoutRequest request, CancellationToken cancellationToken = default)
            => PostAsync<bool>("logout", request, cancellationToken);

        public Task<Result<BridgeMethodResponse>> ExecuteAsync(BridgeMethodRequest request, CancellationToken cancellationToken = default)
            => PostAsync<BridgeMethodResponse>("execute", request, cancellationToken);

        public Task<Result<BridgeMethodResponse>> GetFormulaResultAsync(BridgeFunctionRequest request, CancellationToken cancellationToken = default)
            => PostAsync<BridgeMethodResponse>("formula", request, cancellationToken);

        private async Task<Result<T>> PostAsync<T>(string action, object request, CancellationToken cancellationToken)
        {
            // The request body uses ToJson's default settings, keeping property names as declared.
            // Content and response are both disposed once the result has been read.
            using (var content = new StringContent(request.ToJson(), Encoding.UTF8, "application/json"))
            using (var response = await _httpClient.PostAsync(RoutePrefix + action, content, cancellationToken).ConfigureAwait(false))
                return await NavClient.ReadResultAsync<T>(response, ResultSettings).ConfigureAwait(false);
        }
    }
}
