/*
 * Validates that the report ID is positive. The handler then loads the report and refuses unless
 * its data status is Creating or Updating. It asks the scheduler for every running job, keeps
 * those whose job data names this report, and interrupts them one after another. A failed lookup,
 * scheduler query or interrupt becomes an ErrorResult carrying a message; otherwise the result is
 * true.
 */
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Scheduler.Contracts;
using TelleRel.Core.Scheduler.Models;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.Report.Commands;

/// <summary>
/// Represents a command to cancel all running jobs associated with a specific report.
/// </summary>
/// <remarks>This command is typically used to terminate any ongoing or scheduled jobs tied to a particular
/// report, ensuring that no further processing occurs for that report. The report's current status determines whether
/// cancellation is permitted.</remarks>
public class CancelRunningJobsCommand : IRequest<Result<bool>>
{
    /// <summary>
    /// Gets or sets the unique identifier of the report.
    /// </summary>
    public int ReportID { get; set; }
    #region Validator
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public class CancelRunningJobsCommandValidator : AbstractValidator<CancelRunningJobsCommand>
    {
        public CancelRunningJobsCommandValidator()
        {
            // Zero or negative IDs fail with error code WB_ID_03, so the handler's lookup only
            // needs to cope with positive IDs that may not exist.
            RuleFor(x => x.ReportID)
                .GreaterThan(0)
                .WithErrorCode("WB_ID_03");
        }
    }

    #endregion

    #region Handlers
    public class CancelRunningJobsCommandHandler : IRequestHandler<CancelRunningJobsCommand, Result<bool>>
    {
        private readonly ISchedulerManager _schedulerManager;
        private readonly IUnitOfWork _unitOfWork;
        private readonly INavLocalizer _localizer;
        private readonly ILogger<CancelRunningJobsCommandHandler> _logger;


        public CancelRunningJobsCommandHandler(
            ISchedulerManager schedulerManager,
            IUnitOfWork unitOfWork,
            INavLocalizer localizer,
            ILogger<CancelRunningJobsCommandHandler> logger)
        {
            _schedulerManager = schedulerManager;
            _unitOfWork = unitOfWork;
            _localizer = localizer;
            _logger = logger;
        }
        /// <summary>
        /// Cancels all running jobs associated with the requested report.
        /// </summary>
        /// <remarks>Cancellation is only permitted while the report is being created or updated.</remarks>
        public async Task<Result<bool>> Handle(CancelRunningJobsCommand request, CancellationToken cancellationToken)
        {
            var report = _unitOfWork.WebReports.FindById(request.ReportID);
            
            if (report is null)
            {
                // The localized not-found text is formatted with the requested ID, so the caller
                // sees which report was missing.
                return new ErrorResult<bool>(string.Format(_localizer["WebReport.NotFound"], request.ReportID));
            }

            //only allow to cancel while the report is updating or creating
            if (report.DataStatus != (int)NavSmartLib.Shared.Enums.DataStatusType.Updating &&
                report.DataStatus != (int)NavSmartLib.Shared.Enums.DataStatusType.Creating)
            {               
                return new ErrorResult<bool>(string.Format(_localizer["WebReport.WrongDataStatus"]));
            }
            // Returns the running jobs of the whole scheduler rather than only this report's jobs,
            // so they are filtered below.
            var runningJobsInfo = await _schedulerManager.GetRunningJobsAsync(cancellationToken);

            if (!runningJobsInfo.Succeeded)
            {
                return new ErrorResult<bool>(runningJobsInfo.Message);
            }

            // The filter is lazy and is evaluated inside the foreach. ContainsKey runs first, so
            // jobs without the key are skipped before Convert.ToInt32 is reached. Both a stored 42
            // and "42" match report 42.
            var runingJobsInfoOfReport = runningJobsInfo.Data
                .Where(j => j.JobDataMap.ContainsKey("JobDataReportId") &&
                            Convert.ToInt32(j.JobDataMap["JobDataReportId"]) == request.ReportID);

            _logger.LogInformation("Cancel running jobs triggered for reportId : {reportId}", request.ReportID);


            foreach (var jobInfo in runingJobsInfoOfReport)
            {
                // Jobs are interrupted one at a time. The first failure returns at once, so jobs
                // interrupted before it stay interrupted and later jobs are not attempted.
                var interruptResult = await _schedulerManager.InterruptJobAsync(jobInfo, cancellationToken);

                if (!interruptResult.Succeeded)
                {
                    return new ErrorResult<bool>(interruptResult.Message);
                }
            }

            // This is also returned when no running job matched the report, so true does not mean
            // that any job was interrupted.
            return new SuccessResult<bool>(true);
        }
    }

    #endregion
}
