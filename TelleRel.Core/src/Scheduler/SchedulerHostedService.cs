/*
 * Ties the Quartz scheduler to the application host's lifetime. On start it asks the scheduler
 * manager to start the scheduler. On stop it shuts the scheduler down, and the manager's shutdown
 * waits for running jobs to finish.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using TelleRel.Core.Scheduler.Contracts;

namespace TelleRel.Core.Scheduler;

public class SchedulerHostedService : IHostedService
{
    private readonly ILogger<SchedulerHostedService> _logger;
    private readonly ISchedulerManager _schedulerManager;

    public SchedulerHostedService(ILogger<SchedulerHostedService> logger, ISchedulerManager schedulerManager)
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
        catch (System.Exception e)
        {
            _logger.LogError(e, e.Message);
            await _schedulerManager.StopSchedulerAsync(cancellationToken);
        }
    }

    public async Task StopAsync(CancellationToken cancellationToken)
    {
        await _schedulerManager.StopSchedulerAsync(cancellationToken);
        _logger.LogInformation("Navigator Scheduler Service has stopped.");
    }
}
