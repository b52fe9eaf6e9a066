/*
 * Answers the report queries sent through MediatR: the browser list, one report's details, its
 * data pages, its filter definitions, its field list, one field's values and its column names.
 * Report records, folders, favourites, users, backups and filter or column definitions come from
 * the unit of work. Row data, field lists and field values come from the snapshot service under
 * the key "LMN_SNAPSHOT_{id}". A missing report ends in an AppException, not a failed result. The
 * private helpers turn stored integer codes into localized names, copy template captions onto
 * snapshot fields, and read a field's distinct values synchronously for the filter list.
 */
using System.Dynamic;
using MediatR;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.DataAccess.Entities;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.NavTemplates;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Services;
using NavSmartLib.Shared.DataAccess.Repositories.Contracts;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Helpers;
using NavSmartLib.Shared.Helpers.Contracts;

namespace TelleRel.Core.Features.Report.Queries
{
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

        public WebReportQueryHandler(IUnitOfWork unitOfWork, INavLocalizer localizer, ICurrentUserService currentUser, ISnapshotService snapshotService, IDateFilterHelper dateFilterHelper)
        {
            _unitOfWork = unitOfWork;
            _localizer = localizer;
            _currentUser = currentUser;
            _snapshotService = snapshotService;
            _dateFilterHelper = dateFilterHelper;
        }

        /// <summary>
        /// Loads every authorized report in the folder and fills in each one's folder, favourite,
        /// creator and sync date. Only after that does it filter, sort and page in memory, so the
        /// work grows with the whole folder rather than with the page size.
        /// </summary>
        public async Task<Result<WebReportBrowserContainerDto>> Handle(GetWebReportListQuery request, CancellationToken cancellationToken)
        {
            IEnumerable<QDMWebReport> reports;

            // Only admins may list for someone else. A GroupId wins over a UserId, and with
            // neither the admin's own reports are listed. For non-admins, any GroupId or UserId in
            // the request is ignored.
            if (_currentUser.IsAdmin)
            {
                if (request.GroupId.HasValue)
                {
                    reports = await _unitOfWork.WebReports.GetAllAuthorizedAsync(new[] { request.GroupId.Value }, request.FolderId);
                }
                else if (request.UserId.HasValue)
                {
                    reports = await _unitOfWork.WebReports.GetAllAuthorizedAsync(request.UserId.Value, request.FolderId);
                }
                else
                {
                    reports = await _unitOfWork.WebReports.GetAllAuthorizedAsync(_currentUser.UserId, request.FolderId);
                }
            }
            else
            {
                reports = await _unitOfWork.WebReports.GetAllAuthorizedAsync(_currentUser.UserId, request.FolderId);
            }

            // Fallback title, used when FolderId matches no folder record.
            string folderName = _localizer["Report.Reports"];
            QDMWebReportsFolders folder = await _unitOfWork.WebReportsFolders.FindByIdAsync(request.FolderId);

            List<WebReportBrowserDto> browserItems = new List<WebReportBrowserDto>();
            foreach (QDMWebReport report in reports)
            {
                // The three lookups for one report start together, but the reports themselves are
                // still handled one after another.
                Task<QDMWebReportsFolders?> folderTask = _unitOfWork.WebReportsFolders.FindByIdAsync(report.FolderId);
                Task<QDMFavorite?> favoriteInfoTask = _unitOfWork.UserFavorites.GetFavoriteInfoByUserIdAsync(report.Id, _currentUser.UserId, FavoritesType.Reports);
                Task<NavigatorUser?> userTask = _unitOfWork.Users.FindByIdAsync(report.CreatedBy);

                // Awaiting here means the .Result reads below return completed values and do not
                // block.
                await Task.WhenAll(folderTask, favoriteInfoTask, userTask);

                // The sync date is the workbook backup's ModifiedDate, or its CreatedDate when it
                // was never modified. It stays null when there is no workbook or no backup.
                DateTime? lastSyncDate = null;
                if (report.WorkbookId != null)
                {
                    var backup = await _unitOfWork.Backups.FindByWorkbookIdAsync(report.WorkbookId.Value, false);
                    if (backup != null)
                        lastSyncDate = backup.ModifiedDate ?? backup.CreatedDate;
                }

                // A missing folder gives a default FolderParentId and a null FolderName, and a
                // missing creator gives an empty CreatedBy, rather than an error.
                browserItems.Add(new WebReportBrowserDto()
                {
                    Id = report.Id,
                    Name = report.Name,
                    SyncDate = lastSyncDate,
                    LastUpdDate = report.DataUpdateDate ?? report.CreatedDate,
                    FolderId = report.FolderId,
                    FolderParentId = folderTask.Result == null ? default : folderTask.Result.ParentId,
                    FolderName = folderTask.Result?.Name,
                    Favorite = favoriteInfoTask.Result != null,
                    ReportType = GetReportTypeName(report.Type),
                    DataStatusType = GetDataStatusTypeName(report.DataStatus),
                    CreatedBy = userTask.Result?.Username ?? string.Empty
                });
            }

            // Order matters here. Filters narrow the full list, sorting applies to what is left,
            // and the page is cut last, so page numbers refer to the filtered and sorted list.
            PaginatedList<WebReportBrowserDto> items = browserItems.Filter(request.Filters).Sort(request.Sort).Paginate(request.Page, request.PageSize);

            // The title is the requested folder's own name when that folder exists, otherwise the
            // localized default.
            WebReportBrowserContainerDto containerReportList = new WebReportBrowserContainerDto()
            {
                FolderName = folder == null ? folderName : folder.Name,
                Reports = items
            };

            return new SuccessResult<WebReportBrowserContainerDto>(containerReportList);
        }

