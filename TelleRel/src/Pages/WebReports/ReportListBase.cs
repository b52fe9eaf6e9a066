/*
 * Backs the report list page. It fetches the reports of FolderId whenever parameters are set and
 * copies the result from WebReportState into Reports. A second store, ModalState, supplies the
 * info modal's data. Both handlers are attached at initialization, detached in Dispose, and each
 * one ends by re-rendering.
 */
using Fluxor;
using Microsoft.AspNetCore.Components;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using TelleRel.Shared.Components;
using TelleRel.Shared.Components.NavDataGrid;
using TelleRel.Store;
using TelleRel.Store.WebReportUseCase;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelleRel.Store.ModalUseCase;

namespace TelleRel.Pages.WebReports;

public class ReportListBase : AuthorizedPageBase
{
    [Parameter] 
    public int FolderId { get; set; }

    [Inject]
    public IState<WebReportState> WebReportState { get; set; }
    
    [Inject]
    public WebReportFacade WebReportFacade { get; set; }

    [Inject]
    public IState<ModalState> ModalState { get; set; }
    
    [Inject]
    public ModalFacade ModalFacade { get; set; }
    
    [Inject]
    public INavLocalizer L { get; set; }

    protected NavDataGrid<WebReportBrowserDto> ReportsGridRef;

    protected List<WebReportBrowserDto> Reports;
    
    protected WebReportInfoDto? ReportInfoModalData = null;

    protected bool IsReportInfoModalVisible = false;


    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        WebReportState.StateChanged += OnWebReportStateChanged;
        ModalState.StateChanged += OnModalStateChanged;
    }

    /// <summary>
    /// The page stays when the link of another folder is followed and only its route values
    /// change; "/reports" gives none, which is folder 0: every folder.
    /// </summary>
    public override Task SetParametersAsync(ParameterView parameters)
    {
        FolderId = 0;
        return base.SetParametersAsync(parameters);
    }

    /// <summary>
    /// Runs after every parameter set, so each folder change fetches that folder's report list
    /// again.
    /// </summary>
    protected override void OnParametersSet()
    {
        WebReportFacade.FetchReportInfoList(FolderId);
    }

    /// <summary>
    /// ModalData is cast to WebReportInfoDto, so the modal store must hold that type or null here,
    /// or the cast throws.
    /// </summary>
    private void OnModalStateChanged(object? sender, EventArgs args)
    {
        var state = ModalState.Value;
        ReportInfoModalData = (WebReportInfoDto)state.ModalData;
        StateHasChanged();
    }
    
    /// <summary>
    /// Both handlers write ReportInfoModalData, so whichever store changed last decides what the
    /// info modal shows. Reports is null while the store has no browser container.
    /// </summary>
    private void OnWebReportStateChanged(object? sender, EventArgs args)
    {
        var state = WebReportState.Value;

        Reports = state.WebReportBrowserContainerDto?.Reports.Items;
        ReportInfoModalData = state.CurrentReportInfo;
        
        StateHasChanged();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        WebReportState.StateChanged -= OnWebReportStateChanged;
        ModalState.StateChanged -= OnModalStateChanged;
    }

    /// <summary>
    /// The modal opens at once; its data arrives later through OnModalStateChanged.
    /// </summary>
    protected void HandleInfoButtonClick(WebReportBrowserDto report)
    {
        IsReportInfoModalVisible = true;
        ModalFacade.GetModalData(report.Id, typeof(WebReportBrowserDto));
    }

    /// <summary>
    /// Closes the info modal and toggles the favorite from the row's own flag before the grid
    /// refreshes.
    /// </summary>
    protected async Task HandleFavoriteButtonClick(WebReportBrowserDto report)
    {
        IsReportInfoModalVisible = false;
        ReportInfoModalData = null;
        WebReportFacade.ChangeReportFavorite(report.Id, !report.Favorite);
        await ReportsGridRef.Refresh();
    }

    /// <summary>
    /// Favorite is disabled for reports whose status passes the In check against the Creating and
    /// NotCreated labels.
    /// </summary>
    protected bool FavoriteEnabled(WebReportBrowserDto webReport)
    {
        return !(webReport.DataStatusType.In(L["Report.DataStatus.Creating"], L["Report.DataStatus.NotCreated"]));
    }
}
