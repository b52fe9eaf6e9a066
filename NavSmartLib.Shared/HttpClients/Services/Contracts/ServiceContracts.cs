using System.Collections.Generic;
using System.Dynamic;
using System.Threading;
using System.Threading.Tasks;
using NavSmartLib.Shared.Models;
using NavSmartLib.Shared.Models.Commands.Auth;
using NavSmartLib.Shared.Models.Commands.UserProfile;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;

namespace NavSmartLib.Shared.HttpClients.Services.Contracts
{
    public interface IAuthenticationService
    {
        Task<Result<AccessTokenDto>> GetAccessTokenAsync(GenerateTokenCommand command);
        Task<Result<bool>> RevokeTokenAsync();

        /// <summary>The company names to sign in to (NAV only).</summary>
        Task<Result<List<string>>> GetCompaniesAsync();
    }

    public interface IUserService
    {
        Task<Result<PaginatedList<GroupBrowserItemDto>>> GetGroups();
        Task<Result<PaginatedList<UserBrowserItemDto>>> GetUserBrowser();
        Task<Result<UserProfileDto>> GetUserProfile(int userId);
        Task<Result<UserDto>> GetUserInfo(string username);
        Task<Result<bool>> SaveUserProfile(SaveUserProfileCommand command);
        Task<Result<bool>> RemoveUserProfilePhoto();
    }

    public interface IWebFolderService
    {
        /// <summary>The reports of the folder (0: all folders) the current user, or the given group or user, may see.</summary>
        Task<Result<WebReportBrowserContainerDto>> GetWebReportsAsync(int folderId = 0, int? groupId = null, int? userId = null, List<Filter> filters = null);
        Task<Result<PaginatedList<WebFolderMenuItemDto>>> GetWebFolderMenuItemsAsync(bool showEmptyFolders = false);
    }

    public interface IWebReportService
    {
        Task<Result<WebReportInfoDto>> GetWebReportInfoAsync(int reportId, CancellationToken cancellationToken = default);
        Task<Result<List<WebReportFilterDto>>> GetWebReportFilterAsync(int reportId);
        Task<Result<PaginatedList<ExpandoObject>>> GetWebReportDataAsync(int reportId, int currentPage, int pageSize, bool showAll, List<WebReportFilterDto> filters, List<ColumnOrderByDto> orders, CancellationToken cancellationToken = default);
        Task<Result<bool>> AddUserFavorite(int reportId);
        Task<Result<bool>> RemoveUserFavorite(int reportId);
        Result<PaginatedList<WebReportFieldsDto>> GetWebReportFields(int reportId);

        /// <summary>The column names of the query report.</summary>
        Result<List<string>> GetWebReportColumns(int reportId);

        /// <summary>The field's distinct values, each read as T.</summary>
        Result<PaginatedList<object>> GetWebReportFieldValuesByType<T>(int reportId, string fieldName);
    }

    /// <summary>The home page's widgets; no screen asks anything of it.</summary>
    public interface IWidgetService
    {
    }
}
