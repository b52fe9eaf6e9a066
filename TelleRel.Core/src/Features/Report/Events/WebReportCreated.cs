/*
 * MediatR notification carrying a report id, a nullable job key and a job class type to its
 * handlers.
 */
using MediatR;

namespace TelleRel.Core.Features.Report.Events
{
    public class WebReportCreated : INotification
    {
        public int ReportId { get; set; }
        public string? JobKey { get; set; }
        public int JobClassType { get; set; }
    }
}
