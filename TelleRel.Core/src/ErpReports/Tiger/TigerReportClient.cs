/*
 * Calls the ERP's report methods over HTTP: queueing a report, reading the first queued one,
 * listing the queue, and running a report directly or from the queue. Each call is a GET built by
 * one shared helper. The helper tags the request with the firm id for the token handler, reads the
 * body as a string and parses it. Any failure is logged and yields the type's default instead of
 * an exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.Extensions;
using MiriTec.Shared.Configuration;
using TelleRel.Core.ErpReports.Tiger.Models;

namespace TelleRel.Core.ErpReports.Tiger
{
    public class TigerReportClient : ITigerReportClient
    {
        private readonly HttpClient _client;
        private readonly ILogger<TigerReportClient> _logger;

        private const string ErpApplicationMethod = "api/v1/methods/ERPApplication";

        public TigerReportClient(HttpClient client, ILogger<TigerReportClient> logger, INavigatorConfiguration navConfig)
        {
            // Base address and JSON Accept header are set on the injected client, so they apply to
            // every call it makes.
            client.BaseAddress = new Uri(navConfig.TigerRestSettings.Url);

            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

            _client = client;
            _logger = logger;
        }

        public async Task<string> AddToReportQueueAsync(TigerReportParameters parameters, CancellationToken cancellationToken = default)
        {
            // FirmId travels only as a request property, while the path holds
            // parameters.ToString(). Trimming quotes turns a JSON string reply "abc" into abc.
            return await GetRequestWithFirmId(parameters.FirmId, $"{ErpApplicationMethod}/AddToReportQueue/{parameters}", result => result.Trim('"'), cancellationToken);
        }

        public async Task<string> GetFirstReportFromQueueAsync(int firmId, CancellationToken cancellationToken = default)
        {
            return await GetRequestWithFirmId(firmId, "api/v1/methods/ERPApplication/GetFirstReportFromQueue", result => result.Trim('"'), cancellationToken);
        }
        public async Task<List<TigerReportQueueResult>> GetQueueListAsync(int firmId, string queueIdFilter, string statusFilter, string resultFilter, CancellationToken cancellationToken = default)
        {
            // Filters are joined raw, so all three null give GetQueueList///.
            return await GetRequestWithFirmId(firmId, "api/v1/methods/ERPApplication/GetQueueList/" + queueIdFilter + "/" + statusFilter + "/" + resultFilter + "/", result =>
             {
                 // The reply is treated as JSON wrapped inside a JSON string, so escapes are
                 // removed and the outer quotes trimmed before parsing the inner JSON.
                 var unescapeResult = Regex.Unescape(result).Trim('"');
                 return unescapeResult.FromJson<List<TigerReportQueueResult>>();
             }, cancellationToken);
        }

        public async Task<TigerReportResult> RunReportAsync(TigerReportParameters parameters, CancellationToken cancellationToken = default)
        {
            return await GetRequestWithFirmId(parameters.FirmId, $"{ErpApplicationMethod}/RunReport/{parameters}", result =>
             {
                 var unescapeResult = Regex.Unescape(result).Trim('"');
                 return unescapeResult.FromJson<TigerReportResult>();
             }, cancellationToken);
        }

        public async Task<TigerReportResult> RunReportFromQueueAsync(int firmId, string queueId, bool forceRecreate = false, CancellationToken cancellationToken = default)
        {
            // forceRecreate is formatted by bool.ToString, so the path ends in True/ or False/.
            return await GetRequestWithFirmId(firmId, $"{ErpApplicationMethod}/RunReportFromQueue/{queueId}/{forceRecreate}/", result =>
            {
                var unescapeResult = Regex.Unescape(result).Trim('"');
                return unescapeResult.FromJson<TigerReportResult>();
            }, cancellationToken);
        }

        private async Task<T> GetRequestWithFirmId<T>(int firmId, string requestUri, Func<string, T> parse, CancellationToken ct)
        {
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Get, requestUri);
                request.Properties.Add("firmId", firmId);

                var response = await _client.SendAsync(request, ct);
                // The body is read before the status check; EnsureSuccessStatusCode then throws on
                // a non-success status, and the catch below logs it.
                var content = await response.Content.ReadAsStringAsync();
                response.EnsureSuccessStatusCode();

                return parse(content);
            }
            catch (TaskCanceledException e)
            {
                _logger.LogInformation(e.Message);

                return default;
            }
            catch (Exception e)
            {
                _logger.LogError(e, e.Message);

                return default;
            }
        }
    }
}
