/*
 * Holds the state and behavior shared by the report pages. It fetches a report through
 * WebReportFacade, mirrors the Fluxor WebReportState into its own fields on every state change,
 * and supplies the data callback for grid-type report components. The first fetch is dispatched at
 * initialization. After that, the firstInitialized and getAgain flags decide whether a GetGridData
 * call starts a new fetch or just returns the store's current items. Handlers are attached at
 * initialization and detached in Dispose, together with any action subscriptions.
 */
using DevExpress.Blazor;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Data.ResponseModel;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.NavTemplates;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Common.Extensions;
using TelleRel.Shared.Components;
using TelleRel.Shared.Components.Grids;
using TelleRel.Shared.Components.NavAlert;
using TelleRel.Store.WebReportUseCase;
using TelleRel.Store.WebReportUseCase.FetchReportInfo;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Pages.WebReports;

public class ReportBase : AuthorizedPageBase
{
    /// <summary>
    /// Starts as the empty icon and is set from ReportInfo.IsFavorite on each state change that
    /// carries report info.
    /// </summary>
    protected string FavoriteIconClass = "iconEmptyFavorite";

    [Parameter]
    public int ReportId { get; set; }

    protected WebReportInfoDto ReportInfo;

    protected PaginatedList<System.Dynamic.ExpandoObject> ReportData;

    /// <summary>
    /// CurrentPage, PageSize and ShowAllData are only used for the first fetch; later pages come
    /// from the grid's load options.
    /// </summary>
    protected int CurrentPage = 1;

    protected int PageSize = 50;

    protected bool ShowAllData = false;

    /// <summary>
    /// Null until a state change copies the store's filter list, so the initial fetch sends null
    /// filters.
    /// </summary>
    protected List<WebReportFilterDto> ReportFilters;

    [Inject]
    public IState<WebReportState> WebReportState { get; set; }

    [Inject]
    public WebReportFacade WebReportFacade { get; set; }

    [Inject]
    public INavLocalizer L { get; set; }

    [Inject]
    public IActionSubscriber Subscriber { get; set; }

    [Inject]
    public NavAlertService NavAlertService { get; set; }


    protected bool InfoModalVisible { get; set; }

    protected bool FilterModalVisible { get; set; }

    /// <summary>
    /// Sets firstInitialized and attaches both handlers before dispatching the fetch, so the first
    /// grid request is served from the store and the fetch result reaches the handlers.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        firstInitialized = true;
        WebReportState.StateChanged += OnWebReportStateChanged;
        WebReportState.StateChanged += OnWebReportSearchStateChanged;

