/*
 * Changes whether a report is a user favourite on the server. Only after that succeeds does it
 * dispatch ChangeReportFavoriteResultAction, so the reducer can update the local copies. The
 * report's info is fetched first, and an unsuccessful lookup stops the change before any favourite
 * call. Errors are only logged; no failure action is dispatched, so the state keeps its old
 * favourite flag.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using System.Threading.Tasks;

namespace TelleRel.Store.WebReportUseCase.ChangeReportFavorite
{
    public class ChangeReportFavoriteEffect : Effect<ChangeReportFavoriteAction>
    {
        private readonly ILogger<ChangeReportFavoriteEffect> _logger;
        private readonly IWebReportService _webReportService;

        public ChangeReportFavoriteEffect(ILogger<ChangeReportFavoriteEffect> logger, IWebReportService webReportService)
        {
            _logger = logger;
            _webReportService = webReportService;
        }

        protected async override Task HandleAsync(ChangeReportFavoriteAction action, IDispatcher dispatcher)
        {
            try
            {
                var reportInfoResult = await _webReportService.GetWebReportInfoAsync(action.ReportId);
                if (!reportInfoResult.Succeeded)
                    throw new System.Exception(reportInfoResult.Message);
                
                // True adds the report to the favourites and false removes it; a failure in either
                // call is thrown into the catch.
                if (action.IsFavoriteReport)
                {
                    var result = await _webReportService.AddUserFavorite(action.ReportId);
                    if (!result.Succeeded)
                        throw new System.Exception(result.Message);
                }                
                else
                {
                    var result = await _webReportService.RemoveUserFavorite(action.ReportId);
                    if (!result.Succeeded)
                        throw new System.Exception(result.Message);
                }
                              
                dispatcher.Dispatch(new ChangeReportFavoriteResultAction(action.ReportId, action.IsFavoriteReport));
            }
            catch (System.Exception e)
            {
                _logger.LogError(e, e.Message);
            }
        }

    }
}
