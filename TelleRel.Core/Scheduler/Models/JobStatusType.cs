namespace TelleRel.Core.Scheduler.Models;

/// <summary>
/// How a report refresh job stands. The names the copies use for a success (Completed,
/// Succeeded, Sucess) and for a failure (Failed, Failure, Faulted) all occur.
/// </summary>
public enum JobStatusType
{
    Undefined = 0,
    Starting,
    Processing,
    Completed,
    CompletedWithError,
    Canceled,
    Succeeded,
    Sucess = Succeeded,
    Failed,
    Failure = Failed,
    Faulted
}
