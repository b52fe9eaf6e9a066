/*
 * Creates Quartz job instances from the dependency injection container. Each fired trigger gets a
 * new service scope, and the job type is resolved from that scope, so the job type must be
 * registered. The job is returned wrapped with its scope in a ScopedJob, and ReturnJob disposes
 * that wrapper when it is disposable.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using TelleRel.Core.Scheduler.Jobs;
using Quartz;
using Quartz.Spi;

namespace TelleRel.Core.Scheduler;

public class ServiceCollectionJobFactory : IJobFactory
{
    private readonly IServiceProvider _serviceProvider;

    public ServiceCollectionJobFactory(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public IJob NewJob(TriggerFiredBundle bundle, IScheduler scheduler)
    {
        var scope = _serviceProvider.CreateScope();

        var job = (IJob)scope.ServiceProvider.GetRequiredService(bundle.JobDetail.JobType);

        return new ScopedJob(scope, job);
    }

    public void ReturnJob(IJob job)
    {
        (job as IDisposable)?.Dispose();
    }
}
