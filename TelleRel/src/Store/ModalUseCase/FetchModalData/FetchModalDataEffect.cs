/*
 * Loads the data a modal shows when a FetchModalDataAction arrives, choosing the service call by
 * the object's runtime type. Only WebReportBrowserDto triggers a request, which fetches report
 * info by id; any other type dispatches success with null data. Failures, whether thrown or
 * reported by the service, are logged and dispatched as a FetchModalDataFailureAction.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Models.DTOs.WebReports;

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
                // null branch.
                if (action.ObjectType == typeof(WebReportBrowserDto))
                {
                    var reportInfoResult = await _webReportService.GetWebReportInfoAsync(action.ObjectId);
                    if (!reportInfoResult.Succeeded) throw new Exception(reportInfoResult.Message);
                    dispatcher.Dispatch(new FetchModalDataSuccessAction(reportInfoResult.Data));
                }
                else
                {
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
