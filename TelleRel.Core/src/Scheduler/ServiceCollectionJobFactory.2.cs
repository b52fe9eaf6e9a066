/*
 * Creates each Quartz job from the DI container inside a fresh scope, so scoped dependencies last
 * for one execution.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Quartz.Spi;
using Quartz;
using TelleRel.Core.Scheduler.Jobs;

namespace TelleRel.Core.Scheduler
{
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
            // Job classes must be registered with the container or GetRequiredService throws;
            // ScopedJob keeps the scope together with the job.
            var job = (IJob)scope.ServiceProvider.GetRequiredService(bundle.JobDetail.JobType);
            return new ScopedJob(scope, job);
        }

        public void ReturnJob(IJob job)
        {
            (job as IDisposable)?.Dispose();
        }
    }
}
