/*
 * Runs one polling step for an ERP report data refresh held in a background queue. After a fixed
 * wait, the handler checks that the report exists and that the item has not been marked canceled
 * in the cache. It then reads the queue entry's state: a queued report is triggered, a running one
 * is left alone, and a completed one has its result file parsed into a SaveReportDataCommand and
 * sent through the mediator. In the finally block, a Processing outcome re-enqueues the same
 * command. Any other outcome records the data status, removes the cache entry and logs the end.
 */
using MediatR;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Models.WrapperModels;
using MiriTec.Shared.Cache;
using TelleRel.Core.BackgroundTaskQueue;
using TelleRel.Core.ErpReports.Tiger;
using TelleRel.Core.ErpReports.Tiger.Enums;
using TelleRel.Core.ErpReports.Tiger.Models;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Scheduler.Models;
using System.Text;

namespace TelleRel.Core.Features.Report.Commands;

public class UpdateTigerReportCommand : ErpReportQueueItem
{
	public string QueueId { get; set; }
	public TigerReportParameters? Parameters { get; set; }

	internal class UpdateTigerReportCommandHandler : IRequestHandler<UpdateTigerReportCommand>
	{
		private readonly ILogger<UpdateTigerReportCommandHandler> _logger;
		private readonly ITigerReportClient _reportClient;
		private readonly IUnitOfWork _uow;
		private readonly IBackgroundTaskQueue<ErpReportQueueItem> _taskQueue;
		private readonly IMediator _mediator;
		private readonly INavigatorCache _cache;

		/// <summary>
		/// Seconds waited at the start of every step, so a re-enqueued item is not polled again at
		/// once.
		/// </summary>
		private const int WaitingDuration = 5;
		/// <summary>
		/// Seconds allowed for the trigger call on a queued report; that call uses its own token
		/// instead of the request's.
		/// </summary>
		private const int TriggerTimeoutDuration = 1;

		public UpdateTigerReportCommandHandler(ILogger<UpdateTigerReportCommandHandler> logger, ITigerReportClient reportClient, IUnitOfWork uow, IBackgroundTaskQueue<ErpReportQueueItem> taskQueue, IMediator mediator, INavigatorCache cache)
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
			_logger.LogInformation($"ERP rapor verisi işlemleri başladı. (ReportId: {request.ReportId} QueueId: {request.QueueId})");
			// By the finally block this always holds Processing, Completed, Canceled or
			// CompletedWithError, because each switch branch sets it and both catch blocks
			// overwrite it.
			JobStatusType jobStatus = JobStatusType.Undefined;
			// Report 7 with queue abc gives erp:queue:7:abc. The same key is read for cancel marks
			// and removed once the job reaches a final status.
			string cacheKey = $"erp:queue:{request.ReportId}:{request.QueueId}";