        public async Task<Result<WebReportInfoDto>> Handle(GetWebReportInfoQuery request, CancellationToken cancellationToken)
        {
            QDMWebReport webReport = await _unitOfWork.WebReports.FindByIdAsync(request.Id);
            if (webReport == null)
            {
                throw new AppException(string.Format(_localizer["Common.NoRecordFound"], request.Id));
            }

            // These five lookups do not depend on each other, so all of them start before any is
            // awaited.
            Task<NavigatorUser?> userTask = _unitOfWork.Users.FindByIdAsync(webReport.CreatedBy);
            Task<QDMWebReportsFolders?> folderTask = _unitOfWork.WebReportsFolders.FindByIdAsync(webReport.FolderId);
            Task<IEnumerable<NavigatorAuthority>> authoritiesTask = _unitOfWork.WebReports.GetReportAuthorities(webReport.Id);
            Task<IEnumerable<QDMWebReportTask?>> scheduledJobTask = _unitOfWork.WebReportTasks.FindByReportIdAsync(webReport.Id);
            Task<QDMFavorite?> favoriteInfoTask = _unitOfWork.UserFavorites.GetFavoriteInfoByUserIdAsync(request.Id, _currentUser.UserId, FavoritesType.Reports);

            await Task.WhenAll(userTask, folderTask, authoritiesTask, scheduledJobTask, favoriteInfoTask);

            // Same sync-date rule as the list: backup ModifiedDate, else CreatedDate, else null.
            DateTime? lastSyncDate = null;
            if (webReport.WorkbookId != null)
            {
                var backup = await _unitOfWork.Backups.FindByWorkbookIdAsync(webReport.WorkbookId.Value, false);
                if (backup != null)
                    lastSyncDate = backup.ModifiedDate ?? backup.CreatedDate;
            }

            // Type is the raw code cast to NavObjectType and TypeName its localized label. An
            // unknown code still casts but gets an empty label.
            WebReportInfoDto dto = new()
            {
                Id = webReport.Id,
                Name = webReport.Name,
                FolderId = webReport.FolderId,
                FolderName = folderTask.Result?.Name,
                FolderParentId = folderTask.Result == null ? default : folderTask.Result.ParentId,
                Template = webReport.Template,
                Type = (NavObjectType)webReport.Type,
                TypeName = GetReportTypeName(webReport.Type),
                DataStatusType = GetDataStatusTypeName(webReport.DataStatus),
                LastSyncedAt = lastSyncDate,
                LastDataUpdatedAt = webReport.DataUpdateDate ?? webReport.CreatedDate,
                Authorities = authoritiesTask.Result.Select(s => s.Title),
                AdditionalInfo = webReport.AdditionalInfo,
                CreatedBy = GetUserName(userTask.Result),
                CreatedAt = webReport.CreatedDate,
                IsFavorite = favoriteInfoTask.Result != null
            };
            return new SuccessResult<WebReportInfoDto>(dto);
        }

        public async Task<Result<PaginatedList<ExpandoObject>>> Handle(GetWebReportDataQuery request, CancellationToken cancellationToken)
        {
            // The snapshot service applies paging, ShowAll, filters and ordering to the data
            // stored for this report. Any unsuccessful result is turned into a
            // ReportDataNotFoundException instead of being returned.
            Result<PaginatedList<ExpandoObject>> data = await _snapshotService.GetAsync($"LMN_SNAPSHOT_{request.Id}",
                cancellationToken,
                request.CurrentPage,
                request.PageSize,
                request.ShowAll,
                request.Filters,
                request.Orders);

            if (!data.Succeeded)
            {
                throw new ReportDataNotFoundException(_localizer["Common.NoReportDataFound"]);
            }

            return data;
        }

