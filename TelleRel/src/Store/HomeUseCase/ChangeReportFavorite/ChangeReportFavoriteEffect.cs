/*
 * Changes a report's favorite mark on the server and returns the refreshed favorites list. It
 * first checks that the report info call succeeds, then adds or removes the favorite, then fetches
 * the reports filtered to favorites. Last, it dispatches a result with the report id, the new flag
 * and those items. Any failure along the way is only logged: no result or failure action follows,
 * so HomeState keeps its previous lists.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Models;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using TelleRel.Core.Exceptions;

namespace TelleRel.Store.HomeUseCase.ChangeReportFavorite;

public class ChangeReportFavoriteEffect : Effect<ChangeReportFavoriteAction>
{
    //logger
    private readonly ILogger<ChangeReportFavoriteEffect> _logger;
    private readonly IWebReportService _webReportService;
    private readonly IWebFolderService _folderService;
    
    public ChangeReportFavoriteEffect(ILogger<ChangeReportFavoriteEffect> logger,
        IWebReportService webReportService, IWebFolderService folderService)
    {
        _logger = logger;
        _webReportService = webReportService;
        _folderService = folderService;
    }

    public override async Task HandleAsync(ChangeReportFavoriteAction action,
        IDispatcher dispatcher)
    {
        try
        {
            // Only the success flag of this call is used. Its data is never read, and a failure
            // stops the handler before the favorite is touched.
            var reportInfoResult = await _webReportService.GetWebReportInfoAsync(action.ReportId);
            
            if (!reportInfoResult.Succeeded)
                throw new AppException(reportInfoResult.Message);
    
            
            if (action.IsFavoriteReport)
            {
                var result = await _webReportService.AddUserFavorite(action.ReportId);
                if (!result.Succeeded)
                    throw new AppException(result.Message);
            }
            else
            {
                var result = await _webReportService
                    .RemoveUserFavorite(action.ReportId);
                if (!result.Succeeded)
                    throw new AppException(result.Message);
            }

            // This is the same filter the favorites fetch sends; here it runs only after the add
            // or remove call has succeeded.
            List<Filter> filters = new List<Filter>()
            {
                new Filter()
                {
                    Field = "favorite",
                    Operand = "Equal",
                    Value = "true"
                }
            };
            
            var favoriteReports = await _folderService.GetWebReportsAsync(0, null, null,filters);
            
            if (!favoriteReports.Succeeded)
                throw new AppException(favoriteReports.Message);
            
            // Passes Items, the list inside the page, which the reducer filters and stores as
            // FavoriteReports.
            dispatcher.Dispatch(new ChangeReportFavoriteResultAction(action.ReportId,
                action.IsFavoriteReport, favoriteReports.Data.Reports.Items));
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
        }
    }
}
