/*
 * Registers recurring cron jobs through the scheduler manager after FluentValidation rules declare
 * which fields are required. The handler always returns a Result, because every failure, including
 * a rejection from the manager, is caught and turned into an ErrorResult carrying the exception
 * message.
 */
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.Models.Commands.ScheduledTasks;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Scheduler.Contracts;

namespace TelleRel.Core.Features.ScheduledTask.Commands;

public class CreateScheduledTaskCommand : NavSmartLib.Shared.Models.Commands.ScheduledTasks.CreateScheduledTaskCommand, IRequest<Result<bool>>
{
    public class CreateScheduledTaskCommandValidator : AbstractValidator<CreateScheduledTaskCommand>
    {
        public CreateScheduledTaskCommandValidator()
        {
            // NotEmpty rejects null, the type's default value and blank strings.
            RuleFor(x => x.JobKey).NotEmpty();
            // JobClassType only has to be non-null, while the other three fields must also be
            // non-empty.
            RuleFor(x => x.JobClassType).NotNull();
            RuleFor(x => x.CronExpression).NotEmpty();
            RuleFor(x => x.StartTime).NotEmpty();
        }
    }

    public class CreateScheduledTaskCommandHandler : IRequestHandler<CreateScheduledTaskCommand, Result<bool>>
    {
        private readonly ILogger<CreateScheduledTaskCommandHandler> _logger;
        private readonly ISchedulerManager _schedulerManager;

        public CreateScheduledTaskCommandHandler(ISchedulerManager schedulerManager, ILogger<CreateScheduledTaskCommandHandler> logger)
        {
            _schedulerManager = schedulerManager;
            _logger = logger;
        }

        public async Task<Result<bool>> Handle(CreateScheduledTaskCommand command, CancellationToken cancellationToken)
        {
            try
            {
                // If the manager returns Succeeded false, the AppException thrown next is caught
                // by the handler's own catch block.
                var result = await _schedulerManager.AddCronJobAsync(command, cancellationToken);

                if (!result.Succeeded)
                    throw new AppException(result.Message);

                return new SuccessResult<bool>(true);
            }
            catch (Exception e)
            {
                // Any exception, whether from the manager call or the AppException above, becomes
                // an error result, so callers never see this handler throw.
                return new ErrorResult<bool>(e.Message);
            }
        }
    }
}
