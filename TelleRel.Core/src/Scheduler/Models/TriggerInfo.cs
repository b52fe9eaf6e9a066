/*
 * Holds a trigger's state and times, converted to local time by SchedulerManager.
 */
namespace TelleRel.Core.Scheduler.Models;

public class TriggerInfo
{
    public string TriggerState { get; set; }
    public System.DateTime StartTime { get; set; }
    public System.DateTime? NextFireTime { get; set; }
    public System.DateTime? PreviousFireTime { get; set; }
}
