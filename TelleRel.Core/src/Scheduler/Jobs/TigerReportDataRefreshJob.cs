/*
 * Quartz job that asks the ERP report client to queue a report run, then hands follow-up work to
 * the background queue without waiting for the report. It reads the report id from the job data
 * and loads the web report. It builds TigerReportParameters from the report's JSON AdditionalInfo
 * and obtains a queue id. The resulting UpdateTigerReportCommand is cached under that queue id
 * first and then enqueued. Any failure is logged and rethrown as a non-refiring
 * JobExecutionException.
 */
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Extensions;
using MiriTec.Shared.Cache;
using TelleRel.Core.BackgroundTaskQueue;
using TelleRel.Core.ErpReports;
using TelleRel.Core.ErpReports.Tiger;
using TelleRel.Core.ErpReports.Tiger.Enums;
using TelleRel.Core.ErpReports.Tiger.Models;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Features.Report.Commands;
using Quartz;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace TelleRel.Core.Scheduler.Jobs
{
  public class TigerReportDataRefreshJob : IJob
  {
    private readonly ILogger<TigerReportDataRefreshJob> _logger;
    private readonly ITigerReportClient _reportClient;
    private readonly IUnitOfWork _uow;
    private readonly INavigatorCache _cache;
    private readonly IBackgroundTaskQueue _taskQueue;

    public TigerReportDataRefreshJob(ILogger<TigerReportDataRefreshJob> logger, ITigerReportClient reportClient, IUnitOfWork uow, INavigatorCache cache, IBackgroundTaskQueue taskQueue)
    {
      _logger = logger;
      _reportClient = reportClient;
      _uow = uow;
      _cache = cache;
      _taskQueue = taskQueue;
    }

    public async Task Execute(IJobExecutionContext context)
    {
      var jobKey = context.JobDetail.Key.Name;
      var jobDataMap = context.JobDetail.JobDataMap;
      try
      {
        // Job data map'i yüklenebilirse rapor parametrelerini oku
        if (jobDataMap == null || !jobDataMap.Keys.Any(f => f.Equals("JobDataReportId"))) throw new NotFoundException("Görev verileri bulunamadı. (JobKey: " + jobKey + ")");
        // GetInt runs only after the key's presence is confirmed, so a missing key surfaces as
        // NotFoundException instead.
        int reportId = jobDataMap.GetInt("JobDataReportId");

        _logger.LogInformation($"Zamanlanmış görev çalışmaya başladı. (ReportId: {reportId} JobKey: {jobKey})");

        // Raporu bul
        var report = await _uow.WebReports.FindByIdAsync(reportId);
        if (report == null) throw new NotFoundException($"Rapor bulunamadı. (ReportId: {reportId})");

        // Ek bilgilerin tanımlandığı kısım ERP -> Rapor parametreleri atandı
        if (string.IsNullOrWhiteSpace(report.AdditionalInfo)) throw new AppException($"Ek alan bilgileri tanımlanmalıdır. (ReportId: {reportId})");
        // ReportType is cast straight to TigerReportGridType, and the file type is fixed to Json.
        var additionalInfo = report.AdditionalInfo.FromJson<TigerReportAdditionalInfo>();
        var parameters = new TigerReportParameters
        {
          CustomDesignRef = additionalInfo.CustomDesignId,
          FileType = TigerReportFileType.Json,
          FilterRef = additionalInfo.FilterId,
          FirmId = additionalInfo.FirmId,
          GridType = (TigerReportGridType)additionalInfo.ReportType,
          TaskId = additionalInfo.TaskId
        };

        // ERP'ye istek gönderilip bridge api Reports/ResultQueue/Add methodundan queueId alınıyor
        // Rapor parametreleri ile queue isteği gönderiliyor
        string queueId = await _reportClient.AddToReportQueueAsync(parameters);
        // Nothing is cached or enqueued without a queue id.
        if (string.IsNullOrWhiteSpace(queueId)) throw new AppException($"ERP raporu için rest servis üzerinden kuyruk bilgisi alınamadı. (ReportId: {reportId})");

        var command = new UpdateTigerReportCommand
        {
          ReportId = reportId,
          QueueId = queueId,
          Parameters = parameters,
          QueuedAt = DateTime.Now
        };
        // Cached before enqueueing under erp:queue:{queueId} with expiry argument 86400, so queue
        // "abc" is stored at erp:queue:abc and the command can be found by its queue id.
        await _cache.SetAsync($"erp:queue:{queueId}", command, 86400, context.CancellationToken);

        // Kuyruğun bir ERP raporu özetlediğini 
        // UpdateTigerReportCommand ile kaydediyor ve kuyruk kayıt edilen command ile reporu güncelliyor
        await _taskQueue.Enqueue(command);

        _logger.LogInformation($"Zamanlanmış görevin çalışması tamamlandı. (ReportId: {reportId} JobKey: {jobKey} QueueId: {command.QueueId})");
      }
      catch (Exception e)
      {
        // Nothing is written through the unit of work here, so there is nothing to roll back.
        _logger.LogError("Zamanlanmış görevde hata alındı. (JobKey: " + jobKey + ")");
        _logger.LogError(e, e.Message);

        throw new JobExecutionException(e.Message, e, false);
      }
    }
  }
}