			try
			{
				await Task.Delay(TimeSpan.FromSeconds(WaitingDuration), cancellationToken);

				NavSmartLib.Shared.DataAccess.Entities.QDMWebReport? report = await _uow.WebReports.FindByIdAsync(request.ReportId);
				if (report == null) throw new NotFoundException($"Rapor bulunamadı. (ReportId: {request.ReportId})");

				await ThrowIfCancellationRequested(cacheKey, cancellationToken);

				// Each filter joins every numeric value of its enum with semicolons, so values 0,
				// 1 and 2 give 0;1;2 and every defined status and result is requested.
				string statusFilter = string.Join(";", Enum.GetValues(typeof(TigerReportStatusType)).Cast<int>());
				string resultFilter = string.Join(";", Enum.GetValues(typeof(TigerReportResultType)).Cast<int>());

				List<TigerReportQueueResult> queueList = await _reportClient.GetQueueListAsync(request.Parameters!.FirmId, request.QueueId, statusFilter, resultFilter, cancellationToken);
				// Only the first entry returned is used.
				TigerReportQueueResult? tigerReport = queueList.FirstOrDefault();
				if (tigerReport == null) throw new NotFoundException($"ERP raporu kuyruk listesinde bulunamadı. (ReportId: {request.ReportId} QueueId: {request.QueueId})");

				switch (tigerReport.Status)
				{
					case TigerReportStatusType.Queued:
						// If the one-second trigger times out, its OperationCanceledException
						// reaches the outer catch and the job ends as Canceled rather than
						// Processing.
						CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(TriggerTimeoutDuration));
						await _reportClient.RunReportFromQueueAsync(request.Parameters.FirmId, request.QueueId, true, cts.Token);

						_logger.LogInformation($"ERP rapor veri güncellemesi tetiklendi. (ReportId: {request.ReportId} QueueId: {request.QueueId})");

						jobStatus = JobStatusType.Processing;
						break;
					case TigerReportStatusType.Running:
						_logger.LogInformation($"ERP rapor verisi güncellenmeye devam ediyor. (ReportId: {request.ReportId} QueueId: {request.QueueId})");

						jobStatus = JobStatusType.Processing;
						break;
					case TigerReportStatusType.Completed:
						// This inner try keeps failures while saving the result inside this
						// branch, so cancels and errors here are logged with both ids before the
						// finally block runs.
						try
						{
							await ThrowIfCancellationRequested(cacheKey, cancellationToken);

							TigerReportResult reportResult = await _reportClient.RunReportFromQueueAsync(request.Parameters.FirmId, request.QueueId, false, cancellationToken);

							if (reportResult.Result != TigerReportResultType.OK) throw new AppException($"ERP rapor verisi başarılı sonuçlanmadı. (ReportId: {request.ReportId} QueueId: {request.QueueId} ReportResult: {reportResult.Result})");
							if (string.IsNullOrWhiteSpace(reportResult.FileContent)) throw new AppException($"ERP raporunun dosya içeriği bulunamadı. (ReportId: {request.ReportId} QueueId: {request.QueueId})");

							// The file content is deserialized from JSON into the save command,
							// whose ReportId is then overwritten with this job's report id.
							var reportDataCommand = reportResult.FileContent.FromJson<SaveReportDataCommand>();
							reportDataCommand.ReportId = request.ReportId;

							Result<bool> snapshotResult = await _mediator.Send(reportDataCommand, cancellationToken);
							if (!snapshotResult.Succeeded) throw new AppException($"{snapshotResult.Message} (ReportId: {request.ReportId} QueueId: {request.QueueId})");

							jobStatus = JobStatusType.Completed;
						}
						catch (OperationCanceledException)
						{
							jobStatus = JobStatusType.Canceled;
							_logger.LogError($"ERP rapor verisi işlemleri iptal edildi. (ReportId: {request.ReportId} QueueId: {request.QueueId})");
						}
						catch (Exception e)
						{
							jobStatus = JobStatusType.CompletedWithError;
							_logger.LogError($"ERP rapor verisi kaydedilemedi. (ReportId: {request.ReportId} QueueId: {request.QueueId})");
							_logger.LogError(e, e.Message);
						}
						break;
					default:
						// An unknown queue status lands in the outer catch as CompletedWithError.
						throw new NotSupportedException();
				}
			}
			catch (OperationCanceledException)
			{
				jobStatus = JobStatusType.Canceled;
			}
			catch (Exception e)
			{
				jobStatus = JobStatusType.CompletedWithError;
				_logger.LogError(e, e.Message);
			}
			finally
			{
				// Processing puts the same command back on the queue and keeps the cache key for
				// later cancel checks.
				if (jobStatus == JobStatusType.Processing)
				{
					await _taskQueue.Enqueue(request);
				}
				else
				{
					// UpdateReportDataStatusCommand maps Completed to Updated, and maps Canceled
					// or CompletedWithError to an error status chosen by whether the snapshot
					// table exists.
					await _mediator.Send(new UpdateReportDataStatusCommand { Id = request.ReportId, JobStatus = jobStatus }, cancellationToken);
					await _cache.RemoveAsync(cacheKey, cancellationToken);

					StringBuilder message = new StringBuilder();
					message.Append("ERP rapor verisi işlemleri ");
					message.Append(jobStatus == JobStatusType.Canceled ? "iptal edildi" : "tamamlandı");
					message.Append($". (ReportId: {request.ReportId} QueueId: {request.QueueId})");

					_logger.LogInformation(message.ToString());
				}
			}

			return Unit.Value;
		}

		/// <summary>
		/// Cancels on either the host's token or a cached copy of this command under the same key
		/// with MarkAsCanceled set. Both raise OperationCanceledException, so callers treat them
		/// alike; a missing cache entry means no cancel.
		/// </summary>
		private async Task ThrowIfCancellationRequested(string cacheKey, CancellationToken cancellationToken)
		{
			cancellationToken.ThrowIfCancellationRequested();

			UpdateTigerReportCommand? command = await _cache.GetAsync<UpdateTigerReportCommand>(cacheKey, cancellationToken);
			if (command != null && command.MarkAsCanceled) throw new OperationCanceledException();
		}
	}
}
