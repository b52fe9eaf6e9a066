/*
 * Wraps a Quartz IScheduler behind ISchedulerManager and turns each operation into a Result, so
 * callers get an ErrorResult carrying the exception message instead of an exception. Recurring
 * jobs live in CronGroup with a trigger named after the job key. Every key-based operation except
 * InterruptJobAsync looks only in CronGroup, and most of them first confirm that the job exists
 * there. One-time jobs go to Quartz's default job group with their trigger in SimpleGroup, so by
 * key only InterruptJobAsync, which takes the group from JobInfo, reaches them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Scheduler.Contracts;
using TelleRel.Core.Scheduler.Jobs;
using TelleRel.Core.Scheduler.Models;
using Quartz;

namespace TelleRel.Core.Scheduler
{
    public class SchedulerManager : ISchedulerManager
    {
        private readonly ILogger<SchedulerManager> _logger;
        private readonly IScheduler _scheduler;
        private const string CronGroupName = "CronGroup";
        /// <summary>
        /// Builds a trigger name from a job key: job key "R7" gives trigger "R7.trigger" in either
        /// group.
        /// </summary>
        private const string TriggerKeyPattern = "{0}.trigger";
        private const string OneTimeGroupName = "SimpleGroup";

        /// <summary>The job class of each TaskJobType.</summary>
        private static readonly Dictionary<TaskJobType, Type> JobClasses = new()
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

        public async Task<Result<bool>> AddCronJobAsync(ICronTask cronTask, CancellationToken ct = default)
        {
            return await ResultWrapper(async () =>
            {
                // Throws for a number that is no TaskJobType; the wrapper turns that into an error
                // result.
                var jobType = JobClasses[(TaskJobType)cronTask.JobClassType];

                // The job's description is its class name, and its data map is built from the
                // task's JobData.
                var job = JobBuilder.Create(jobType!)
                    .WithIdentity(cronTask.JobKey, CronGroupName)
                    .WithDescription(jobType!.Name)
                    .UsingJobData(new JobDataMap(cronTask.JobData!))
                    .Build();

                // StartAt reads StartTime as local time, using the offset in effect on that date:
                // 09:00 in a zone at +02:00 becomes 07:00 UTC. A DateTime whose Kind is Utc makes
                // the DateTimeOffset constructor throw unless the local offset is zero, and that
                // throw comes back as an error result.
                var trigger = TriggerBuilder.Create()
                    .WithIdentity(string.Format(TriggerKeyPattern, cronTask.JobKey), CronGroupName)
                    .WithDescription(jobType.Name)
                    .WithCronSchedule(cronTask.CronExpression)
                    .StartAt(new DateTimeOffset(cronTask.StartTime, TimeZoneInfo.Local.GetUtcOffset(cronTask.StartTime)))
                    .Build();

                // Quartz rejects a job key already stored in CronGroup, so adding the same key
                // twice yields an error result instead of replacing the job.
                await _scheduler.ScheduleJob(job, trigger, ct);
                return true;
            });

        }

        public async Task<Result<bool>> DeleteJobAsync(string jobKey, CancellationToken ct = default)
        {
            return await ResultWrapperWithJobCheck(jobKey, ct, async () =>
            {
                // Deleting the job also removes its triggers, which ends its cron schedule.
                await _scheduler.DeleteJob(new JobKey(jobKey, CronGroupName), ct);
                return true;
            });
            
        }

        public async Task<Result<bool>> AddOneTimeJobAsync(IOneTimeTask oneTimeTask, CancellationToken ct = default)
        {
            return await ResultWrapper(async () =>
            {
                var jobType = JobClasses[(TaskJobType)oneTimeTask.JobClassType];

                // With no group given, the job lands in Quartz's default group, and ForJob below
                // points the trigger at that same default-group key; StartNow with no repeat
                // schedule gives a single immediate firing.
                var job = JobBuilder.Create(jobType!)
                    .WithIdentity(oneTimeTask.JobKey)
                    .UsingJobData(new JobDataMap(oneTimeTask.JobData!))
                    .Build();

                var trigger = TriggerBuilder.Create()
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
                // TriggerJob fires the job once right now through a separate trigger and leaves
                // its cron trigger and next fire time unchanged.
                await _scheduler.TriggerJob(new JobKey(jobKey, CronGroupName), ct);
                return true;
            });
           
                
        }

        public async Task<Result<bool>> PauseJobAsync(string jobKey, CancellationToken ct = default)
        {
            return await ResultWrapperWithJobCheck(jobKey, ct, async () =>
            {
                // Pausing a job pauses its triggers until ResumeJobAsync; Quartz's misfire
                // handling decides what happens to fire times missed in between.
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

        public async Task<Result<bool>> StopJobAsync(string jobKey, CancellationToken ct = default)
        {
            // Only the cron trigger is removed, and the result is true when that trigger was
            // found; Quartz also drops the job if it is non-durable and has no triggers left.
            return await ResultWrapperWithJobCheck(jobKey, ct, async () => 
                await _scheduler.UnscheduleJob(new TriggerKey(string.Format(TriggerKeyPattern,jobKey), CronGroupName), ct));
        }

        public async Task<Result<TriggerInfo?>> GetTriggerInfo(string jobKey, CancellationToken ct = default)
        {
            if (string.IsNullOrWhiteSpace(jobKey))
                return null;

            return await ResultWrapperWithJobCheck(jobKey, ct, async () =>
            {
                var triggerKey = new TriggerKey(string.Format(TriggerKeyPattern, jobKey), CronGroupName);
                var trigger = await _scheduler.GetTrigger(triggerKey, ct);
                
                // A job present in CronGroup may still lack its "{key}.trigger" trigger, and that
                // case is reported as an error result.
                if (trigger is null)
                {
                    throw new Exception($"Trigger[{triggerKey.Name}] does not exists.");
                }

                // Quartz keeps times in UTC, so they are converted to the server's local time
                // here; next or previous fire time stays null when the trigger has none, and the
                // state is the enum name, such as Normal or Paused.
                return new TriggerInfo { StartTime = trigger.StartTimeUtc.LocalDateTime, NextFireTime = trigger.GetNextFireTimeUtc()?.LocalDateTime, PreviousFireTime = trigger.GetPreviousFireTimeUtc()?.LocalDateTime, TriggerState = (await _scheduler.GetTriggerState(triggerKey, ct)).ToString() };

            });
        }

        public async Task<Result<List<JobInfo>>> GetRunningJobsAsync(CancellationToken ct = default)
        {
            return await ResultWrapper(async () =>
            {
                // Lists the jobs executing on this scheduler instance at the moment of the call,
                // whatever their group.
                var jobs = await _scheduler.GetCurrentlyExecutingJobs(ct);

                var runningJobs = new List<JobInfo>(jobs.Count);
                foreach (var job in jobs)
                {
                    
                    runningJobs.Add(new JobInfo()
                    {
                        JobKey = job.JobDetail.Key.Name, JobDataMap = job.JobDetail.JobDataMap, Group = job.JobDetail.Key.Group
                    });
                }

                return runningJobs;
            });
            
        }

        public async Task<Result<bool>> InterruptJobAsync(JobInfo jobInfo, CancellationToken ct = default)
        {
            // The group comes from jobInfo rather than CronGroup, so entries from
            // GetRunningJobsAsync, including one-time jobs, can be passed straight in.
            return await ResultWrapper(async () => 
                await _scheduler.Interrupt(new JobKey(jobInfo.JobKey, jobInfo.Group), ct));
        }

        public async Task<Result<bool>> CheckJobExistsAsync(string jobKey, CancellationToken ct = default)
        {
            // A missing job gives a success result holding false; only a scheduler failure gives
            // an error result.
            return await ResultWrapper(async () =>
                await _scheduler.CheckExists(new JobKey(jobKey, CronGroupName), ct));
        }

        /// <summary>
        /// Runs the action only after the key is found in CronGroup. A missing job, or any
        /// exception from the action including cancellation, is logged and returned as an
        /// ErrorResult with the exception message.
        /// </summary>
        private async Task<Result<T>> ResultWrapperWithJobCheck<T>(string jobKey, CancellationToken ct, Func<Task<T>> action)
        {
            try
            {
                var jobExists = await _scheduler.CheckExists(new JobKey(jobKey, CronGroupName), ct);

                if (!jobExists)
                {
                    throw new Exception($"Job[{jobKey}] does not exists.");
                }

                var result = await action.Invoke();
                return new SuccessResult<T>(result);
            }
            catch (Exception e)
            {
                _logger.LogError(e,e.Message);
                return new ErrorResult<T>(e.Message);
            }

        }

        /// <summary>
        /// Same error handling without the existence check, for operations that create jobs or need
        /// none to exist.
        /// </summary>
        private async Task<Result<T>> ResultWrapper<T>(Func<Task<T>> action)
        {
            try
            {
                var result = await action.Invoke();
                return new SuccessResult<T>(result);
            }
            catch (Exception e)
            {
                _logger.LogError(e, e.Message);
                return new ErrorResult<T>(e.Message);
            }
        }
    }
}
