/*
 * Creates one-time scheduler jobs on two paths: a MediatR request that carries the job itself, and
 * a WebReportCreated notification that the same handler turns into a new job. Both paths pass
 * through the private helper, which hands the job to the scheduler manager and throws AppException
 * when the manager reports failure. The request path therefore returns its success result only
 * after the job was accepted.
 */
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.Models.Commands.ScheduledTasks;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Scheduler.Contracts;
using TelleRel.Core.Features.Report.Events;

namespace TelleRel.Core.Features.ScheduledTask.Commands
{
    public class CreateOneTimeScheduledTaskCommand : NavSmartLib.Shared.Models.Commands.ScheduledTasks.CreateOneTimeScheduledTaskCommand, IRequest<Result<bool>>
    {
        public class CreateOneTimeScheduledTaskCommandHandler : IRequestHandler<CreateOneTimeScheduledTaskCommand, Result<bool>>, INotificationHandler<WebReportCreated>
        {
            private readonly ISchedulerManager _schedulerManager;

            public CreateOneTimeScheduledTaskCommandHandler(ISchedulerManager schedulerManager)
            {
                _schedulerManager = schedulerManager;
            }

            public async Task<Result<bool>> Handle(CreateOneTimeScheduledTaskCommand request, CancellationToken cancellationToken)
            {
                await CreateScheduledTask(request, cancellationToken);

                // Reached only when the helper did not throw, so this result is always true.
                return new SuccessResult<bool>(true);
            }

            public async Task Handle(WebReportCreated notification, CancellationToken cancellationToken)
            {
                // The job gets the notification's JobKey and JobClassType, and its data holds the
                // new report's id under the JobDataReportId key.
                var command = new CreateOneTimeScheduledTaskCommand()
                {
                    JobKey = notification.JobKey,
                    JobClassType = notification.JobClassType,
                    JobData = new Dictionary<string, int> { { "JobDataReportId", notification.ReportId } },
                };

                await CreateScheduledTask(command,cancellationToken);
            }


            /// <summary>
            /// Takes the shared IOneTimeTask contract, so both the request and the command built
            /// from the notification can be passed in.
            /// </summary>
            private async Task CreateScheduledTask(NavSmartLib.Shared.DataAccess.Contracts.IOneTimeTask command, CancellationToken cancellationToken)
            {
                var result = await _schedulerManager.AddOneTimeJobAsync(command, cancellationToken);

                // A failure is thrown rather than returned as an ErrorResult, so on the
                // notification path it propagates out of the publish call.
                if (!result.Succeeded)
                    throw new AppException(result.Message);
            }

        }
    }


}
