/*
 * Validates one report column: Name must be non-null and non-empty, and Type must pass the
 * enum-name check for ReportColumnType.
 */
using FluentValidation;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Models.DTOs.WebReports;

namespace TelleRel.Core.Validators;

public class WebReportColumnItemDtoValidator : AbstractValidator<WebReportColumnItemDto>
{
    public WebReportColumnItemDtoValidator()
    {
        RuleFor(x => x.Name).NotNull().NotEmpty();
        RuleFor(x => x.Type).Must(CommonValidator.BeValidEnumValue<ReportColumnType>);
    }
}
