/*
 * Deletes a web report together with what belongs to it: its favorites, its stored data snapshot
 * and its scheduler jobs. The database changes go through the unit of work and are committed at
 * the end. Any exception along the way triggers a rollback and is rethrown.
 */
using MediatR;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Scheduler.Contracts;
using TelleRel.Core.Services;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.Report.Commands
{
    public class DeleteWebReportCommand : IRequest<Result<bool>>
    {
        public int ReportId { get; set; }

        public class DeleteWebReportCommandHandler : IRequestHandler<DeleteWebReportCommand, Result<bool>>
        {
            private readonly IUnitOfWork _uow;
            private readonly ISnapshotService _snapshotService;
            private readonly ISchedulerManager _schedulerManager;
            private readonly INavLocalizer _localizer;

            public DeleteWebReportCommandHandler(
                IUnitOfWork uow,
                ISnapshotService snapshotService,
                ISchedulerManager schedulerManager,
                INavLocalizer localizer)
            {
                _uow = uow;
                _snapshotService = snapshotService;
                _schedulerManager = schedulerManager;
                _localizer = localizer;
            }

            public async Task<Result<bool>> Handle(DeleteWebReportCommand request, CancellationToken cancellationToken)
            {
                try
                {
                    var report = await _uow.WebReports.FindByIdAsync(request.ReportId);
                    // The report's task rows are read before the report is deleted, so their
                    // JobKeys are still available for removing the scheduler jobs below.
                    var schedularJobs = await _uow.WebReportTasks.FindByReportIdAsync(request.ReportId);


                    if (report == null)
                    {
                        throw new AppException(string.Format(_localizer["WebReport.NotFound"], request.ReportId));
                    }

                    // The report row and its favorites are only staged here. They are committed
                    // after the snapshot and jobs have been removed.
                    _uow.WebReports.Delete(request.ReportId);
                    _uow.UserFavorites.DeleteReportFavorites(request.ReportId);

                    // The key format is the same one SaveReportDataCommand writes under, so this
                    // removes exactly that report's saved data.
                    await _snapshotService.RemoveAsync(string.Format("LMN_SNAPSHOT_{0}", request.ReportId), cancellationToken);

                    foreach (var job in schedularJobs)
                    {
                        // Jobs are removed one by one. An exception from any of them aborts the
                        // loop and sends control to the rollback.
                        await _schedulerManager.DeleteJobAsync(job.JobKey, cancellationToken);
                    }

                    _uow.Commit();
                    return new SuccessResult<bool>(true);
                }
                catch (Exception)
                {
                    // This also covers the AppException thrown for a missing report. Callers
                    // always see the original exception, after the rollback.
                    _uow.Rollback();
                    throw;
                }
            }
        }
    }
}