        WebReportFacade.FetchReportInfo(ReportId, CurrentPage, PageSize, ShowAllData, ReportFilters, null, true, null);
    }

    /// <summary>
    /// Copies data and filters on every change. Report info is replaced only when the store holds
    /// some, and the alert runs only when that info is not equal to the current one, so repeated
    /// changes for one report do not repeat it.
    /// </summary>
    private void OnWebReportStateChanged(object? sender, EventArgs args)
    {
        var state = WebReportState.Value;
        ReportData = state.CurrentReportData;
        ReportFilters = state.CurrentReportFilters;
        if (state.CurrentReportInfo != null)
        {
            if (ReportInfo != state.CurrentReportInfo)
            {
                ReportInfo = state.CurrentReportInfo;
                ShowAlertService();
            }
            else
            {
                ReportInfo = state.CurrentReportInfo;
            }

            FavoriteIconClass = ReportInfo.IsFavorite ? "iconFullFavorite" : "iconEmptyFavorite";
        }

        StateHasChanged();
    }
    /// <summary>
    /// While true, the next GetGridData call may fetch; GetGridData sets it back to true on every
    /// path.
    /// </summary>
    bool getAgain = true;
    /// <summary>
    /// Runs on the same StateChanged event as the handler above. Once a grid exists, it clears
    /// getAgain and re-renders the grid, so a data request arriving before the flag is reset gets
    /// the store's items without a new fetch.
    /// </summary>
    private void OnWebReportSearchStateChanged(object? sender, EventArgs args)
    {
        if (gridRef != null && getAgain)
        {
            getAgain = false;
            gridRef.RenderChild();
            StateHasChanged();
        }
    }

    /// <summary>
    /// Also drops any action subscription left by GetGridData, so a fetch finishing after the page
    /// closes no longer restores filters.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        WebReportState.StateChanged -= OnWebReportStateChanged;
        WebReportState.StateChanged -= OnWebReportSearchStateChanged;

        Subscriber.UnsubscribeFromAllActions(this);
    }

    protected void OnInfoModalButtonClick(MouseEventArgs args)
    {
        FilterModalVisible = false;
        InfoModalVisible = true;
    }

    protected void OnFilterButtonClick(MouseEventArgs args)
    {
        InfoModalVisible = false;
        FilterModalVisible = true;
    }

    private TelleRel.Shared.Components.Grids.DataGrid gridRef;
    /// <summary>
    /// The grid calls this through the AfterChildInitialized callback wired in
    /// RenderReportComponent; the search handler uses the reference.
    /// </summary>
    public void AfterChildInitialized(TelleRel.Shared.Components.Grids.DataGrid child)
    {
        gridRef = child;
    }

    /// <summary>
    /// True from initialization until the first GetGridData call, which serves the items of the
    /// initial fetch.
    /// </summary>
    private bool firstInitialized;

    /// <summary>
    /// Table, List and QueryTable get the DataGrid, fed through the CustomData callback instead of
    /// DataSource. Pivot and chart components get DataSource; a dashboard shows its pivot with its
    /// chart.
    /// </summary>
    protected RenderFragment RenderReportComponent(NavObjectTemplateBase template, PaginatedList<System.Dynamic.ExpandoObject> dataSource, Func<DataSourceLoadOptionsBase, CancellationToken, Task<LoadResult>> CustomData) => builder =>
    {
        var attributes = new Dictionary<string, object>
        {
            { "Template", template },
            { "DataSource", dataSource }
        };


        Type componentType = null;

        // Grid types drop DataSource and gain CustomData and AfterChildInitialized, so they get
        // three attributes while the other types get two.
        switch (template.ObjectType)
        {
            case NavObjectType.Table:
            case NavObjectType.List:
            case NavObjectType.QueryTable:
                componentType = typeof(Shared.Components.Grids.DataGrid);
                attributes.Remove("DataSource");
                attributes.Add("CustomData", CustomData);
                attributes.Add("AfterChildInitialized", EventCallback.Factory.Create<TelleRel.Shared.Components.Grids.DataGrid>(this, AfterChildInitialized));
                break;
            case NavObjectType.PivotTable:
                componentType = typeof(Shared.Components.Grids.PivotGrid);
                break;
            case NavObjectType.PivotChart:
            case NavObjectType.Dashboard:
                componentType = typeof(Shared.Components.Grids.PivotChart);
                break;
            case NavObjectType.Chart:
                componentType = typeof(Shared.Components.Grids.Chart);
                break;
        }

        // The component takes sequence 0 and its attributes 1, 2 and so on; the fragment numbers
        // on its own, so these do not clash with the page's numbers.
        int sequence = 0;
        builder.OpenComponent(sequence, componentType);
        foreach (var attribute in attributes)
        {
            var (name, value) = attribute;
            sequence++;
            builder.AddAttribute(sequence, name, value);
        }

        builder.CloseComponent();
    };


    public async Task<LoadResult> GetGridData(DataSourceLoadOptionsBase options, CancellationToken cancellationToken)
    {
        // Any grid load, including paging or sorting, closes both popups.
        InfoModalVisible = false;
        FilterModalVisible = false;

        var result = new LoadResult();

        if (firstInitialized)
        {
            result.data = WebReportState.Value.CurrentReportData.Items;
            firstInitialized = false;
        }
        else if (getAgain)
        {
            // Pages are one-based: Skip 100 with Take 50 gives 100 / 50 + 1 = 3.
            var currentPage = options.Skip / options.Take + 1;
            var pageSize = options.Take;
            var columns = ReportInfo.Template.Columns;
            var filters = options.GetReportFilter(columns);
            var orderBy = options.GetColumnOrders();
            var oldFilters = WebReportState.Value.CurrentReportFilters;
            //CurrentReportFilters Component içindeki Filters'ı ezmemesi için clone luyoruz
            if (WebReportState.Value.CurrentReportFilters != null &&
                WebReportState.Value.CurrentReportFilters.Count != 0)
            {
                oldFilters = WebReportState.Value.CurrentReportFilters.Clone();
            }

            // The fetch sends the grid's column filters followed by the store's filters.
            if (WebReportState.Value.CurrentReportFilters != null)
            {
                filters.AddRange(WebReportState.Value.CurrentReportFilters);
            }

            getAgain = false;
            WebReportFacade.FetchReportInfo(ReportId, currentPage, pageSize, false, filters, null, false, orderBy);


            // After a successful fetch, the store filters go back to the snapshot taken before
            // merging, and every subscription of this page is dropped, so the handler runs once.
            Subscriber.SubscribeToAction<FetchReportInfoSuccessAction>
            (
                this,
                action =>
                {
                    WebReportFacade.UpdateFilters(oldFilters);
                    Subscriber.UnsubscribeFromAllActions(this);
                }
            );

            result.data = WebReportState.Value.CurrentReportData.Items;
        }
        else
        {
            result.data = WebReportState.Value.CurrentReportData.Items;
        }

        getAgain = true;

        // totalCount is the store's TotalItems, so the pager counts every row and not just this
        // page.
        result.totalCount = WebReportState.Value.CurrentReportData.TotalItems;
        result.groupCount = -1;
        result.summary = null;
        return await Task.FromResult(result);
    }

    /// <summary>
    /// Sends the inverse of the store's favorite flag; the icon changes only when the resulting
    /// state change updates FavoriteIconClass.
    /// </summary>
    protected void OnFavoriteButtonClick(MouseEventArgs args)
    {
        InfoModalVisible = false;
        FilterModalVisible = false;
        WebReportFacade.ChangeReportFavorite(ReportId, !WebReportState.Value.CurrentReportInfo.IsFavorite);
        StateHasChanged();
    }

    protected void OnFilterCancelled()
    {
        FilterModalVisible = false;
    }

    protected void OnFilterApplied()
    {
        FilterModalVisible = false;
    }


    /// <summary>
    /// Alerts only for the two statuses passed to In, matched against localized labels. Updating
    /// gives a warning naming the last update as day, full month name and year; NotUpdated gives a
    /// danger alert with a fixed message.
    /// </summary>
    private void ShowAlertService()
    {
        if (ReportInfo.DataStatusType.In(L["Report.DataStatus.Updating"], L["Report.DataStatus.NotUpdated"]))
        {
            var alert = new Alert();
            if (ReportInfo.DataStatusType == L["Report.DataStatus.Updating"])
            {
                alert.Level = AlertLevel.Warning;
                alert.Message = string.Format(L["WebReport.UpdatingMessage"],
                    ReportInfo.LastDataUpdatedAt.ToString("d MMMM yyyy"));
            }

            if (ReportInfo.DataStatusType == L["Report.DataStatus.NotUpdated"])
            {
                alert.Level = AlertLevel.Danger;
                alert.Message = L["WebReport.NotUpdatedMessage"];
            }

            NavAlertService.ShowAlert(alert);
        }
    }
}
