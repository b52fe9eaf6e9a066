/*
 * Answers a FetchPublishedReportsAction by asking the folder service for web reports created by
 * the action's username. It then dispatches either a success action with the returned reports or a
 * failure action with the error message. A thrown exception and an unsuccessful service result
 * both end in the same catch block, so each request dispatches exactly one follow-up action.
 */
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Models;
using TelleRel.Core.Exceptions;
using Fluxor;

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
                    new()
                    {
                        Field = "createdBy",
                        Operand = "Equal",
                        Value = action.Username
                    }
                };

                var reports = await _folderService.GetWebReportsAsync(0, filters: filters);
                // An unsuccessful result is turned into an exception so it shares the catch
                // block's logging and failure dispatch.
                if (!reports.Succeeded) throw new AppException(reports.Message);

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
