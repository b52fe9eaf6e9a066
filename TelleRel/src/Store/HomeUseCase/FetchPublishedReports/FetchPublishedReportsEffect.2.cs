/*
 * Answers FetchPublishedReportsAction by querying the web folder service for reports whose
 * createdBy field equals the action's Username. On success, the paginated Reports is dispatched in
 * FetchPublishedReportsSuccessAction. An unsuccessful result is rethrown as AppException so it
 * joins thrown errors in the catch, which logs them and dispatches
 * FetchPublishedReportsFailureAction with the message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Models;
using TelleRel.Core.Exceptions;

namespace TelleRel.Store.HomeUseCase.FetchPublishedReports
{
    public class FetchPublishedReportsEffect : Effect<FetchPublishedReportsAction>
    {
        private readonly ILogger<FetchPublishedReportsEffect> _logger;
        private readonly IWebFolderService _folderService;

        public FetchPublishedReportsEffect(ILogger<FetchPublishedReportsEffect> logger, IWebFolderService folderService)
        {
            _logger = logger;
            _folderService = folderService;
        }

        public override async Task HandleAsync(FetchPublishedReportsAction action, IDispatcher dispatcher)
        {
            try
            {
                var filters = new List<Filter>
                {
                    new Filter
                    {
                        Field = "createdBy",
                        Operand = "Equal",
                        Value = action.Username
                    }
                };
                var reports = await _folderService.GetWebReportsAsync(0, filters: filters);

                if (!reports.Succeeded) throw new AppException(reports.Message);
                // The whole PaginatedList is kept, unlike in the favorites effect, so
                // HomeState.PublishedReports retains its paging data.
                dispatcher.Dispatch(new FetchPublishedReportsSuccessAction(reports.Data.Reports));
            }
            catch (Exception e)
            {
                _logger.LogError(e, e.Message);
                dispatcher.Dispatch(new FetchPublishedReportsFailureAction(e.Message));
            }
        }
    }
}
