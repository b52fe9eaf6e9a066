/*
 * Handles ChangeReportFavoriteAction in three steps: it checks that the report's info can be
 * loaded, adds or removes the user favorite, and then reloads the favorite reports with a filter.
 * Each step turns a non-succeeded result into an exception. Only when every step succeeds does it
 * dispatch ChangeReportFavoriteResultAction with the report id, the new flag and the reloaded
 * favorites. On any failure it only logs and dispatches nothing, so the store stays unchanged.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Models;
using TelleRel.Core.Exceptions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelleRel.Store.HomeUseCase.ChangeReportFavorite
{
    public class ChangeReportFavoriteEffect : Effect<ChangeReportFavoriteAction>
    {
        private readonly ILogger<ChangeReportFavoriteEffect> _logger;
        private readonly IWebReportService _webReportService;
        private readonly IWebFolderService _folderService;

        public ChangeReportFavoriteEffect(
            ILogger<ChangeReportFavoriteEffect> logger,
            IWebReportService webReportService,
            IWebFolderService folderService)
        {
            _logger = logger;
            _webReportService = webReportService;
            _folderService = folderService;
        }

        public override async Task HandleAsync(ChangeReportFavoriteAction action, IDispatcher dispatcher)
        {
            try
            {
                // The info result is not used beyond its success check; a failure here stops the
                // effect before any favorite change.
                var reportInfoResult = await _webReportService.GetWebReportInfoAsync(action.ReportId);
                if (!reportInfoResult.Succeeded) throw new AppException(reportInfoResult.Message);

                // True adds the report to the user's favorites, false removes it.
                if (action.IsFavoriteReport)
                {
                    var result = await _webReportService.AddUserFavorite(action.ReportId);
                    if (!result.Succeeded) throw new AppException(result.Message);
                }
                else
                {
                    var result = await _webReportService.RemoveUserFavorite(action.ReportId);
                    if (!result.Succeeded) throw new AppException(result.Message);
                }

                // Asks the folder service for reports whose favorite field equals true.
                var filters = new List<Filter>
                {
                    new Filter
                    {
                        Field = "favorite",
                        Operand = "Equal",
                        Value = "true"
                    }
                };
                // If this fetch fails after the add or remove succeeded, the server change stays
                // but no result action is dispatched.
                var favoriteReports = await _folderService.GetWebReportsAsync(filters: filters);
                if (!favoriteReports.Succeeded) throw new AppException(favoriteReports.Message);
                // Sends only the items of the returned page, not its paging data.
                dispatcher.Dispatch(new ChangeReportFavoriteResultAction(action.ReportId, action.IsFavoriteReport, favoriteReports.Data.Reports.Items));
            }
            catch (Exception e)
            {
                // Errors are logged without a failure action, so HomeState gets no error message.
                _logger.LogError(e, e.Message);
            }
        }
    }
}
