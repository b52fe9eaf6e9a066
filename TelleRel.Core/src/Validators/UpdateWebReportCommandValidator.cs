/*
 * Validates a web report update with the same name, template and extra-info rules as creation,
 * plus a positive FolderId and a Type that must pass the enum-name check for NavObjectType.
 */
using FluentValidation;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using TelleRel.Core.Features.Report.Commands;

namespace TelleRel.Core.Validators;

public class UpdateWebReportCommandValidator : AbstractValidator<UpdateWebReportCommand>
{
    public UpdateWebReportCommandValidator(INavLocalizer localizer)
    {
        RuleFor(x => x.FolderId).NotNull().GreaterThan(0);
        RuleFor(x => x.Name).NotEmpty().MaximumLength(100);
        RuleFor(x => x.Template)
            .NotEmpty()
            .NotNull()
            .Must(CommonValidator.BeValidJson).WithMessage(string.Format(localizer["Common.InvalidJsonFormat"], nameof(WebReportDto.Template)));

        // Blank or whitespace extra info skips the JSON check; any other text must pass
        // BeValidJson.
        RuleFor(x => x.AdditionalInfo).Must(s => string.IsNullOrWhiteSpace(s) || CommonValidator.BeValidJson(s)).WithMessage(string.Format(localizer["Common.InvalidJsonFormat"], nameof(WebReportDto.AdditionalInfo)));

        RuleFor(x => x.Type).Must(CommonValidator.BeValidEnumValue<NavObjectType>);
    }
}
