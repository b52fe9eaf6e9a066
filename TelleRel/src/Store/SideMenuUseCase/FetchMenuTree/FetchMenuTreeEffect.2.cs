/*
 * Builds the side menu tree when a FetchMenuTreeAction is dispatched; its reducer first marks the
 * side menu state as loading and drops the old tree. The effect then assembles fixed top-level
 * entries and hangs child entries under Authorization and Favorites. It also turns the web folder
 * service's flat, parent-linked folder list into a Reports subtree. The combined list, ordered by
 * Index, goes out in a FetchMenuTreeSuccessAction, and the matching reducer stores it as both the
 * full and the current tree. Any exception, including an unsuccessful service result, is logged
 * and becomes a FetchMenuTreeFailureAction carrying its message.
 */
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using NavSmartLib.Localization;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Common.Localization;
using TelleRel.Common.Models;
using TelleRel.Provider;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static NavSmartLib.Shared.Extensions.IntExtensions;
using Fluxor;
using NavSmartLib.Shared.Models.DTOs;

#nullable enable
namespace TelleRel.Store.SideMenuUseCase.FetchMenuTree
{
    public class FetchMenuTreeEffect : Effect<FetchMenuTreeAction>
    {
        private readonly ILogger<FetchMenuTreeEffect> _logger;
        private readonly IWebFolderService _webFolderService;
        /// <summary>
        /// Consulted only to set the Visible flag of the Authorization entry.
        /// </summary>
        private readonly NavAuthStateProvider _authStateProvider;
        /// <summary>
        /// Supplies entry titles; the Authorization title is also the key for finding that entry
        /// again once the list is built.
        /// </summary>
        private readonly INavLocalizer _localizer;

        public FetchMenuTreeEffect(ILogger<FetchMenuTreeEffect> logger, 
                                   IWebFolderService webFolderService,
                                   NavAuthStateProvider authStateProvider,
                                   INavLocalizer localizer)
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

                // Admin status only hides or shows the Authorization entry; the entry and its
                // children are built for every user.
                bool isCurrentUserAdmin = await _authStateProvider.IsCurrentUserAdmin();

                // These entries use Index values 0, 1, 3 and 5, leaving 4 for the Reports entry
                // appended later.
                var navMenuItems = new List<NavMenuItem>
                {
                    new NavMenuItem
                    {
                        // A new Guid on every fetch, so these Ids differ each time the tree is
                        // rebuilt.
                        Id = Guid.NewGuid(),
                        Title = _localizer["SideMenu.Home"],
                        IsTopLevel = true,
                        Icon = "le-home",
                        NavigateUrl = "/",
                        Index = 0,
                        SubNodes = null
                    },
                    new NavMenuItem
                    {
                        Id = Guid.NewGuid(),
                        Title = _localizer["SideMenu.Favorites"],
                        IsTopLevel = true,
                        Index = 1,
                        Icon = "oi oi-star",
                        NavigateUrl = "/favorites"
                    },
                    new NavMenuItem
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
                    new NavMenuItem
                    {
                        Id = Guid.NewGuid(),
                        Title = _localizer["SideMenu.Authorization"],
                        IsTopLevel = true,
                        Visible = isCurrentUserAdmin,
                        Index = 5,
                        Icon = "le-settings_user",
                        NavigateUrl = string.Empty
                    }
                };

                // The entry is looked up by its localized title, so another entry with the same
                // title would be matched instead; if none matches, First throws and the catch
                // dispatches the failure action.
                var authorizationMenuItem = navMenuItems.First(f => f.Title == _localizer["SideMenu.Authorization"]);
                // Both children get the parent's Id as ParentId and stay Visible even when the
                // Authorization parent itself is hidden for non-admins.
                authorizationMenuItem.SubNodes!.Add(new NavMenuItem
                {
                    Id = Guid.NewGuid(),
                    Title = _localizer["SideMenu.Users"],
                    IsTopLevel = true,
                    Icon = "le-user",
                    NavigateUrl = "/authorization/users",
                    ParentId = authorizationMenuItem.Id,
                    Visible = true
                });
                authorizationMenuItem.SubNodes.Add(new NavMenuItem
                {
                    Id = Guid.NewGuid(),
                    Title = _localizer["SideMenu.Groups"],
                    IsTopLevel = true,
                    Icon = "le-users",
                    NavigateUrl = "/authorization/groups",
                    ParentId = authorizationMenuItem.Id,
                    Visible = true
                });

                // Found by URL rather than by title; its single child reuses the same /favorites
                // URL and is hidden.
                var favoriteMenuItem = navMenuItems.First(f => f.NavigateUrl.Equals("/favorites")); 
                favoriteMenuItem.SubNodes!.Add(new NavMenuItem
                {                    
                    Id = Guid.NewGuid(),
                    Title = _localizer["SideMenu.FavoriteReports"],
                    IsTopLevel = true,
                    Icon = "oi oi-file",
                    NavigateUrl = "/favorites",
                    ParentId = favoriteMenuItem.Id,
                    Visible = false
                });


                // An unsuccessful result is turned into an exception, so the single catch below
                // dispatches the failure action with the service's message.
                var result = await _webFolderService.GetWebFolderMenuItemsAsync(false);

                if (!result.Succeeded)
                {
                    throw new Exception(result.Message);
                }

