/*
 * Keeps the stored status of a report's data refresh in step with Quartz job events by sending an
 * UpdateReportDataStatusCommand through MediatR for the report whose id is stored under
 * "JobDataReportId" in the job's data map. Quartz calls JobToBeExecuted before a run,
 * JobWasExecuted after it, and JobExecutionVetoed when a trigger listener blocks the run. Each
 * handler opens its own DI scope, so the mediator and its handlers are resolved fresh for each
 * event and released when the handler returns.
 */
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using TelleRel.Core.Features.Report.Commands;
using TelleRel.Core.Scheduler.Jobs;
using Quartz;
using Quartz.Listener;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Scheduler.Listeners;

public class DataRefreshJobListener : JobListenerSupport
{
    private readonly IServiceProvider _serviceProvider;

    /// <summary>
    /// Quartz tells listeners apart by name, so the class name serves as this listener's name.
    /// </summary>
    public override string Name => GetType().Name;

    public DataRefreshJobListener(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public override async Task JobToBeExecuted(IJobExecutionContext context, CancellationToken cancellationToken = default)
    {
        // Every job this listener sees is marked Starting before it runs, whatever its job type.
        using var scope = _serviceProvider.CreateScope();
        var mediator = scope.ServiceProvider.GetService<IMediator>();

        await mediator.Send(new UpdateReportDataStatusCommand
        {
            Id = context.JobDetail.JobDataMap.GetInt("JobDataReportId"),
            JobStatus = Models.JobStatusType.Starting
        }, cancellationToken);

        await base.JobToBeExecuted(context, cancellationToken);
    }

    public override async Task JobWasExecuted(IJobExecutionContext context, JobExecutionException jobException, CancellationToken cancellationToken = default)
    {
        // Excel refresh jobs always get a final Success or Failure here. Tiger refresh jobs get
        // only Failure, so this listener sends nothing when a Tiger run succeeds.
        if (context.JobDetail.JobType == typeof(ExcelReportDataRefreshJob)
            || (context.JobDetail.JobType == typeof(TigerReportDataRefreshJob) && jobException is not null))
        {
            using var scope = _serviceProvider.CreateScope();
            var mediator = scope.ServiceProvider.GetService<IMediator>();

            await mediator.Send(new UpdateReportDataStatusCommand
            {
                Id = context.JobDetail.JobDataMap.GetInt("JobDataReportId"),
                JobStatus = jobException == null ? Models.JobStatusType.Sucess : Models.JobStatusType.Failure
            }, cancellationToken);
        }

        await base.JobWasExecuted(context, jobException, cancellationToken);
    }

    public override async Task JobExecutionVetoed(IJobExecutionContext context, CancellationToken cancellationToken = default)
    {
        // A vetoed run never executes, so Canceled is the only status sent for it.
        using var scope = _serviceProvider.CreateScope();
        var mediator = scope.ServiceProvider.GetService<IMediator>();

        await mediator.Send(new UpdateReportDataStatusCommand
        {
            Id = context.JobDetail.JobDataMap.GetInt("JobDataReportId"),
            JobStatus = Models.JobStatusType.Canceled
        }, cancellationToken);

        await base.JobExecutionVetoed(context, cancellationToken);
    }
}
