/*
 * Replaces a scheduled job by deleting the job under the command's key and then adding a cron job
 * built from the same command. The command extends the shared update command so that MediatR can
 * send it, and its nested validator requires a job key, class type, cron expression and start
 * time. The handler ends a failed scheduler step by throwing AppException with that step's
 * message, rather than by returning a failed Result.
 */
using FluentValidation;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Scheduler.Contracts;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.ScheduledTask.Commands
{
    public class UpdateScheduledTaskCommand : NavSmartLib.Shared.Models.Commands.ScheduledTasks.UpdateScheduledTaskCommand, global::MediatR.IRequest<Result<bool>>
    { 
        public UpdateScheduledTaskCommand()
        {
        }
        public class UpdateScheduledTaskCommandValidator : AbstractValidator<UpdateScheduledTaskCommand>
        {
            public UpdateScheduledTaskCommandValidator()
            {
                RuleFor(x => x.JobKey).NotEmpty();
                RuleFor(x => x.JobClassType).NotNull();
                RuleFor(x => x.CronExpression).NotEmpty();
                RuleFor(x => x.StartTime).NotEmpty();
            }
        }
        public class UpdateScheduledTaskCommandHandler : global::MediatR.IRequestHandler<UpdateScheduledTaskCommand, Result<bool>>
        {
            private readonly ILogger<UpdateScheduledTaskCommandHandler> _logger;
            private readonly ISchedulerManager _schedulerManager;
            public UpdateScheduledTaskCommandHandler(ISchedulerManager schedulerManager, ILogger<UpdateScheduledTaskCommandHandler> logger)
            {
                _schedulerManager = schedulerManager;
                _logger = logger;
            }
            public async Task<Result<bool>> Handle(UpdateScheduledTaskCommand command, CancellationToken cancellationToken)
            {
                // A failed delete stops the update, so the old job stays. If the add below fails,
                // the old job has already been deleted.
                var deleteResult = await _schedulerManager.DeleteJobAsync(command.JobKey, cancellationToken);
                if (!deleteResult.Succeeded)
                    throw new AppException(deleteResult.Message);
                // The command itself is passed as the new job's definition, with the same
                // cancellation token as the delete.
                var result = await _schedulerManager.AddCronJobAsync(command,cancellationToken);
                if (!result.Succeeded)
                    throw new AppException(result.Message);
                return new SuccessResult<bool>(true);
            }
        }
    }
}
