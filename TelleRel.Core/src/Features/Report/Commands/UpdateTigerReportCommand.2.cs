using MediatR;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Extensions;
using MiriTec.Shared.Cache;
using TelleRel.Core.BackgroundTaskQueue;
using TelleRel.Core.ErpReports.Tiger;
using TelleRel.Core.ErpReports.Tiger.Enums;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Scheduler.Models;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.Report.Commands;
/// <summary>
/// Carries the queue entry to follow and the parameters holding its firm id; QueuedAt is refreshed
/// each time the command is enqueued again.
/// </summary>
public class UpdateTigerReportCommand : IRequest
{
    public int ReportId { get; set; }
    public string QueueId { get; set; }
    public ErpReports.Tiger.Models.TigerReportParameters Parameters { get; set; }
    public DateTime QueuedAt { get; set; }

    internal class UpdateTigerReportCommandHandler : IRequestHandler<UpdateTigerReportCommand>
    {
        /// <summary>
        /// Seconds allowed for the start call on a queued entry, after which its token cancels the
        /// call.
        /// </summary>
        private const int TriggerTimeoutDuration = 1;
        /// <summary>
        /// Seconds the handler waits before enqueuing a running entry for another check.
        /// </summary>
        private const int WaitingDuration = 10;

        private readonly ILogger<UpdateTigerReportCommandHandler> _logger;
        private readonly ITigerReportClient _reportClient;
        private readonly IUnitOfWork _uow;
        private readonly IBackgroundTaskQueue _taskQueue;
        private readonly IMediator _mediator;
        private readonly INavigatorCache _cache;

        public UpdateTigerReportCommandHandler(
            ILogger<UpdateTigerReportCommandHandler> logger,
            ITigerReportClient reportClient,
            IUnitOfWork uow,
            IBackgroundTaskQueue taskQueue,
            IMediator mediator,
            INavigatorCache cache)
        {
            _logger = logger;
            _reportClient = reportClient;
            _uow = uow;
            _taskQueue = taskQueue;
            _mediator = mediator;
            _cache = cache;
        }

