/*
 * Validates a new web report: a non-empty name of up to 100 characters, a JSON template, optional
 * JSON extra info, and each authority and scheduled task through its own validator.
 */
using FluentValidation;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using TelleRel.Core.Features.Report.Commands;

namespace TelleRel.Core.Validators;

public class CreateWebReportCommandValidator : AbstractValidator<CreateWebReportCommand>
{
    public CreateWebReportCommandValidator(INavLocalizer localizer)
    {
        RuleFor(x => x.Name).NotEmpty().MaximumLength(100);
        RuleFor(x => x.Template)
            .NotEmpty()
            .NotNull()
            .Must(CommonValidator.BeValidJson).WithMessage(string.Format(localizer["Common.InvalidJsonFormat"], nameof(WebReportDto.Template)));

        RuleFor(x => x.AdditionalInfo).Must(s => string.IsNullOrWhiteSpace(s) || CommonValidator.BeValidJson(s)).WithMessage(string.Format(localizer["Common.InvalidJsonFormat"], nameof(WebReportDto.AdditionalInfo)));

        RuleForEach(x => x.Authorities).SetValidator(new AuthorityItemDtoValidator());

        RuleForEach(x => x.ScheduledTasks).SetValidator(new WebReportTaskRequestDtoValidator());
    }
}
