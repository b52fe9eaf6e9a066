/*
 * Wraps the Quartz IScheduler with operations for adding, running, pausing, resuming, stopping,
 * deleting and inspecting report refresh jobs. Each operation returns a Result: exceptions are
 * caught, logged, and turned into an ErrorResult carrying the exception message. Cron jobs and
 * their triggers live in CronGroup, and each trigger is named after its job with the ".trigger"
 * suffix. The methods that take only a job key look the job up in CronGroup.
 * ResultWrapperWithJobCheck first confirms that job exists, so these calls fail with an error
 * result for a key held in any other group.
 */
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Scheduler.Contracts;
using TelleRel.Core.Scheduler.Jobs;
using TelleRel.Core.Scheduler.Models;
using Quartz;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Scheduler;

public class SchedulerManager : ISchedulerManager
{
    private readonly ILogger<SchedulerManager> _logger;
    private readonly IScheduler _scheduler;

    private const string CronGroupName = "CronGroup";
    /// <summary>
    /// Formatted with the job key, so the job "report42" gets the trigger "report42.trigger" in
    /// every group.
    /// </summary>
    private const string TriggerKeyPattern = "{0}.trigger";

    /// <summary>
    /// Holds only the triggers of one-time jobs. The jobs themselves take Quartz's default group.
    /// </summary>
    private const string OneTimeGroupName = "SimpleGroup";

    /// <summary>The job class of each TaskJobType.</summary>
    private static readonly Dictionary<TaskJobType, System.Type> JobClasses = new()
    {
        { TaskJobType.ExcelDataRefresh, typeof(ExcelReportDataRefreshJob) },
        { TaskJobType.TigerDataRefresh, typeof(TigerReportDataRefreshJob) }
    };

    public SchedulerManager(ILogger<SchedulerManager> logger, IScheduler scheduler)
    {
        _logger = logger;
        _scheduler = scheduler;
    }

    public async Task StartSchedulerAsync(CancellationToken ct = default)
    {
        await _scheduler.Start(ct);
    }

    public async Task StopSchedulerAsync(CancellationToken ct = default)
    {
        await _scheduler.Shutdown(waitForJobsToComplete: true, ct);
    }

    /// <summary>
    /// Wraps the Quartz IScheduler with operations for adding, running, pausing, resuming,
    /// stopping, deleting and inspecting report refresh jobs. Each operation returns a Result:
    /// exceptions are caught, logged, and turned into an ErrorResult carrying the exception
    /// message. Cron jobs and their triggers live in CronGroup, and each trigger is named after its
    /// job with the ".trigger" suffix. The methods that take only a job key look the job up in
    /// CronGroup, so they do not find jobs held in other groups.
    /// </summary>
    public async Task<Result<bool>> AddCronJobAsync(ICronTask cronTask, CancellationToken ct = default)
    {
        return await ResultWrapper(async () =>
        {
            // Throws for a number that is no TaskJobType; the wrapper turns that into an error
            // result.
            var jobType = JobClasses[(TaskJobType)cronTask.JobClassType];

            var job = JobBuilder.Create(jobType)
                                        .WithIdentity(cronTask.JobKey, CronGroupName)
                                        .WithDescription(jobType.Name)
                                        .UsingJobData(new JobDataMap(cronTask.JobData))
                                        .Build();

            // An invalid cron expression throws while this trigger is being built, and the throw
            // becomes an error result.
            ITrigger trigger = TriggerBuilder
                                        .Create()
                                        .WithIdentity(string.Format(TriggerKeyPattern, cronTask.JobKey), CronGroupName)
                                        .WithDescription(jobType.Name)
                                        .WithCronSchedule(cronTask.CronExpression)
                                        .StartAt(new System.DateTimeOffset(cronTask.StartTime, System.TimeZoneInfo.Local.GetUtcOffset(cronTask.StartTime)))
                                        .Build();

            // Quartz throws when a job with this key already exists in CronGroup, so adding the
            // same key twice gives an error result.
            await _scheduler.ScheduleJob(job, trigger, ct);

            return true;
        });
    }

    public async Task<Result<bool>> DeleteJobAsync(string jobKey, CancellationToken ct = default)
    {
        return await ResultWrapperWithJobCheck(jobKey, ct, async () =>
        {
            await _scheduler.DeleteJob(new JobKey(jobKey, CronGroupName), ct);

            return true;
        });
    }

    public async Task<Result<bool>> AddOneTimeJobAsync(IOneTimeTask oneTimeTask, CancellationToken ct = default)
    {
        return await ResultWrapper(async () =>
        {
            var jobType = JobClasses[(TaskJobType)oneTimeTask.JobClassType];

            // The job is placed in Quartz's default group, and ForJob below points the trigger at
            // that same default-group key. Key-only methods such as TriggerJobAsync and
            // DeleteJobAsync look only in CronGroup and so will not find this job.
            var job = JobBuilder.Create(jobType)
                                 .WithIdentity(oneTimeTask.JobKey)
                                 .UsingJobData(new JobDataMap(oneTimeTask.JobData))
                                 .Build();

            var trigger = (ISimpleTrigger)TriggerBuilder
                                                .Create()
                                                .WithIdentity(string.Format(TriggerKeyPattern, oneTimeTask.JobKey), OneTimeGroupName)
                                                .StartNow()
                                                .ForJob(oneTimeTask.JobKey)
                                                .Build();

            await _scheduler.ScheduleJob(job, trigger, ct);

            return true;
        });
    }