                NavMenuItem webReportFolders = BuildWebReportFolderTree(result.Data.Items);

                navMenuItems.Add(webReportFolders);
                
                // Sorting by Index puts Reports (4) between Dashboard (3) and Authorization (5);
                // OrderBy is deferred, so the action carries a query over navMenuItems rather than
                // a sorted copy.
                dispatcher.Dispatch(new FetchMenuTreeSuccessAction(result: navMenuItems.OrderBy(f => f.Index)));
            }
            catch (Exception e)
            {
                _logger.LogError(e, e.Message);
                // Only the message reaches the state; the failure reducer also clears both tree
                // collections and collapses the menu.
                dispatcher.Dispatch(new FetchMenuTreeFailureAction(e.Message));
            }
        }
        private NavMenuItem BuildWebReportFolderTree(IEnumerable<WebFolderMenuItemDto> flatList)
        {
            // Maps each entry's int Id to its node. All nodes are added before any linking, so a
            // child listed before its parent still finds it.
            var lookup = new Dictionary<int, NavMenuItem>();
            
            // Synthetic Reports root with Index 4. Its initializer sets no ParentId, which makes
            // it a candidate for the final lookup.
            var reportsNavMenuItem = new NavMenuItem
            {
                Id = 0.ToGuid(),
                Title = _localizer["SideMenu.Reports"],
                IsTopLevel = true,
                Index = 4,
                Icon = "le-file_stack",
                NavigateUrl = "/reports"
            };

            // Keyed by the int recovered from its Guid Id, so the key-0 fallback used below for
            // null parents reaches it when that int is 0.
            lookup.Add(reportsNavMenuItem.Id.FromGuid(), reportsNavMenuItem);


            foreach (var item in flatList)
            {

                // Example: ParentId 0 gives IsTopLevel true, while ParentId 7 or null gives false;
                // in the linking loop, null parents fall back to key 0.
                var navMenuItem = new NavMenuItem
                {
                    Id = item.Id.ToGuid(),
                    ParentId = item.ParentId == null ? null : ((int)item.ParentId).ToGuid(),
                    IsTopLevel = item.ParentId == 0 && item.ParentId != null, //we want null value to translate to a boolean
                    Title = item.Name,
                    Icon = "le-folder_empty",
                    NavigateUrl = "/reports",
                };

                //override if level has parent, and assign a working navigateurl
                if (item.ParentId != null)
                {
                    // Example: a folder with Id 12 and any non-null parent gets /reports/list/12,
                    // while a folder with a null parent keeps /reports.
                    navMenuItem.NavigateUrl = string.Format("/reports/list/{0}", item.Id);
                }

                // Dictionary.Add throws on a repeated Id, including one equal to the Reports
                // root's key; the exception fails the whole fetch through the caller's catch.
                lookup.Add(item.Id, navMenuItem);
            }


            NavMenuItem root;
            // Links every node, the Reports root included, under its parent. A node whose parent
            // key is not in the lookup stays unattached and cannot be reached from the returned
            // root.
            foreach (var item in lookup.Values)
            {
                // Example: folder 12 with parent 5 looks up key 5, and a node with no parent looks
                // up key 0.
                if (!lookup.TryGetValue((item.ParentId != null) ? ((Guid)item.ParentId).FromGuid() : 0, out root))
                    continue; // no root exists, so nothing to traverse

                // This is also the case for the Reports root when its own key is 0, so it is never
                // added beneath itself.
                if (root.Id == item.Id)
                    continue; // ParentId was the same as itself, which should not happen

                                // add the current item as a child of the root item
                root.SubNodes!.Add(item);
            }                          
                                    
            // Returns the first value whose ParentId is null, or null if there is none; the
            // Reports root is inserted first and has no ParentId set.
            return lookup.Values.FirstOrDefault(x => x.ParentId.Equals(null));
        }

    }

    /// <summary>
    /// Carries the exception message to the failure reducer through FailureActionBase.
    /// </summary>
    public class FetchMenuTreeFailureAction : Base.Actions.FailureActionBase
    {
        public FetchMenuTreeFailureAction(string errorMessage) : base(errorMessage)
        {
        }
    }
    
    public static class FetchMenuTreeReducers
    {
        [ReducerMethod]
        public static SideMenuState FetchNodesAction(SideMenuState state, FetchMenuTreeAction action)
        {
            // Sets loading and drops any previous tree, current nodes and error, so the menu is
            // empty and collapsed while the effect runs.
            return new SideMenuState(isLoading: true, errorMessage: null, treeNodes: null, currentTreeNodes: null, expanded: false);
        }

        [ReducerMethod]
        public static SideMenuState FetchNodesSuccessAction(SideMenuState state, FetchMenuTreeSuccessAction action)
        {
            // The same sequence is stored as both the full tree and the current nodes, and the
            // menu is expanded.
            return new SideMenuState(isLoading: false, errorMessage: null, action.Result, action.Result, expanded: true);
        }

        [ReducerMethod]
        public static SideMenuState FetchFoldersFailureAction(SideMenuState state, FetchMenuTreeFailureAction action)
        {
            // Clears both collections and collapses the menu, keeping only the error message.
            return new SideMenuState(isLoading: false, errorMessage: action.ErrorMessage, treeNodes: null, currentTreeNodes: null, expanded: false);
        }
    }
}
