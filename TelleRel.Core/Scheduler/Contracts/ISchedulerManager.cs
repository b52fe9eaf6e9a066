/*
 * Contract for a scheduler service. Two lifecycle methods start and stop the scheduler. The job
 * methods address a job by its string key and report the outcome in a Result wrapper. Cron and
 * one-time jobs are added from task descriptors. Running jobs come back as JobInfo values, which
 * InterruptJobAsync takes to interrupt one of them.
 */
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Scheduler.Models;

namespace TelleRel.Core.Scheduler.Contracts;

/// <summary>Starts and stops the Quartz scheduler and adds, removes and inspects its jobs by key.</summary>
public interface ISchedulerManager
{
    Task StartSchedulerAsync(CancellationToken ct = default);
    Task StopSchedulerAsync(CancellationToken ct = default);
    Task<Result<bool>> AddCronJobAsync(ICronTask cronTask, CancellationToken ct = default);
    Task<Result<bool>> DeleteJobAsync(string jobKey, CancellationToken ct = default);
    Task<Result<bool>> AddOneTimeJobAsync(IOneTimeTask oneTimeTask, CancellationToken ct = default);
    Task<Result<bool>> TriggerJobAsync(string jobKey, CancellationToken ct = default);
    Task<Result<bool>> PauseJobAsync(string jobKey, CancellationToken ct = default);
    Task<Result<bool>> ResumeJobAsync(string jobKey, CancellationToken ct = default);
    Task<Result<bool>> StopJobAsync(string jobKey, CancellationToken ct = default);
    Task<Result<TriggerInfo>> GetTriggerInfo(string jobKey, CancellationToken ct = default);
    Task<Result<List<JobInfo>>> GetRunningJobsAsync(CancellationToken ct = default);
    Task<Result<bool>> InterruptJobAsync(JobInfo jobInfo, CancellationToken ct = default);
    Task<Result<bool>> CheckJobExistsAsync(string jobKey, CancellationToken ct = default);
}
