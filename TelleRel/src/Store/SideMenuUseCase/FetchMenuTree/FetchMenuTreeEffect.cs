/*
 * Builds the side-menu tree and dispatches it sorted by Index, or logs the error and dispatches
 * FetchMenuTreeFailureAction on any exception. HandleAsync first creates the fixed top entries and
 * their sub-entries. It then fetches the report folders, and BuildWebReportFolderTree hangs that
 * flat list under a created Reports root, which is added to the menu.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using TelleRel.Common.Models;
using TelleRel.Provider;
using NavSmartLib.Shared.Localization;

namespace TelleRel.Store.SideMenuUseCase.FetchMenuTree
{
    public class FetchMenuTreeEffect : Effect<FetchMenuTreeAction>
    {
        private readonly ILogger<FetchMenuTreeEffect> _logger;
        private readonly IWebFolderService _webFolderService;
        private readonly NavAuthStateProvider _authStateProvider;
        private readonly INavLocalizer _localizer;

        public FetchMenuTreeEffect(ILogger<FetchMenuTreeEffect> logger, IWebFolderService webFolderService, NavAuthStateProvider authStateProvider, INavLocalizer localizer)
        {
            _logger = logger;
            _webFolderService = webFolderService;
            _authStateProvider = authStateProvider;
            _localizer = localizer;
        }
        public override async Task HandleAsync(FetchMenuTreeAction action, IDispatcher dispatcher)
        {
            try
            {
                // This flag only sets the authorization entry's visibility. Its Users and Groups
                // sub-entries are added for every user.
                var isCurrentUserAdmin = await _authStateProvider.IsCurrentUserAdmin();
                // Index sets the display order: home 0, favourites 1, hidden dashboard 3, Reports
                // 4 (added later), authorization 5.
                var navMenuItems = new List<NavMenuItem>()
                {
                    new()
                    {
                        Id = Guid.NewGuid(),
                        Title = _localizer["SideMenu.Home"].Value,
                        IsTopLevel = true,
                        Icon = "le-home",
                        NavigateUrl = "/",
                        Index = 0,
                        SubNodes = null,
                    },
                    new()
                    {
                        Id = Guid.NewGuid(),
                        Title = _localizer["SideMenu.Favorites"].Value,
                        IsTopLevel = true,
                        Index = 1,
                        Icon = "oi oi-star",
                        NavigateUrl = "/favorites"
                    },
                    new()
                    {
                        Id = Guid.NewGuid(),
                        Title = "Dashboard",
                        IsTopLevel = true,
                        Index = 3,
                        Icon = "oi oi-dashboard",
                        NavigateUrl = "/sample-dashboard",
                        SubNodes = null,
                        Visible = false
                    },
                    new()
                    {
                        Id = Guid.NewGuid(),
                        Title = _localizer["SideMenu.Authorization"].Value,
                        IsTopLevel = true,
                        Visible = isCurrentUserAdmin,
                        Index = 5,
                        Icon = "le-settings_user",
                        NavigateUrl = string.Empty
                    }
                };
                
                //sub nodes
                var authorizationMenuItem = navMenuItems.First(f => f.Title == _localizer["SideMenu.Authorization"].Value);
                // The parent was found by its localized title, so both places must use the same
                // key. SubNodes is never assigned here, so if NavMenuItem left it null this Add
                // would throw and end in the failure action.
                authorizationMenuItem.SubNodes.Add(new NavMenuItem
                {
                    Id = Guid.NewGuid(),
                    Title = _localizer["SideMenu.Users"].Value,
                    IsTopLevel = true,
                    Icon = "le-user",
                    NavigateUrl = "/authorization/users",
                    ParentId = authorizationMenuItem.Id,
                    Visible = true,
                });
                authorizationMenuItem.SubNodes.Add(new NavMenuItem
                {
                    Id = Guid.NewGuid(),
                    Title = _localizer["SideMenu.Groups"].Value,
                    IsTopLevel = true,
                    Icon = "le-users",
                    NavigateUrl = "/authorization/groups",
                    ParentId = authorizationMenuItem.Id,
                    Visible = true,
                });
                
                // Favourites is found by URL, so its NavigateUrl and this lookup must change
                // together. Its only child is hidden and uses the same URL.
                var favoriteMenuItem = navMenuItems.First(f => f.NavigateUrl.Equals("/favorites"));
                favoriteMenuItem.SubNodes.Add(
                    new NavMenuItem
                    {
                        Id = Guid.NewGuid(),
                        Title = _localizer["SideMenu.FavoriteReports"].Value,
                        IsTopLevel = true,
                        Icon = "oi oi-file",
                        NavigateUrl = "/favorites",
                        ParentId = favoriteMenuItem.Id,
                        Visible = false
                    });
                
                
                // A failed result is thrown so that the single catch logs it and dispatches the
                // service's message.
                var result = await _webFolderService.GetWebFolderMenuItemsAsync();
                if (!result.Succeeded)
                {
                    throw new Exception(result.Message);
                }

                var webReportFolders = BuildWebReportFolderTree(result.Data.Items);
                navMenuItems.Add(webReportFolders);
                
                // Reports is appended last, but its Index 4 sorts it between the dashboard and
                // authorization.
                dispatcher.Dispatch(new FetchMenuTreeSuccessAction(navMenuItems.OrderBy(f => f.Index)));
            }
            catch (Exception e)
            {
                _logger.LogError(e, e.Message);
                dispatcher.Dispatch(new FetchMenuTreeFailureAction(e.Message));
            }
        }

        private NavMenuItem BuildWebReportFolderTree(IEnumerable<NavSmartLib.Shared.Models.DTOs.WebFolderMenuItemDto> flatList)
        {
            var rootNode = new NavMenuItem
            {
                Id = 0.ToGuid(),
                Title = _localizer["SideMenu.Reports"],
                IsTopLevel = true,
                Index = 4,
                Icon = "le-file_stack",
                NavigateUrl = "/reports",
            };
            // The dictionary starts with the root, keyed by the integer form of its Id, and each
            // folder is keyed by its integer id. A null ParentId looks up key 0 below, so
            // parentless folders attach to the root when the root's key is 0.
            var folders = new Dictionary<int, NavMenuItem> { { rootNode.Id.FromGuid(), rootNode } };
            
            

            foreach (var folderItem in flatList)
            {
                // ParentId == 0 is false for null, so only children of parent 0 are top level.
                var folder = new NavMenuItem { Id = folderItem.Id.ToGuid(), ParentId = folderItem.ParentId?.ToGuid(), IsTopLevel = folderItem.ParentId == 0, Title = folderItem.Name, Icon = "le-folder_empty", NavigateUrl = "/reports"};
                // Example: Id 12 with ParentId 5 gets "/reports/list/12", the form
                // SetNavigatedItemEffect reads its folder id from. A null ParentId keeps
                // "/reports".
                if (folderItem.ParentId != null)
                {
                    folder.NavigateUrl = $"/reports/list/{folderItem.Id}";
                }
                // Add throws on a duplicate id, including one equal to the root's key, and the
                // catch turns that into the failure action.
                folders.Add(folderItem.Id, folder);
            }

            
            foreach (var folder in folders.Values)
            {
                // A folder whose parent id is not in the list is skipped and left out of the tree.
                if (!folders.TryGetValue(folder.ParentId?.FromGuid() ?? 0, out var parentFolder)) continue;
                // The root's null ParentId resolves to its own key, so this check stops it from
                // becoming its own child.
                if(parentFolder.Id == folder.Id) continue;
                parentFolder.SubNodes.Add(folder);
            }

            // Parentless folders also match, so the result is the first such value the dictionary
            // enumerates. The root was added before every folder.
            return folders.Values.FirstOrDefault(x => x.ParentId.Equals(null));
        }
    }
}
