/*
 * Exposes the shared authorization-deletion command to MediatR as a request whose result carries a
 * bool.
 */
using MediatR;
using NavSmartLib.Shared.Models.WrapperModels;

namespace TelleRel.Core.Features.Report.Commands
{
    public class DeleteWebReportAuthorizationCommand : NavSmartLib.Shared.Models.Commands.WebReports.DeleteWebReportAuthorizationCommand, IRequest<Result<bool>>
    {
    }
}
