/*
 * Describes a running job by name, group and data; its name and group address interrupts.
 */
using System.Collections.Generic;

namespace TelleRel.Core.Scheduler.Models
{
    public class JobInfo
    {
        public string? JobKey { get; set; }

        public IDictionary<string,object>? JobDataMap { get; set; }

        public string? Group { get; set; }
    }
}
