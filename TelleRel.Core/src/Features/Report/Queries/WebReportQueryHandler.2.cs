/*
 * MediatR handlers for the web report queries. The list and info queries read report records
 * through the unit of work and build DTOs with folder, favourite, creator and last-backup data,
 * localizing the type and data-status names. The data, field and field-value queries read the
 * report's stored snapshot through ISnapshotService under the key LMN_SNAPSHOT_ followed by the
 * id. The column query reads the Excel report's column names. Filtering, sorting and paging are
 * done in memory after loading, through the Filter, Sort and Paginate extensions.
 */
using MediatR;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.DataAccess.Entities;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Helpers.Contracts;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Services;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;


namespace TelleRel.Core.Features.Report.Queries;

/// <summary>
/// Handler for handling queries in the report feature.
/// </summary>
public partial class WebReportQueryHandler :
    IRequestHandler<GetWebReportListQuery, Result<WebReportBrowserContainerDto>>,
    IRequestHandler<GetWebReportInfoQuery, Result<WebReportInfoDto>>,
    IRequestHandler<GetWebReportDataQuery, Result<PaginatedList<ExpandoObject>>>,
    IRequestHandler<GetWebReportFilterQuery, Result<List<WebReportFilterDto>>>,
    IRequestHandler<GetReportFieldsQuery, Result<PaginatedList<WebReportFieldsDto>>>,
    IRequestHandler<GetReportFieldValuesQuery, Result<PaginatedList<string>>>,
    IRequestHandler<GetReportColumnsQuery, Result<List<string>>>
{
    private readonly IUnitOfWork _unitOfWork;
    private readonly INavLocalizer _localizer;
    private readonly ICurrentUserService _currentUser;
    private readonly ISnapshotService _snapshotService;
    private readonly IDateFilterHelper _dateFilterHelper;

    /// <summary>
    /// Constructor for <see cref="WebReportQueryHandler"/>.
    /// </summary>
    public WebReportQueryHandler(
        IUnitOfWork unitOfWork,
        INavLocalizer localizer,
        ICurrentUserService currentUser,
        ISnapshotService snapshotService,
        IDateFilterHelper dateFilterHelper)
    {
        _unitOfWork = unitOfWork;
        _localizer = localizer;
        _currentUser = currentUser;
        _snapshotService = snapshotService;
        _dateFilterHelper = dateFilterHelper;
    }

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

    public async Task<Result<WebReportBrowserContainerDto>> Handle(GetWebReportListQuery request, CancellationToken cancellationToken)
    {
        IEnumerable<QDMWebReport> reports;

        // An admin may list another group's or user's reports: GroupId wins over UserId, and with
        // neither set the admin gets their own. A non-admin always gets their own, whatever ids
        // the request carries.
        if (_currentUser.IsAdmin)
        {
            if (request.GroupId is not null)
                reports = await _unitOfWork.WebReports.GetAllAuthorizedAsync(new[] { request.GroupId.Value }, request.FolderId);
            else if (request.UserId is not null)
                reports = await _unitOfWork.WebReports.GetAllAuthorizedAsync(request.UserId.Value, request.FolderId);
            else
                reports = await _unitOfWork.WebReports.GetAllAuthorizedAsync(_currentUser.UserId, request.FolderId);
        }
        else
        {
            reports = await _unitOfWork.WebReports.GetAllAuthorizedAsync(_currentUser.UserId, request.FolderId);
        }

        // Localized fallback title, used when FolderId names no folder.
        var folderName = _localizer["Report.Reports"];
        var folder = await _unitOfWork.WebReportsFolders.FindByIdAsync(request.FolderId);

        var browserItems = new List<WebReportBrowserDto>();

        foreach (var report in reports)
        {
            // The three lookups for one report run concurrently, but the reports are handled one
            // after another. n reports therefore cost n rounds of these calls, plus a backup
            // lookup for each report linked to a workbook.
            var folderTask = _unitOfWork.WebReportsFolders.FindByIdAsync(report.FolderId);
            var favoriteInfoTask = _unitOfWork.UserFavorites.GetFavoriteInfoByUserIdAsync(report.Id, _currentUser.UserId, FavoritesType.WebReport);
            var userTask = _unitOfWork.Users.FindByIdAsync(report.CreatedBy);

            await Task.WhenAll(folderTask, favoriteInfoTask, userTask);

            DateTime? lastSyncDate = null;
            // The sync date is the linked workbook backup's modification date, or its creation
            // date if it was never modified. It stays null when there is no workbook or no backup.
            if (report.WorkbookId != null)
            {
                var backup = await _unitOfWork.Backups.FindByWorkbookIdAsync(report.WorkbookId.Value, false);
                if (backup != null)
                    lastSyncDate = backup.ModifiedDate ?? backup.CreatedDate;
            }

            // LastUpdDate falls back to the creation date when the data was never updated, and
            // FolderParentId is the type default when the folder is missing. Favorite is true
            // whenever a favourite record exists for this user. CreatedBy is the bare Username
            // here, while the info query prefers the full name.
            browserItems.Add(new WebReportBrowserDto
            {
                Id = report.Id,
                Name = report.Name,
                SyncDate = lastSyncDate,
                LastUpdDate = report.DataUpdateDate ?? report.CreatedDate,
                FolderId = report.FolderId,
                FolderParentId = folderTask.Result == null ? default : folderTask.Result.ParentId,
                FolderName = folderTask.Result?.Name,
                Favorite = favoriteInfoTask.Result is not null,
                ReportType = GetReportTypeName(report.Type),
                DataStatusType = GetDataStatusTypeName(report.DataStatus),
                CreatedBy = userTask.Result?.Username ?? string.Empty
            });
        }

        // Filtering, sorting and paging run over the fully built list, so paging doesn't reduce
        // the per-report lookups above.
        PaginatedList<WebReportBrowserDto> items = browserItems
            .Filter(request.Filters)
            .Sort(request.Sort)
            .Paginate(request.Page, request.PageSize);

        // The requested folder's own name, or the localized fallback when no such folder exists.
        WebReportBrowserContainerDto containerReportList = new()
        {
            FolderName = folder == null ? folderName : folder.Name,
            Reports = items
        };

        return new SuccessResult<WebReportBrowserContainerDto>(containerReportList);
    }

    public async Task<Result<WebReportInfoDto>> Handle(GetWebReportInfoQuery request, CancellationToken cancellationToken)
    {
        var webReport = await _unitOfWork.WebReports.FindByIdAsync(request.Id);

        // A missing report throws instead of returning a failed Result, and the message is
        // formatted with the requested id.
        if (webReport is null)
            throw new AppException(string.Format(_localizer["Common.NoRecordFound"], request.Id));

        // Five independent lookups are started together and awaited as one.
        var userTask = _unitOfWork.Users.FindByIdAsync(webReport.CreatedBy);
        var folderTask = _unitOfWork.WebReportsFolders.FindByIdAsync(webReport.FolderId);
        var authoritiesTask = _unitOfWork.WebReports.GetReportAuthorities(webReport.Id);
        var scheduledJobTask = _unitOfWork.WebReportTasks.FindByReportIdAsync(webReport.Id);
        // Uses the requested id, which equals webReport.Id after the null check above.
        var favoriteInfoTask = _unitOfWork.UserFavorites.GetFavoriteInfoByUserIdAsync(request.Id, _currentUser.UserId, FavoritesType.WebReport);

        await Task.WhenAll(userTask, folderTask, authoritiesTask, scheduledJobTask, favoriteInfoTask);

        DateTime? lastSyncDate = null;
        if (webReport.WorkbookId != null)
        {
            var backup = await _unitOfWork.Backups.FindByWorkbookIdAsync(webReport.WorkbookId.Value, false);
            if (backup != null)
                lastSyncDate = backup.ModifiedDate ?? backup.CreatedDate;
        }

        // Type is cast straight from the stored integer, so a value outside NavObjectType still
        // becomes an enum value while TypeName comes out empty. Authorities keeps only each
        // authority's Title.
        var dto = new WebReportInfoDto
        {
            Id = webReport.Id,
            Name = webReport.Name,
            FolderId = webReport.FolderId,
            FolderName = folderTask.Result?.Name,
            FolderParentId = folderTask.Result == null ? default : folderTask.Result.ParentId,
            Template = webReport.Template,
            Type = (NavObjectType)webReport.Type,
            TypeName = GetReportTypeName(webReport.Type),
            LastSyncedAt = lastSyncDate,
            LastDataUpdatedAt = webReport.DataUpdateDate ?? webReport.CreatedDate,
            DataStatusType = GetDataStatusTypeName(webReport.DataStatus),
            Authorities = authoritiesTask.Result.Select(s => s.Title),
            AdditionalInfo = webReport.AdditionalInfo,
            CreatedBy = GetUserName(userTask.Result),
            CreatedAt = webReport.CreatedDate,
            IsFavorite = favoriteInfoTask.Result is not null
        };

        return new SuccessResult<WebReportInfoDto>(dto);
    }

    public async Task<Result<PaginatedList<ExpandoObject>>> Handle(GetWebReportDataQuery request, CancellationToken cancellationToken)
    {
        // The snapshot key is LMN_SNAPSHOT_ followed by the report id, e.g. id 42 reads
        // LMN_SNAPSHOT_42, the same key the field and field-value queries use.
        var data = await _snapshotService.GetAsync(
            key: $"LMN_SNAPSHOT_{request.Id}",
            cancellationToken: cancellationToken,
            request.CurrentPage,
            request.PageSize,
            request.ShowAll,
            request.Filters,
            request.Orders);

        // A failed read becomes a ReportDataNotFoundException with a localized message; a
        // successful Result is passed through unchanged.
        if (!data.Succeeded)
            throw new ReportDataNotFoundException(_localizer["Common.NoReportDataFound"]);

        return data;
    }

    public async Task<Result<PaginatedList<WebReportFieldsDto>>> Handle(GetReportFieldsQuery request, CancellationToken cancellationToken)
    {
        // All fields are loaded, then filtered and paged in memory.
        var fields = (await _snapshotService.GetFieldsAsync($"LMN_SNAPSHOT_{request.Id}", cancellationToken))
                            .Filter(request.FilterList)
                            .Paginate(request.CurrentPage, request.PageSize);

        return new SuccessResult<PaginatedList<WebReportFieldsDto>>(fields);
    }

    public async Task<Result<PaginatedList<string>>> Handle(GetReportFieldValuesQuery request, CancellationToken cancellationToken)
    {
        // All values of the named field are loaded, then filtered and paged in memory.
        var fieldValues = (await _snapshotService.GetFieldValuesAsync(
                                        $"LMN_SNAPSHOT_{request.Id}",
                                        request.FieldName,
                                        cancellationToken))
                               .Filter(request.FilterList)
                               .Paginate(request.CurrentPage, request.PageSize);

        return new SuccessResult<PaginatedList<string>>(fieldValues);
    }

    public async Task<Result<List<string>>> Handle(GetReportColumnsQuery request, CancellationToken cancellationToken)
    {
        // Only the column names are kept, in the order the repository returns them.
        var reportColumns = await _unitOfWork.ExcelReports.GetColumnsAsync(request.Id);

        List<string> columns = [.. reportColumns.Select(p => p.Name)];

        return new SuccessResult<List<string>>(columns);
    }

    /// <summary>
    /// Gives an empty string for no user and the username when there is no first name. Otherwise it
    /// gives first and last name; with a null last name, Trim removes the trailing space and leaves
    /// just the first name.
    /// </summary>
    private static string GetUserName(NavigatorUser? user)
    {
        if (user == null) return string.Empty;
        return string.IsNullOrWhiteSpace(user.FirstName) ? user.Username : $"{user.FirstName} {user.LastName}".Trim();
    }

    /// <summary>
    /// Maps the stored object type to its localized label; any other value, Undefined included,
    /// gives an empty string.
    /// </summary>
    private string GetReportTypeName(int objectType)
    {
        return (NavObjectType)objectType switch
        {
            NavObjectType.Table => _localizer["Report.Types.Table"],
            NavObjectType.QueryTable => _localizer["Report.Types.QueryTable"],
            NavObjectType.PivotTable => _localizer["Report.Types.PivotTable"],
            NavObjectType.PivotChart => _localizer["Report.Types.PivotChart"],
            NavObjectType.Chart => _localizer["Report.Types.Chart"],
            _ => string.Empty
        };
    }

    /// <summary>
    /// Maps the stored data status to its localized label the same way; an unknown value gives an
    /// empty string.
    /// </summary>
    private string GetDataStatusTypeName(int dataStatus)
    {
        return (DataStatusType)dataStatus switch
        {
            DataStatusType.Creating => _localizer["Report.DataStatus.Creating"],
            DataStatusType.NotCreated => _localizer["Report.DataStatus.NotCreated"],
            DataStatusType.Updating => _localizer["Report.DataStatus.Updating"],
            DataStatusType.NotUpdated => _localizer["Report.DataStatus.NotUpdated"],
            DataStatusType.Updated => _localizer["Report.DataStatus.Updated"],
            _ => string.Empty
        };
    }
}
