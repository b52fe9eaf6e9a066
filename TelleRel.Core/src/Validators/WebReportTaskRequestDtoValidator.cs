/*
 * Validates one scheduled task request: StartTime is required, and UpdateFrequency and
 * RecurringIntervalType must each pass the enum-name check for their own enum.
 */
using FluentValidation;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Models.DTOs.WebReports;

namespace TelleRel.Core.Validators;

public class WebReportTaskRequestDtoValidator : AbstractValidator<WebReportTaskRequestDto>
{
    public WebReportTaskRequestDtoValidator()
    {
        RuleFor(x => x.StartTime).NotNull();
        RuleFor(x => x.UpdateFrequency).Must(CommonValidator.BeValidEnumValue<TaskUpdateFrequencyType>);
        RuleFor(x => x.RecurringIntervalType).Must(CommonValidator.BeValidEnumValue<TaskRecurringIntervalType>);
    }
}
