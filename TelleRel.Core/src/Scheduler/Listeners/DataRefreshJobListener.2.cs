/*
 * Mirrors Quartz job lifecycle events into report data statuses by sending
 * UpdateReportDataStatusCommand through MediatR. Each callback opens its own DI scope, resolves
 * the mediator, sends a status for the report id in the job's data map, and then defers to the
 * base class. Jobs are marked Starting before they run, Completed or Failed afterwards when the
 * type check passes, and CompletedWithError when vetoed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using TelleRel.Core.Features.Report.Commands;
using TelleRel.Core.Scheduler.Jobs;
using TelleRel.Core.Scheduler.Models;
using Quartz;
using Quartz.Listener;

namespace TelleRel.Core.Scheduler.Listeners
{
    public class DataRefreshJobListener : JobListenerSupport
    {
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Quartz identifies listeners by this name, so it is the runtime class name,
        /// "DataRefreshJobListener" here.
        /// </summary>
        public override string Name => GetType().Name;

        public DataRefreshJobListener(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }
        public override async Task JobToBeExecuted(IJobExecutionContext context, CancellationToken cancellationToken = new CancellationToken())
        {
            // A new scope per call lets the scoped services behind the mediator be created and
            // disposed with each notification, since the listener itself lives as long as the
            // scheduler.
            using var scope = _serviceProvider.CreateScope();
            var mediator = scope.ServiceProvider.GetService<IMediator>();

            // Each job handled here must carry an int report id under "JobDataReportId"; all three
            // callbacks read the same key.
            await mediator!.Send(new UpdateReportDataStatusCommand()
            {
                Id = context.JobDetail.JobDataMap.GetInt("JobDataReportId"),
                JobStatus = JobStatusType.Starting
            }, cancellationToken);


            await base.JobToBeExecuted(context, cancellationToken);
        }

        public override async Task JobWasExecuted(IJobExecutionContext context, JobExecutionException jobException, CancellationToken cancellationToken = new CancellationToken())
        {
            if (context.JobDetail.JobType == typeof(ExcelReportDataRefreshJob) || context.JobDetail.JobType == typeof(TigerReportDataRefreshJob) && jobException is not null)
            {
                using var scope = _serviceProvider.CreateScope();
                var mediator = scope.ServiceProvider.GetService<IMediator>();

                // The status is Completed when no JobExecutionException was passed in and Failed
                // when one was.
                await mediator!.Send(new UpdateReportDataStatusCommand()
                {
                    Id = context.JobDetail.JobDataMap.GetInt("JobDataReportId"),
                    JobStatus = jobException is null ? JobStatusType.Completed : JobStatusType.Failed
                }, cancellationToken);
            }
            
            await base.JobWasExecuted(context, jobException, cancellationToken);
        }

        public override async Task JobExecutionVetoed(IJobExecutionContext context, CancellationToken cancellationToken = new CancellationToken())
        {
            using var scope = _serviceProvider.CreateScope();
            var mediator = scope.ServiceProvider.GetService<IMediator>();

            await mediator!.Send(new UpdateReportDataStatusCommand()
            {
                Id = context.JobDetail.JobDataMap.GetInt("JobDataReportId"),
                JobStatus = JobStatusType.CompletedWithError
            }, cancellationToken);

            await base.JobExecutionVetoed(context, cancellationToken);
        }
    }
}
