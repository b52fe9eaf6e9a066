/*
 * Ties the Quartz scheduler's lifetime to the host: starting the host starts the scheduler through
 * ISchedulerManager, and stopping the host shuts the scheduler down.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using TelleRel.Core.Scheduler.Contracts;

namespace TelleRel.Core.Scheduler
{
    public class SchedulerHostedService : IHostedService
    {
        private readonly ILogger<SchedulerHostedService> _logger;
        private readonly ISchedulerManager _schedulerManager;

        public SchedulerHostedService(ILogger<SchedulerHostedService> logger,ISchedulerManager schedulerManager)
        {
            _logger = logger;
            _schedulerManager = schedulerManager;
        }
        public async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                await _schedulerManager.StartSchedulerAsync(cancellationToken);
                _logger.LogInformation("Navigator Scheduler Service has started.");
            }
            catch (Exception e)
            {
                // A start failure is logged and the scheduler is shut down rather than the
                // exception rethrown, so the host keeps starting without a running scheduler.
                _logger.LogError(e, e.Message);
                await _schedulerManager.StopSchedulerAsync(cancellationToken);
            }
           
        }

        

        public async Task StopAsync(CancellationToken cancellationToken)
        {
            // Shutdown waits for running jobs to finish, so stopping the host can take as long as
            // the longest job in progress.
            await _schedulerManager.StopSchedulerAsync(cancellationToken);
            _logger.LogInformation("Navigator Scheduler Service has stopped.");
        }
    }
}
