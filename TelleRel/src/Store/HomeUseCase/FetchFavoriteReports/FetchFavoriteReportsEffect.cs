/*
 * Fetches reports filtered to favorites from the folder service. On success it dispatches the
 * plain item list rather than the paginated page; on failure it dispatches the error message. A
 * failed service result is turned into an AppException, so both kinds of failure share the logging
 * and failure dispatch in the catch.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using TelleRel.Core.Exceptions;

namespace TelleRel.Store.HomeUseCase.FetchFavoriteReports;

public class FetchFavoriteReportsEffect : Effect<FetchFavoriteReportsAction>
{
    //logger
    private readonly ILogger<FetchFavoriteReportsEffect> _logger;
    private readonly IWebFolderService _webFolderService;
    private readonly INavLocalizer _localizer;

    public FetchFavoriteReportsEffect(ILogger<FetchFavoriteReportsEffect> logger,
        IWebFolderService webFolderService, INavLocalizer localizer)
    {
        _logger = logger;
        _webFolderService = webFolderService;
        _localizer = localizer;
    }

    public override async Task HandleAsync(FetchFavoriteReportsAction action,
        IDispatcher dispatcher)
    {
        try
        {
            // One filter: field favorite, Equal, the string true. The favorite toggle effect
            // builds the same list after each change.
            List<Filter> filters = new List<Filter>
            {
                new Filter()
                {
                    Field = "favorite",
                    Operand = "Equal",
                    Value = "true"
                }
            };

            var favoriteReports = await _webFolderService.GetWebReportsAsync(0, null, null, filters);

            if (!favoriteReports.Succeeded)
                throw new AppException(favoriteReports.Message);
            
            // Only Items is kept, so the paging information from the response is dropped.
            dispatcher.Dispatch(new FetchFavoriteReportsSuccessAction(favoriteReports.Data.Reports.Items));
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            dispatcher.Dispatch(new FetchFavoriteReportsFailureAction(e.Message));
        }
    }
}
