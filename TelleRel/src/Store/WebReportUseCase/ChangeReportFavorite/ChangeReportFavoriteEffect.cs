/*
 * Handles ChangeReportFavoriteAction. It first confirms that the report's info can be fetched,
 * then calls AddUserFavorite or RemoveUserFavorite depending on the flag.
 * ChangeReportFavoriteResultAction is dispatched only when both service calls succeed. Any failure
 * is logged and swallowed, and no failure action is dispatched.
 */
using System;
using System.Threading.Tasks;
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;

namespace TelleRel.Store.WebReportUseCase.ChangeReportFavorite
{
    public class ChangeReportFavoriteEffect : Effect<ChangeReportFavoriteAction>
    {
        private readonly ILogger<ChangeReportFavoriteEffect> _logger;
        private readonly IWebReportService _webReportService;

        #region Con

        public ChangeReportFavoriteEffect(
            ILogger<ChangeReportFavoriteEffect> logger,
            IWebReportService webReportService)
        {
            _logger = logger;
            _webReportService = webReportService;
        }

        #endregion

        public override async Task HandleAsync(ChangeReportFavoriteAction action, IDispatcher dispatcher)
        {
            try
            {
                // This result serves only as an existence check; its Data is never read. An
                // unsuccessful result stops the method before the favorite is changed.
                var reportInfoResult = await _webReportService.GetWebReportInfoAsync(action.ReportId);
                if (!reportInfoResult.Succeeded)
                {
                    throw new Exception(reportInfoResult.Message);
                }

                if (action.IsFavoriteReport)
                {
                    var result = await _webReportService.AddUserFavorite(action.ReportId);
                    if (!result.Succeeded)
                    {
                        throw new Exception(result.Message);
                    }
                }
                else
                {
                    var result = await _webReportService.RemoveUserFavorite(action.ReportId);
                    if (!result.Succeeded)
                    {
                        throw new Exception(result.Message);
                    }
                }

                // The dispatched action echoes the requested id and flag rather than a value
                // returned by the server.
                dispatcher.Dispatch(new ChangeReportFavoriteResultAction(action.ReportId, action.IsFavoriteReport));
            }
            catch (Exception e)
            {
                // On any error the state receives nothing, so a view that toggled the flag
                // optimistically is not reverted.
                _logger.LogError(e, e.Message);
            }
        }
    }
}
