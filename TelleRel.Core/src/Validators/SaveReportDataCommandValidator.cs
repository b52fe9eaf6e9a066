/*
 * Validates saved report data: ReportId is required, each column passes the column validator, and
 * each data item must be non-empty.
 */
using FluentValidation;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using TelleRel.Core.Features.Report.Commands;

namespace TelleRel.Core.Validators;

public class SaveReportDataCommandValidator : AbstractValidator<SaveReportDataCommand>
{
    public SaveReportDataCommandValidator()
    {
        RuleFor(x => x.ReportId).NotNull();
        RuleForEach(x => x.Columns).SetValidator(new WebReportColumnItemDtoValidator());
        // The rule applies per element, so an empty Data collection passes.
        RuleForEach(x => x.Data).NotNull().NotEmpty();
    }
}
