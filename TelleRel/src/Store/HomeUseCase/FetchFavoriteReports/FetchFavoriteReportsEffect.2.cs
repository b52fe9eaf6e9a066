/*
 * Answers FetchFavoriteReportsAction by asking the web folder service for reports whose favorite
 * field equals true. It then dispatches FetchFavoriteReportsSuccessAction with the returned items,
 * or FetchFavoriteReportsFailureAction with the error text, and the reducers fold either into
 * HomeState. Service failures and thrown exceptions share one catch, which logs them before
 * dispatching the failure action.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models;
using TelleRel.Core.Exceptions;

namespace TelleRel.Store.HomeUseCase.FetchFavoriteReports
{
    public class FetchFavoriteReportsEffect : Effect<FetchFavoriteReportsAction>
    {
        private readonly ILogger<FetchFavoriteReportsEffect> _logger;
        private readonly IWebFolderService _webFolderService;
        private readonly INavLocalizer _localizer;

        public FetchFavoriteReportsEffect(ILogger<FetchFavoriteReportsEffect> logger, IWebFolderService webFolderService, INavLocalizer localizer)
        {
            _logger = logger;
            _webFolderService = webFolderService;
            _localizer = localizer;
        }

        public override async Task HandleAsync(FetchFavoriteReportsAction action, IDispatcher dispatcher)
        {
            try
            {
                var filters = new List<Filter>
                {
                    new Filter
                    {
                        Field = "favorite",
                        Operand = "Equal",
                        Value = "true"
                    }
                };

                var favoriteReports = await _webFolderService.GetWebReportsAsync(0, filters: filters);

                // An unsuccessful result becomes an AppException so it reaches the same catch, and
                // the state gets the service's own message.
                if (!favoriteReports.Succeeded) throw new AppException(favoriteReports.Message);
                // Only Reports.Items is passed on, so favorites are stored as a plain list with no
                // paging data.
                dispatcher.Dispatch(new FetchFavoriteReportsSuccessAction(favoriteReports.Data.Reports.Items));
            }
            catch (Exception e)
            {
                _logger.LogError(e, e.Message);
                dispatcher.Dispatch(new FetchFavoriteReportsFailureAction(e.Message));
            }
        }
    }
}
