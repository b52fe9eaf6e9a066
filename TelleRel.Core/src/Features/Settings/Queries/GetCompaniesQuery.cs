/*
 * Lists company names, but only when the configured ERP type is NAV. For any other ERP type it
 * returns an empty list as a success and never queries the firms.
 */
using MediatR;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Models.WrapperModels;
using NavSmartLib.Shared.Enums;
using MiriTec.Shared.Configuration;

namespace TelleRel.Core.Features.Settings.Queries;

public class GetCompaniesQuery : IRequest<Result<List<string>>>
{
    public class GetCompaniesQueryHandler(IUnitOfWork uow, INavigatorConfiguration navConfig) : IRequestHandler<GetCompaniesQuery, Result<List<string>>>
    {
        public async Task<Result<List<string>>> Handle(GetCompaniesQuery request, CancellationToken cancellationToken)
        {
            if (navConfig.ErpType != ErpType.NAV)
            {
                // Returns an empty list rather than an error, so callers cannot tell a non-NAV
                // setup from NAV with no firms.
                return new SuccessResult<List<string>>([]);
            }

            var allFirms = await uow.Firms.GetAllAsync();
            // Names keep the repository's order, and duplicates are kept.
            var companyNames = allFirms.Select(s => s.Name).ToList();

            return new SuccessResult<List<string>>(companyNames);
        }
    }
}
