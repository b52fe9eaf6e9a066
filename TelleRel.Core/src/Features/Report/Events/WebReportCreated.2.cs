using MediatR;

namespace TelleRel.Core.Features.Report.Events;
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
/// <summary>
/// Represents the event triggered when a report is created.
/// </summary>
public class WebReportCreated : INotification
{
    /// <summary>
    /// Gets or sets the identifier of the created report.
    /// </summary>
    public int ReportId { get; set; }
    /// <summary>
    /// Gets or sets the unique key for the job associated with report creation.
    /// </summary>
    public string JobKey { get; set; } = default!;
    /// <summary>
    /// Gets or sets the class type of the job used for processing.
    /// </summary>
    public int JobClassType { get; set; }
}
