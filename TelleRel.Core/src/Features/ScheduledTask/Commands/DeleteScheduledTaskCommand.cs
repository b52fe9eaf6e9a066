/*
 * Removes a scheduled job by its key through the scheduler manager. When the manager reports
 * failure, the handler throws AppException instead of returning an ErrorResult, unlike the
 * cron-create handler.
 */
using MediatR;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.Models.Commands.ScheduledTasks;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Scheduler.Contracts;

namespace TelleRel.Core.Features.ScheduledTask.Commands;

public class DeleteScheduledTaskCommand : NavSmartLib.Shared.Models.Commands.ScheduledTasks.DeleteScheduledTaskCommand, IRequest<Result<bool>>
{
    public class DeleteScheduledTaskCommandHandler : IRequestHandler<DeleteScheduledTaskCommand, Result<bool>>
    {
        private readonly ILogger<DeleteScheduledTaskCommandHandler> _logger;
        private readonly ISchedulerManager _schedulerManager;

        public DeleteScheduledTaskCommandHandler(ISchedulerManager schedulerManager, ILogger<DeleteScheduledTaskCommandHandler> logger)
        {
            _schedulerManager = schedulerManager;
            _logger = logger;
        }

        public async Task<Result<bool>> Handle(DeleteScheduledTaskCommand command, CancellationToken cancellationToken)
        {
            // Only JobKey is read from the command.
            var result = await _schedulerManager.DeleteJobAsync(command.JobKey, cancellationToken);

            if (!result.Succeeded)
                throw new AppException(result.Message);

            return new SuccessResult<bool>(true);
        }
    }
}
