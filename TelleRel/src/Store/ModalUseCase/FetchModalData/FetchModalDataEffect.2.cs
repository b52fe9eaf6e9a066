/*
 * Loads the payload for a modal dialog, choosing the source by the action's ObjectType. For
 * WebReportBrowserDto it fetches report info for ObjectId from the web report service; any other
 * type yields a success with null data. Errors, including an unsuccessful service result, are
 * logged and dispatched as FetchModalDataFailureAction.
 */
using System;
using System.Threading.Tasks;
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;

namespace TelleRel.Store.ModalUseCase.FetchModalData
{
    public class FetchModalDataEffect : Effect<FetchModalDataAction>
    {
        private readonly ILogger<FetchModalDataEffect> _logger;
        private readonly IWebReportService _webReportService;

        public FetchModalDataEffect(ILogger<FetchModalDataEffect> logger, IWebReportService webReportService)
        {
            _logger = logger;
            _webReportService = webReportService;
        }

        public override async Task HandleAsync(FetchModalDataAction action, IDispatcher dispatcher)
        {
            try
            {
                // This is an exact type comparison, so a subclass of WebReportBrowserDto takes the
                // else branch.
                if (action.ObjectType == typeof(WebReportBrowserDto))
                {
                    var reportInfoResult = await _webReportService.GetWebReportInfoAsync(action.ObjectId);
                    if(!reportInfoResult.Succeeded) throw new Exception(reportInfoResult.Message);
                    dispatcher.Dispatch(new FetchModalDataSuccessAction(reportInfoResult.Data));
                }
                else
                {
                    // Other types end loading with null ModalData rather than with an error.
                    dispatcher.Dispatch(new FetchModalDataSuccessAction(null));
                }
            }
            catch (Exception e)
            {
                _logger.LogError(e, e.Message);
                dispatcher.Dispatch(new FetchModalDataFailureAction(e.Message));
            }
        }
    }
}
