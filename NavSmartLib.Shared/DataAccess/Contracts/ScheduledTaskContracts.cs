using System;
using System.Collections.Generic;

namespace NavSmartLib.Shared.DataAccess.Contracts
{
    /// <summary>A job the scheduler runs once, now: JobClassType is a TaskJobType, JobData the job's numbers (e.g. JobDataReportId).</summary>
    public interface IOneTimeTask
    {
        string JobKey { get; }
        int JobClassType { get; }
        Dictionary<string, int> JobData { get; }
    }

    /// <summary>A job the scheduler runs by a Quartz cron expression from StartTime on.</summary>
    public interface ICronTask : IOneTimeTask
    {
        string CronExpression { get; }
        DateTime StartTime { get; }
    }
}
