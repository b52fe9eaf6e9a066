/*
 * Declares the web report authorization update command as the shared command plus a MediatR
 * request returning a bool result, which WebReportAuthorizationHandlers handles.
 */
using MediatR;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.Commands.WebReports;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Services;

namespace TelleRel.Core.Features.Report.Commands
{
    public class UpdateWebReportAuthorizationCommand : NavSmartLib.Shared.Models.Commands.WebReports.UpdateWebReportAuthorizationCommand, IRequest<Result<bool>>
    { }
}
