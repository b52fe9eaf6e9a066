/*
 * Makes the shared authorization update command a mediator request returning Result<bool>.
 */
using MediatR;
using NavSmartLib.Shared.Models.WrapperModels;

namespace TelleRel.Core.Features.Report.Commands;

public class UpdateWebReportAuthorizationCommand : NavSmartLib.Shared.Models.Commands.WebReports.UpdateWebReportAuthorizationCommand, IRequest<Result<bool>>
{
}
