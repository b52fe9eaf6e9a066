/*
 * Stops the data refresh of one web report. It first checks that the report exists and that its
 * data status is Updating or Queued. It then interrupts every running scheduler job whose job data
 * names this report. For reports whose source is TigerDataQueryEngineSQL, it also flags that
 * report's cached queue entries as canceled. Each failure returns an ErrorResult at once, so the
 * later steps run only after the earlier ones succeed.
 */
using MediatR;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Scheduler.Contracts;
using TelleRel.Core.Scheduler.Models;
using MiriTec.Shared.Cache;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.Report.Commands
{
    public class CancelRunningJobsCommand : IRequest<Result<bool>>
    {
        public int ReportId { get; set; }

        internal class CancelRunningJobsCommandHandler : IRequestHandler<CancelRunningJobsCommand, Result<bool>>
        {
            private readonly ISchedulerManager _schedulerManager;
            private readonly IUnitOfWork _unitOfWork;
            private readonly INavLocalizer _localizer;
            private readonly INavigatorCache _cache;

            public CancelRunningJobsCommandHandler(
                ISchedulerManager schedulerManager,
                IUnitOfWork unitOfWork,
                INavLocalizer localizer,
                INavigatorCache cache)
            {
                _schedulerManager = schedulerManager;
                _unitOfWork = unitOfWork;
                _localizer = localizer;
                _cache = cache;
            }

            public async Task<Result<bool>> Handle(CancelRunningJobsCommand request, CancellationToken cancellationToken)
            {
                var report = await _unitOfWork.WebReports.FindByIdAsync(request.ReportId);

                if (report == null)
                {
                    return new ErrorResult<bool>(string.Format(_localizer["WebReport.NotFound"], request.ReportId));
                }

                // Only a report that is updating or queued can be canceled. Outdated or finished
                // reports are rejected before the scheduler is ever queried.
                if (!report.DataStatus.In((int)WebReportUpdateStatus.Updating, (int)WebReportUpdateStatus.Queued))
                {
                    return new ErrorResult<bool>(string.Format(_localizer["WebReport.WrongDataStatus"]));
                }

                var jobResult = await _schedulerManager.GetRunningJobsAsync(cancellationToken);
                if (!jobResult.Succeeded)
                {
                    return new ErrorResult<bool>(jobResult.Message);
                }

                // The key "JobDataReportId" is the one CreateWebReportCommand puts into each job's
                // data. Convert.ToInt32 accepts the value whatever numeric or string form the map
                // holds it in. The query is lazy and only runs in the loop below.
                var reportJobs = jobResult.Data.Where(p => p.JobDataMap.ContainsKey("JobDataReportId") && Convert.ToInt32(p.JobDataMap["JobDataReportId"]) == request.ReportId);

                // Jobs are interrupted one at a time. If one fails, the method returns
                // immediately. Jobs already interrupted stay interrupted, and the cache queue step
                // below is skipped.
                foreach (var reportJob in reportJobs)
                {
                    var interruptResult = await _schedulerManager.InterruptJobAsync(reportJob, cancellationToken);
                    if (!interruptResult.Succeeded)
                    {
                        return new ErrorResult<bool>(interruptResult.Message);
                    }
                }

                // Only SQL-sourced reports are checked for cache queue entries. Workbook reports
                // are stopped by the job interrupts alone.
                if (report.Source == (int)ReportSourceType.TigerDataQueryEngineSQL)
                {
                    var queueItems = await _cache.GetListAsync<UpdateTigerReportCommand>($"erp:queue:{request.ReportId}:{string.Empty}", cancellationToken);
                    // Each entry comes back with the key it is stored under, so the update below
                    // overwrites that same entry.
                    foreach (var (key, queueItem) in queueItems)
                    {
                        // The entry is kept and only flagged, so whatever reads the queue can see
                        // the cancellation.
                        queueItem.MarkAsCanceled = true;
                        await _cache.SetAsync(key, queueItem, 86400, cancellationToken);
                    }
                }

                return new SuccessResult<bool>(true);
            }
        }
    }
}