        /// <summary>
        /// Returns one entry per filter field chosen for the report. When the data is not Updated,
        /// only names and captions are given. Otherwise Option fields carry their distinct values,
        /// Boolean fields a fixed true/false pair, and other types nothing. With GetWithValue, only
        /// the field named by FilterWithColumnName is returned, and its values are required.
        /// </summary>
        public async Task<Result<List<WebReportFilterDto>>> Handle(GetWebReportFilterQuery request, CancellationToken cancellationToken)
        {
            QDMWebReport? report = await _unitOfWork.WebReports.FindByIdAsync(request.Id);
            if (report == null)
            {
                throw new AppException(string.Format(_localizer["Common.NoRecordFound"], request.Id));
            }

            IEnumerable<QDMXlSmartFilter> reportsFilter = await _unitOfWork.ExcelReports.GetSelectedFilterFieldList(request.Id);

            // A report with no chosen filter fields is treated like a missing report.
            if (reportsFilter.Count() == 0)
            {
                throw new AppException(string.Format(_localizer["Common.NoRecordFound"], request.Id));
            }

            List<WebReportFilterDto> filterList = new();
            IEnumerator<QDMXlSmartFilter> iEnum = reportsFilter.GetEnumerator();
            QDMXlSmartFilter? item;
            string? sFieldName;
            string? sFieldCaption;
            // Set by the callbacks passed to ListBoxFilter. Because ListBoxFilter finishes
            // synchronously, the callback has always run before the Add that follows it.
            WebReportFilterDto newWebReportFilter = new();

            while (iEnum.MoveNext())
            {
                // This test does not depend on the current item. So with GetWithValue on data that
                // is not Updated, the first pass throws before any entry is added.
                if (request.GetWithValue && report.DataStatus != (int)DataStatusType.Updated)
                {
                    throw new DataNotFoundException(string.Format(_localizer["Common.NoDataFound"], request.Id));
                }

                item = iEnum.Current;

                sFieldName = item.Name;
                sFieldCaption = item.Caption ?? string.Empty;
                // Without Updated data no values are read, so the field gets only its name and
                // caption.
                if (report.DataStatus != (int)DataStatusType.Updated)
                {
                    filterList.Add(new WebReportFilterDto()
                    {
                        FieldName = sFieldName,
                        Caption = sFieldCaption
                    });
                    continue;
                }

                string keyName = $"LMN_SNAPSHOT_{request.Id}";

                // Fields other than FilterWithColumnName are skipped. The match ignores case and
                // the loop stops at the first one. If nothing matches, an empty list is returned.
                if (request.GetWithValue)
                {
                    if (request.FilterWithColumnName != null &&
                        request.FilterWithColumnName.ToLower() == sFieldName.ToLower())
                    {
                        // With required set to true, a failed value read throws
                        // DataNotFoundException instead of giving an empty list.
                        ListBoxFilter(item,
                            (List<FilterValueDto>? filterValues) =>
                                newWebReportFilter = new()
                                {
                                    FieldName = sFieldName,
                                    Caption = sFieldCaption,
                                    FilterValues = filterValues ?? new()
                                },
                            keyName,
                            cancellationToken,
                            true);
                        filterList.Add(newWebReportFilter);
                        break;
                    }
                    continue;
                }

                switch ((NavFieldType)item.FieldType)
                {
                    case NavFieldType.Option:
                        // Not required here: a failed read passes null, the callback turns it into
                        // an empty FilterValues, and the field is still listed.
                        ListBoxFilter(item,
                            (List<FilterValueDto>? filterValues) =>
                                newWebReportFilter = new()
                                {
                                    FieldName = sFieldName,
                                    Caption = sFieldCaption,
                                    FilterValues = filterValues ?? new()
                                },
                            keyName,
                            cancellationToken);
                        filterList.Add(newWebReportFilter);
                        break;

                    case NavFieldType.Boolean:
                        // Boolean fields get two fixed choices without reading any data.
                        filterList.Add(new WebReportFilterDto()
                        {
                            FieldName = sFieldName,
                            Caption = sFieldCaption,
                            FilterValues = new List<FilterValueDto>
                            {
                                new() { Display = "true", Value="1" },
                                new() { Display = "false", Value="0" },
                            }
                        });
                        break;

                    default:
                        filterList.Add(new()
                        {
                            FieldName = sFieldName,
                            Caption = sFieldCaption
                        });
                        break;
                }
            }

            return new SuccessResult<List<WebReportFilterDto>>(filterList);
        }