        public async Task<Unit> Handle(UpdateTigerReportCommand request, CancellationToken cancellationToken)
        {
            // The key is the same on every pass, so each re-enqueue overwrites the cached command;
            // the completion and not-found paths remove it.
            string cacheKey = $"erp:queue:{request.QueueId}";
            try
            {
                var report = await _uow.WebReports.FindByIdAsync(request.ReportId);
                if (report == null) throw new NotFoundException($"Rapor bulunamadı. (ReportId: {request.ReportId})");

                // Joins every value of each enum with semicolons, e.g. values 1, 2, 3 give
                // "1;2;3", so the queue query matches every known status and result.
                var statusFilter = string.Join(";", Enum.GetValues(typeof(TigerReportStatusType)).Cast<int>());
                var resultFilter = string.Join(";", Enum.GetValues(typeof(TigerReportResultType)).Cast<int>());
                var queueList = await _reportClient.GetQueueListAsync(request.Parameters.FirmId, request.QueueId, statusFilter, resultFilter, cancellationToken);
                // Only the first entry returned is used.
                var tigerReport = queueList.FirstOrDefault();
                if (tigerReport == null) throw new NotFoundException($"ERP raporu kuyruk listesinde bulunamadı. (ReportId: {request.ReportId} QueueId: {request.QueueId})");

                switch (tigerReport.Status)
                {
                    case TigerReportStatusType.Queued: //Kuyrukta
                                                       //Amaç sadece raporun başlatılmasıdır, çalışmanın bitmesi değil.
                                                       //Bu yüzden ilk tetik beklenen sureden daha az bir surede set ediliyor
                        CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(TriggerTimeoutDuration));
                        // Anything this call throws, a cancellation from the short token included,
                        // reaches the outer generic catch. That catch only logs it, so the command
                        // is not enqueued again.
                        await _reportClient.RunReportFromQueueAsync(request.Parameters.FirmId, request.QueueId, true, cts.Token);
                        _logger.LogInformation($"ERP rapor veri güncellemesi tetiklendi. (ReportId: {request.ReportId} QueueId: {request.QueueId})");
                        request.QueuedAt = DateTime.Now;
                        // The command is cached before it is enqueued, so the cached copy always
                        // carries the latest QueuedAt.
                        await _cache.SetAsync<UpdateTigerReportCommand>(cacheKey, request, 86400, cancellationToken);
                        await _taskQueue.Enqueue(request);
                        break;

                    case TigerReportStatusType.Running: //Çalışıyor
                        // The wait happens inside the handler, so each running-status pass holds
                        // it for ten seconds. Cancellation ends the wait with an exception that
                        // the outer catch logs.
                        await Task.Delay(TimeSpan.FromSeconds(WaitingDuration), cancellationToken);
                        _logger.LogInformation($"ERP rapor verisi güncellenmeye devam ediyor. (ReportId: {request.ReportId} QueueId: {request.QueueId})");
                        request.QueuedAt = DateTime.Now;
                        await _cache.SetAsync<UpdateTigerReportCommand>(cacheKey, request, 86400, cancellationToken);
                        await _taskQueue.Enqueue(request);
                        break;

                    case TigerReportStatusType.Completed: //Tamamlandı
                        JobStatusType jobStatus = JobStatusType.Undefined;
                        try
                        {
                            // Called again with the flag false and the caller's token rather than
                            // the one-second one.
                            var reportResult = await _reportClient.RunReportFromQueueAsync(request.Parameters.FirmId, request.QueueId, false, cancellationToken);
                            if (reportResult.Result != TigerReportResultType.Success) throw new AppException($"ERP rapor verisi başarılı sonuçlanmadı. (ReportId: {request.ReportId} QueueId: {request.QueueId} ReportResult: {reportResult.Result})");
                            if (string.IsNullOrWhiteSpace(reportResult.FileContent)) throw new AppException($"ERP raporunun dosya içeriği bulunamadı. (ReportId: {request.ReportId} QueueId: {request.QueueId})");

                            // FileContent must be JSON shaped as SaveReportDataCommand; its
                            // ReportId is then overwritten with this report's id.
                            SaveReportDataCommand reportDataCommand = reportResult.FileContent.FromJson<SaveReportDataCommand>();
                            reportDataCommand.ReportId = request.ReportId;

                            // A failure anywhere in this block, deserialization included, is
                            // caught below, so the status update and cache removal still run.
                            var snapshotResult = await _mediator.Send(reportDataCommand, cancellationToken);
                            if (!snapshotResult.Succeeded) throw new AppException($"{snapshotResult.Message} (ReportId: {request.ReportId} QueueId: {request.QueueId})");
                            jobStatus = JobStatusType.Completed;
                        }
                        catch (Exception e)
                        {
                            jobStatus = JobStatusType.CompletedWithError;
                            _logger.LogError($"ERP rapor verisi kaydedilemedi. (ReportId: {request.ReportId} QueueId: {request.QueueId})");
                            _logger.LogError(e, e.Message);
                        }
                        finally
                        {
                            // Runs after success and failure alike, and jobStatus is Completed
                            // only if every step above passed. If this send throws, the cache
                            // removal below is skipped and the outer catch logs the error.
                            await _mediator.Send(new UpdateReportDataStatusCommand { Id = request.ReportId, JobStatus = jobStatus }, cancellationToken);
                            await _cache.RemoveAsync(cacheKey, cancellationToken);
                            _logger.LogInformation($"ERP rapor verisi işlemleri tamamlandı. (ReportId: {request.ReportId} QueueId: {request.QueueId})");
                        }
                        break;

                    // Any other status throws, and the generic catch logs it without clearing the
                    // cache entry.
                    default: throw new NotSupportedException();
                }
            }
            catch (NotFoundException e)
            {
                // A missing report or queue entry leaves nothing to poll, so the cached command is
                // dropped as well.
                _logger.LogError(e, e.Message);
                await _cache.RemoveAsync(cacheKey, cancellationToken);
            }
            catch (Exception e)
            {
                // Other errors are only logged; the command is neither enqueued again nor removed
                // from the cache.
                _logger.LogError(e, e.Message);
            }
            return Unit.Value;
        }
    }
}
