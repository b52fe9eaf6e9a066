/*
 * Typed services map each screen operation onto a route of the portal's web API through
 * INavClient, which sends the request and returns a Result. Route values go into the path, with
 * user text escaped by Uri.EscapeDataString, and bodies are anonymous objects or command models.
 * Some methods block on the async call through AsyncHelper.RunSync for callers that cannot await.
 * WidgetService implements IWidgetService with no members.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NavSmartLib.Shared.Helpers;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Models;
using NavSmartLib.Shared.Models.Commands.Auth;
using NavSmartLib.Shared.Models.Commands.FavoriteWebReport;
using NavSmartLib.Shared.Models.Commands.UserProfile;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;

namespace NavSmartLib.Shared.HttpClients.Services
{
    // The screens' calls to the portal's web API (the routes the API's controllers serve).

    public class AuthenticationService : IAuthenticationService
    {
        private readonly INavClient _client;

        public AuthenticationService(INavClient client) => _client = client;

        public Task<Result<AccessTokenDto>> GetAccessTokenAsync(GenerateTokenCommand command) => _client.PostAsync<AccessTokenDto>("api/Auth/Token", command);

        /// <summary>
        /// No body is sent; the route alone identifies the action.
        /// </summary>
        public Task<Result<bool>> RevokeTokenAsync() => _client.PostAsync<bool>("api/Auth/Token/Revoke", null);

        /// <summary>
        /// The firms come back as plain strings.
        /// </summary>
        public Task<Result<List<string>>> GetCompaniesAsync() => _client.GetAsync<List<string>>("api/settings/firms");
    }

    public class UserService : IUserService
    {
        private readonly INavClient _client;

        public UserService(INavClient client) => _client = client;

        public Task<Result<PaginatedList<GroupBrowserItemDto>>> GetGroups() => _client.GetAsync<PaginatedList<GroupBrowserItemDto>>("api/Users/Groups");

        public Task<Result<PaginatedList<UserBrowserItemDto>>> GetUserBrowser() => _client.GetAsync<PaginatedList<UserBrowserItemDto>>("api/Users");

        public Task<Result<UserProfileDto>> GetUserProfile(int userId) => _client.GetAsync<UserProfileDto>($"api/Users/{userId}/Profile");

        /// <summary>
        /// A null username becomes empty text, and escaping keeps a slash or space in it from
        /// changing the route.
        /// </summary>
        public Task<Result<UserDto>> GetUserInfo(string username) => _client.GetAsync<UserDto>($"api/Users/ByUsername/{Uri.EscapeDataString(username ?? string.Empty)}");

        public Task<Result<bool>> SaveUserProfile(SaveUserProfileCommand command) => _client.PostAsync<bool>("api/Users/Profile", command);

        /// <summary>
        /// No user id is sent; the route names only the profile photo.
        /// </summary>
        public Task<Result<bool>> RemoveUserProfilePhoto() => _client.DeleteAsync<bool>("api/Users/Profile/Photo");
    }

    public class WebFolderService : IWebFolderService
    {
        private readonly INavClient _client;

        public WebFolderService(INavClient client) => _client = client;

        public Task<Result<WebReportBrowserContainerDto>> GetWebReportsAsync(int folderId = 0, int? groupId = null, int? userId = null, List<Filter> filters = null) =>
            _client.PostAsync<WebReportBrowserContainerDto>("api/WebFolders/Reports", new { FolderId = folderId, GroupId = groupId, UserId = userId, Filters = filters });

        public Task<Result<PaginatedList<WebFolderMenuItemDto>>> GetWebFolderMenuItemsAsync(bool showEmptyFolders = false) =>
            _client.GetAsync<PaginatedList<WebFolderMenuItemDto>>($"api/WebFolders/MenuTree?showEmptyFolders={showEmptyFolders}");
    }

    public class WebReportService : IWebReportService
    {
        private readonly INavClient _client;

        public WebReportService(INavClient client) => _client = client;

        public Task<Result<WebReportInfoDto>> GetWebReportInfoAsync(int reportId, CancellationToken cancellationToken = default) => _client.GetAsync<WebReportInfoDto>($"api/WebReports/{reportId}", cancellationToken);

        public Task<Result<List<WebReportFilterDto>>> GetWebReportFilterAsync(int reportId) => _client.GetAsync<List<WebReportFilterDto>>($"api/WebReports/{reportId}/Filter");

        public Task<Result<PaginatedList<ExpandoObject>>> GetWebReportDataAsync(int reportId, int currentPage, int pageSize, bool showAll, List<WebReportFilterDto> filters, List<ColumnOrderByDto> orders, CancellationToken cancellationToken = default) =>
            _client.PostAsync<PaginatedList<ExpandoObject>>($"api/WebReports/{reportId}/Data", new { CurrentPage = currentPage, PageSize = pageSize, ShowAll = showAll, Filters = filters, Orders = orders }, cancellationToken);

        /// <summary>
        /// Adding posts a command with Favorited set to true, while removal below is a DELETE on
        /// the same route with no body.
        /// </summary>
        public Task<Result<bool>> AddUserFavorite(int reportId) => _client.PostAsync<bool>($"api/WebReports/{reportId}/Favorite", new ChangeReportFavoriteCommand { ItemId = reportId, Favorited = true });

        public Task<Result<bool>> RemoveUserFavorite(int reportId) => _client.DeleteAsync<bool>($"api/WebReports/{reportId}/Favorite");

        /// <summary>
        /// Blocks the calling thread until the fields have arrived.
        /// </summary>
        public Result<PaginatedList<WebReportFieldsDto>> GetWebReportFields(int reportId) =>
            AsyncHelper.RunSync(() => _client.GetAsync<PaginatedList<WebReportFieldsDto>>($"api/WebReports/{reportId}/Fields"));

        public Result<List<string>> GetWebReportColumns(int reportId) =>
            AsyncHelper.RunSync(() => _client.GetAsync<List<string>>($"api/WebReports/{reportId}/Columns"));

        public Result<PaginatedList<object>> GetWebReportFieldValuesByType<T>(int reportId, string fieldName)
        {
            // The values always arrive as strings and are converted on this side to the type T
            // names.
            var result = AsyncHelper.RunSync(() => _client.GetAsync<PaginatedList<string>>($"api/WebReports/{reportId}/Fields/{Uri.EscapeDataString(fieldName)}/Values"));
            // On failure only the message is passed on, and no conversion runs.
            if (!result.Succeeded) return new ErrorResult<PaginatedList<object>>(result.Message);

            // A nullable T converts to its underlying type, so int? converts "12" to 12; a null or
            // unconvertible value makes ChangeType throw.
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            var values = result.Data.Items.Select(v => Convert.ChangeType(v, type, CultureInfo.InvariantCulture)).ToList();
            // The server's total, page and page-size numbers are carried over unchanged.
            return new SuccessResult<PaginatedList<object>>(new PaginatedList<object>(values, result.Data.TotalItems, result.Data.CurrentPage, result.Data.PageSize));
        }
    }

    public class WidgetService : IWidgetService
    {
    }
}
