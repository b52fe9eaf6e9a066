/*
 * Reports the configured ERP type as a string inside a NavigatorSettingsDto, read straight from
 * the navigator configuration.
 */
using MediatR;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using MiriTec.Shared.Configuration;

namespace TelleRel.Core.Features.Settings.Queries;

public class GetErpTypeQuery : IRequest<Result<NavigatorSettingsDto>>
{
    public class GetErpTypeQueryHandler(INavigatorConfiguration navConfig) : IRequestHandler<GetErpTypeQuery, Result<NavigatorSettingsDto>>
    {
        public async Task<Result<NavigatorSettingsDto>> Handle(GetErpTypeQuery request, CancellationToken cancellationToken)
        {
            // Nothing here is awaited, so the task completes synchronously, and the enum is sent
            // as its member name through ToString.
            return new SuccessResult<NavigatorSettingsDto>(new()
            {
                ErpType = navConfig.ErpType.ToString()
            });
        }
    }
}
