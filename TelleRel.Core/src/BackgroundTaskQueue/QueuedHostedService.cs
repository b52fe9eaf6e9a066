/*
 * Runs as a hosted background loop that takes queued MediatR requests one by one. Each request is
 * sent through a mediator resolved from a fresh dependency-injection scope, so scoped services
 * never outlive a single item. Errors from handling are logged and the loop moves on.
 */
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.BackgroundTaskQueue
{
    public class QueuedHostedService : BackgroundService
    {
        private readonly ILogger<QueuedHostedService> _logger;
        private readonly IServiceScopeFactory _scopeFactory;
        private readonly IBackgroundTaskQueue _taskQueue;

        public QueuedHostedService(ILogger<QueuedHostedService> logger, IServiceScopeFactory scopeFactory, IBackgroundTaskQueue taskQueue)
        {
            _logger = logger;
            _scopeFactory = scopeFactory;
            _taskQueue = taskQueue;
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            _logger.LogInformation("QueuedHostedService is running.");

            await QueueProcessor(stoppingToken);
        }

        private async Task QueueProcessor(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                // The wait sits outside the try block, so a stopping token fired during the wait
                // ends the loop through the cancellation exception instead of being logged.
                var workItem = await _taskQueue.Dequeue(cancellationToken);

                try
                {
                    // Disposing the scope after each send releases the scoped services that item's
                    // handlers used.
                    using (var scope = _scopeFactory.CreateScope())
                    {
                        var mediator = scope.ServiceProvider.GetService<IMediator>();
                        await mediator.Send(workItem, cancellationToken);
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, ex.Message);
                }
            }
        }

        public override async Task StopAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation("QueuedHostedService is stopping.");

            // base.StopAsync signals the stopping token, then waits for ExecuteAsync to finish or
            // this token to fire.
            await base.StopAsync(cancellationToken);
        }
    }
}
