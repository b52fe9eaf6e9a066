using TelleRel.Core.ErpReports.Tiger.Models;

namespace TelleRel.Core.ErpReports.Tiger
{
    /// <summary>The report endpoints of the Tiger REST service; a failed call gives null.</summary>
    public interface ITigerReportClient
    {
        /// <summary>Queues a report run and returns its queue id.</summary>
        Task<string> AddToReportQueueAsync(TigerReportParameters parameters, CancellationToken cancellationToken = default);
        Task<string> GetFirstReportFromQueueAsync(int firmId, CancellationToken cancellationToken = default);

        /// <summary>The queue entries matching the queue id and the ';'-separated status and result numbers.</summary>
        Task<List<TigerReportQueueResult>> GetQueueListAsync(int firmId, string queueIdFilter, string statusFilter, string resultFilter, CancellationToken cancellationToken = default);
        Task<TigerReportResult> RunReportAsync(TigerReportParameters parameters, CancellationToken cancellationToken = default);

        /// <summary>Starts the queued run (forceRecreate) or fetches its finished result.</summary>
        Task<TigerReportResult> RunReportFromQueueAsync(int firmId, string queueId, bool forceRecreate = false, CancellationToken cancellationToken = default);
    }
}
