/*
 * Snapshot of a cron trigger's state and fire times, converted to local time by the scheduler
 * manager.
 */
using System;

namespace TelleRel.Core.Scheduler.Models
{
    public class TriggerInfo
    {
        public string? TriggerState { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? NextFireTime { get; set; }
        public DateTime? PreviousFireTime { get; set; }
    }
}
