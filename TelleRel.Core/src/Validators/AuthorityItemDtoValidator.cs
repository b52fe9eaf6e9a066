/*
 * Checks an authority entry: Id must be present and positive, and Type must pass the enum-name
 * check for AuthorityType.
 */
using FluentValidation;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Models.DTOs;

namespace TelleRel.Core.Validators;

public class AuthorityItemDtoValidator : AbstractValidator<AuthorityItemDto>
{
    public AuthorityItemDtoValidator()
    {
        RuleFor(x => x.Id).NotNull().GreaterThan(0);
        RuleFor(x => x.Type).Must(CommonValidator.BeValidEnumValue<AuthorityType>);
    }
}