    public async Task<Result<bool>> TriggerJobAsync(string jobKey, CancellationToken ct = default)
    {
        return await ResultWrapperWithJobCheck(jobKey, ct, async () =>
        {
            await _scheduler.TriggerJob(new JobKey(jobKey, CronGroupName), ct);

            return true;
        });
    }

    public async Task<Result<bool>> PauseJobAsync(string jobKey, CancellationToken ct = default)
    {
        return await ResultWrapperWithJobCheck(jobKey, ct, async () =>
        {
            await _scheduler.PauseJob(new JobKey(jobKey, CronGroupName), ct);

            return true;
        });
    }

    public async Task<Result<bool>> ResumeJobAsync(string jobKey, CancellationToken ct = default)
    {
        return await ResultWrapperWithJobCheck(jobKey, ct, async () =>
        {
            await _scheduler.ResumeJob(new JobKey(jobKey, CronGroupName), ct);

            return true;
        });
    }

    /// <summary>
    /// Removes only the job's trigger, leaving the job itself to DeleteJobAsync. The result is
    /// Quartz's report of whether a trigger with that key was found and removed.
    /// </summary>
    public Task<Result<bool>> StopJobAsync(string jobKey, CancellationToken ct = default)
    {
        return ResultWrapperWithJobCheck(jobKey, ct,
            async () => await _scheduler.UnscheduleJob(new TriggerKey(string.Format(TriggerKeyPattern, jobKey), CronGroupName), ct));
    }

    public async Task<Result<TriggerInfo>> GetTriggerInfo(string jobKey, CancellationToken ct = default)
    {
        // A blank key returns null instead of a Result, so callers must check for null as well as
        // for an error.
        if (string.IsNullOrWhiteSpace(jobKey))
            return null;

        return await ResultWrapperWithJobCheck(jobKey, ct, async () =>
        {
            var triggerKey = new TriggerKey(string.Format(TriggerKeyPattern, jobKey), CronGroupName);
            var trigger = await _scheduler.GetTrigger(triggerKey, ct);

            if (trigger is null)
            {
                throw new System.Exception($"Trigger[{triggerKey.Name}] does not exists.");
            }

            return new TriggerInfo
            {
                StartTime = trigger.StartTimeUtc.LocalDateTime,
                NextFireTime = trigger.GetNextFireTimeUtc()?.LocalDateTime,
                PreviousFireTime = trigger.GetPreviousFireTimeUtc()?.LocalDateTime,
                TriggerState = (await _scheduler.GetTriggerState(triggerKey, ct)).ToString()
            };
        });
    }

    public async Task<Result<List<JobInfo>>> GetRunningJobsAsync(CancellationToken ct = default)
    {
        return await ResultWrapper(async () =>
         {
             // Lists only the jobs executing right now on this scheduler instance, in any group.
             var jobs = await _scheduler.GetCurrentlyExecutingJobs(ct);

             var listJobInfo = new List<JobInfo>(jobs.Count);

             foreach (var job in jobs)
             {
                 listJobInfo.Add(new JobInfo
                 {
                     JobKey = job.JobDetail.Key.Name,
                     JobDataMap = job.JobDetail.JobDataMap,
                     Group = job.JobDetail.Key.Group
                 });
             }

             return listJobInfo;
         });
    }

    /// <summary>
    /// Uses the group given in jobInfo, so it can reach a job from GetRunningJobsAsync in any
    /// group. The result is Quartz's report of whether a matching running job was found to
    /// interrupt.
    /// </summary>
    public async Task<Result<bool>> InterruptJobAsync(JobInfo jobInfo, CancellationToken ct = default)
    {
        return await ResultWrapper(async () =>
         await _scheduler.Interrupt(new JobKey(jobInfo.JobKey, jobInfo.Group), ct));
    }

    public Task<Result<bool>> CheckJobExistsAsync(string jobKey, CancellationToken ct = default)
    {
        return ResultWrapper(async () =>
        await _scheduler.CheckExists(new JobKey(jobKey, CronGroupName), ct));
    }

    /// <summary>
    /// Checks that the job exists in CronGroup before running the action. A missing job is thrown
    /// as an exception, so it is logged and returned as an ErrorResult like any other failure.
    /// </summary>
    private async Task<Result<T>> ResultWrapperWithJobCheck<T>(string jobKey, CancellationToken ct, System.Func<Task<T>> action)
    {
        try
        {
            var jobExists = await _scheduler.CheckExists(new JobKey(jobKey, CronGroupName), ct);
            if (!jobExists)
            {
                throw new System.Exception($"Job[{jobKey}] does not exists.");
            }

            var result = await action();
            return new SuccessResult<T>(result);
        }
        catch (System.Exception e)
        {
            _logger.LogError(e, e.Message);
            return new ErrorResult<T>(e.Message);
        }
    }

    /// <summary>
    /// Every exception is caught here, cancellation included, so none reaches the caller; only its
    /// message survives in the ErrorResult.
    /// </summary>
    private async Task<Result<T>> ResultWrapper<T>(System.Func<Task<T>> action)
    {
        try
        {
            var result = await action();
            return new SuccessResult<T>(result);
        }
        catch (System.Exception e)
        {
            _logger.LogError(e, e.Message);
            return new ErrorResult<T>(e.Message);
        }
    }
}