        public async Task<Result<PaginatedList<WebReportFieldsDto>>> Handle(GetReportFieldsQuery request, CancellationToken cancellationToken)
        {
            QDMWebReport? report = await _unitOfWork.WebReports.FindByIdAsync(request.Id);
            if (report == null)
            {
                throw new AppException(string.Format(_localizer["Common.NoRecordFound"], request.Id));
            }

            // For reports built from a template file, the template's captions replace the stored
            // ones where names match. Template is assumed to be non-null for that source.
            List<WebReportFieldsDto> fields = await _snapshotService.GetFieldsAsync($"LMN_SNAPSHOT_{request.Id}", cancellationToken);
            if (report.Source == (int)ReportSourceType.TemplateFile)
            {
                fields = SetFieldCaptions(report.Template!, fields);
            }

            // Filtering comes before paging, so the page is cut from the filtered fields.
            PaginatedList<WebReportFieldsDto> result = fields.Filter(request.FilterList)
                                                      .Paginate(request.CurrentPage, request.PageSize);

            return new SuccessResult<PaginatedList<WebReportFieldsDto>>(result);
        }

        public async Task<Result<PaginatedList<string>>> Handle(GetReportFieldValuesQuery request, CancellationToken cancellationToken)
        {
            // This handler makes no check that the report exists. Values come straight from the
            // stored data and are filtered before the page is cut.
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

            // No not-found check is made here, and the names keep the repository's order.
            IEnumerable<QDMXlSmartColumn> reportColumns = await _unitOfWork.ExcelReports.GetColumnsAsync(request.Id);
            var columns = reportColumns.Select(p => p.Name).ToList();

            return new SuccessResult<List<string>>(columns);
        }

        #region Private Methods

        /// <summary>
        /// Empty for null, Username when FirstName is blank, otherwise first and last name joined
        /// and trimmed. For FirstName "Ann" and a null LastName, "Ann " trims to "Ann".
        /// </summary>
        private static string GetUserName(NavigatorUser user)
        {
            if (user == null)
                return string.Empty;

            return string.IsNullOrWhiteSpace(user.FirstName) ? user.Username : (user.FirstName + " " + user.LastName).Trim();
        }

        /// <summary>
        /// Codes outside the five handled types give an empty string.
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
                _ => string.Empty,
            };
        }

        /// <summary>
        /// Codes outside the five handled statuses give an empty string.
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
                _ => string.Empty,
            };
        }

        /// <summary>
        /// Copies captions onto the fields in place and returns the same list. Tables match columns
        /// by FieldName and pivot tables match captions by Name. The first match wins, unmatched
        /// fields keep their caption, and other template kinds change nothing.
        /// </summary>
        private List<WebReportFieldsDto> SetFieldCaptions(NavObjectTemplateBase template, List<WebReportFieldsDto> fields)
        {
            switch (template)
            {
                case NavTable table:
                    foreach (var field in fields)
                    {
                        var navColumnField = table.Columns.FirstOrDefault(p => p.FieldName == field.FieldName);
                        if (navColumnField == null)
                            continue;

                        field.Caption = navColumnField.Caption;
                    }

                    break;

                case NavPivotTable pivotTable:
                    foreach (var field in fields)
                    {
                        var navCaptionField = pivotTable.Captions.FirstOrDefault(p => p.Name == field.FieldName);
                        if (navCaptionField == null)
                            continue;

                        field.Caption = navCaptionField.Caption;
                    }
                    break;
            }

            return fields;
        }

        /// <summary>
        /// Hands the field's distinct values in the report's data to setFilterValues, or null
        /// when they cannot be read; when they are required, that is a DataNotFoundException.
        /// </summary>
        private void ListBoxFilter(QDMXlSmartFilter filter, Action<List<FilterValueDto>?> setFilterValues, string keyName, CancellationToken cancellationToken, bool required = false)
        {
            List<string> values;
            try
            {
                // The async read runs to completion on this thread, so callers can use the
                // callback's result right after the call.
                values = AsyncHelper.RunSync(() => _snapshotService.GetFieldValuesAsync(keyName, filter.Name, cancellationToken));
            }
            catch (Exception) when (!required)
            {
                values = null;
            }
            catch (Exception e)
            {
                throw new DataNotFoundException(e.Message);
            }

            // Each distinct value is used as both its Display and its Value.
            setFilterValues(values?.Select(v => new FilterValueDto { Display = v, Value = v }).ToList());
        }
        #endregion
    }
}
