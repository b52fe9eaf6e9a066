/*
 * Turns the current page URL into the chain of side-menu items leading to it and dispatches that
 * list as SetNavigatedItemSuccessAction. It reads the menu tree from SideMenuState, the localized
 * Authorization title from INavLocalizer and, for report view pages, the current report's folder
 * from WebReportState. Top-level menu pages yield one item, authorization pages yield the panel
 * and its sub-item, and report list or view pages yield the folder path from the reports root.
 * GetNodes flattens the reports subtree and GetNodeParents walks it upward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fluxor;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using TelleRel.Common.Models;
using TelleRel.Store.SideMenuUseCase;
using TelleRel.Store.WebReportUseCase;

namespace TelleRel.Store.NavigatedItemUseCase.SetNavigatedItem
{
    public class SetNavigatedItemEffect : Effect<SetNavigatedItemAction>
    {
        private readonly IState<SideMenuState> _sideMenuState;
        private readonly IState<WebReportState> _webReportState;
        private readonly INavLocalizer _localizer;

        public SetNavigatedItemEffect(IState<SideMenuState> sideMenuState, IState<WebReportState> webReportState, INavLocalizer localizer)
        {
            _sideMenuState = sideMenuState;
            _webReportState = webReportState;
            _localizer = localizer;
        }

        /// <summary>
        /// Runs synchronously and returns a completed task. Nothing is dispatched when the URI is
        /// not under BaseUri, and an empty list is dispatched when the menu tree is null.
        /// </summary>
        public override Task HandleAsync(SetNavigatedItemAction action, IDispatcher dispatcher)
        {
            try
            {
                var navigatedMenuItems = new List<NavigatedMenuItem>();
                var baseUri = action.BaseUri;
                var absoluteUri = action.Uri;
                // Strips the base and keeps a leading slash: base B/ and URI B/reports/list/5 give
                // /reports/list/5.
                var navigateUrl = "/" + absoluteUri.Replace(baseUri, string.Empty);
                // The absolute URI is lowercased before this test but baseUri is not, and the
                // Replace above is case-sensitive.
                var isUnderBaseUri = absoluteUri.ToLowerInvariant()
                    .Contains(baseUri);
                if (isUnderBaseUri)
                {
                    var menuItems = _sideMenuState.Value.TreeNodes;
                    if (menuItems != null)
                    {
                        // Splitting on '/' yields an empty first entry: /reports/list/5 gives '',
                        // reports, list, 5, so index 1 is the first path segment.
                        var uriSegments = navigateUrl.ToLowerInvariant().Split('/');
                        // A top-level item whose URL ends with the whole path marks a plain menu
                        // page; the item added is then found by the first segment alone.
                        if (menuItems.Any(f => f.NavigateUrl.EndsWith(navigateUrl)))
                        {
                            var menuItem = menuItems.FirstOrDefault(k => k.NavigateUrl.EndsWith(uriSegments[1]));
                            navigatedMenuItems.Add(new NavigatedMenuItem
                            {
                                NavigationUrl = menuItem.NavigateUrl,
                                Title = menuItem.Title
                            });
                        }
                        else
                        {
                            // Contains tests whole entries of the array, not substrings. For
                            // /authorization/users the Authorization panel is added, then its
                            // sub-node whose URL ends with users, if there is one.
                            if (uriSegments.Contains("authorization"))
                            {
                                var panelBar =
                                    menuItems.FirstOrDefault(k => k.Title.Equals(_localizer["SideMenu.Authorization"]));
                                var navigatedMenuItem = panelBar.SubNodes.FirstOrDefault(k => k.NavigateUrl.EndsWith(uriSegments[2]));
                                navigatedMenuItems.Add(new NavigatedMenuItem
                                {
                                    NavigationUrl = panelBar.NavigateUrl,
                                    Title = panelBar.Title
                                });
                                if (navigatedMenuItem != null)
                                {
                                    navigatedMenuItems.Add(new NavigatedMenuItem
                                    {
                                        NavigationUrl = navigatedMenuItem.NavigateUrl,
                                        Title = navigatedMenuItem.Title
                                    });
                                }
                            }
                            else if (uriSegments.Contains("reports"))
                            {
                                var navigateMenuItem =
                                    menuItems.FirstOrDefault(k => k.NavigateUrl.Equals("/reports"));
                                var flattenList = GetNodes(navigateMenuItem).ToList();

                                NavMenuItem targetNavigateMenuItem = null;

                                if (uriSegments.Contains("list"))
                                {
                                    // On list pages the third segment is the folder id; a
                                    // non-numeric value leaves no target.
                                    if (int.TryParse(uriSegments[3], out var folderId))
                                    {
                                        targetNavigateMenuItem =
                                            flattenList.FirstOrDefault(k => k.Id.FromGuid().Equals(folderId));
                                    }
                                }

                                // View pages take the folder of the report held in WebReportState.
                                // This check runs after the list check, so it wins when both
                                // segments appear and report info is set.
                                if (uriSegments.Contains("view"))
                                {
                                    if (_webReportState.Value.CurrentReportInfo != null)
                                        targetNavigateMenuItem =
                                            flattenList.FirstOrDefault(k =>
                                                k.Id.FromGuid().Equals(_webReportState.Value.CurrentReportInfo.FolderId));
                                }

                                if (targetNavigateMenuItem != null)
                                {
                                    // GetNodeParents yields the target first and its ancestors
                                    // after it, so Reverse puts the reports root first.
                                    var parentNavigatedMenuItems = GetNodeParents(flattenList, targetNavigateMenuItem).Reverse();
                                    foreach (var node in parentNavigatedMenuItems.ToList())
                                    {
                                        navigatedMenuItems.Add(new NavigatedMenuItem
                                        {
                                            NavigationUrl = node.NavigateUrl,
                                            Title = node.Title
                                        });
                                    }
                                }
                            }
                        }
                    }

                    dispatcher.Dispatch(new SetNavigatedItemSuccessAction(navigatedMenuItems));
                }
            }
            catch (Exception exception)
            {
                dispatcher.Dispatch(new FetchNavigatedItemFailureAction(exception.Message));
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Walks up from childNode by ParentId within flattenList, yielding the node and then each
        /// ancestor until one has no parent in the list. With root R, folder F under R and S under
        /// F, starting at S yields S, F, R.
        /// </summary>
        private static IEnumerable<NavMenuItem> GetNodeParents(IEnumerable<NavMenuItem> flattenList, NavMenuItem childNode)
        {
            var parent = flattenList.FirstOrDefault(k => k.Id.Equals(childNode.ParentId));
            while (true)
            {
                if (parent == null)
                {
                    yield return childNode;
                    break;
                }

                if (parent.Id.Equals(childNode.ParentId))
                {
                    yield return childNode;
                }
                else
                {
                    yield break;
                }

                childNode = parent;
                parent = flattenList.FirstOrDefault(k => k.Id.Equals(parent.ParentId));
            }
        }


        /// <summary>
        /// Depth-first pre-order: the node itself, then each sub-node's subtree in order; a null
        /// SubNodes ends that branch.
        /// </summary>
        private static IEnumerable<NavMenuItem> GetNodes(NavMenuItem rootNode)
        {
            yield return rootNode;

            if (rootNode.SubNodes == null) yield break;

            foreach (var childNode in rootNode.SubNodes)
            {
                foreach (var node in GetNodes(childNode))
                    yield return node;
            }
        }
    }
}
