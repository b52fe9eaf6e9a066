/*
 * Turns the current URI into a breadcrumb list of side-menu entries and dispatches it as
 * SetNavigatedItemSuccessAction, or FetchNavigatedItemFailureAction if anything throws. The URI
 * path picks one of three branches: a top-level page, an authorization page with its sub-page, or
 * a reports folder whose chain of parents is rebuilt from the tree in SideMenuState with GetNodes
 * and GetNodeParents.
 */
using TelleRel.Common.Models;
using Fluxor;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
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

		public override Task HandleAsync(SetNavigatedItemAction action, IDispatcher dispatcher)
		{
			try
            {
	            var navigatedMenuItems= new List<NavigatedMenuItem>();

				var baseUri = action.BaseUri;
				var navigatedUri = action.Uri;

				var navigateUrl = "/" + navigatedUri.Replace(baseUri, string.Empty);
				// If the lowercased URI does not contain the base URI, the handler returns without
				// dispatching anything.
				if (!navigatedUri.ToLowerInvariant().Contains(baseUri)) return Task.CompletedTask;
				
				var nodes=_sideMenuState.Value.TreeNodes;
				if(nodes is null)
				{
					dispatcher.Dispatch(new SetNavigatedItemSuccessAction(navigatedMenuItems));
					return Task.CompletedTask;
				}

				var uriSegments = navigateUrl.ToLowerInvariant().Split('/');
				// Only top-level nodes are checked. For "/", segment 1 is empty, and every
				// NavigateUrl ends with an empty string, so the first top-level node is taken.
				if (nodes.Any(f => f.NavigateUrl.EndsWith(navigateUrl)))
				{
					var selectedNode= nodes.FirstOrDefault(k=>k.NavigateUrl.EndsWith(uriSegments[1]));
					
					
					navigatedMenuItems.Add( new NavigatedMenuItem { NavigationUrl = selectedNode.NavigateUrl, Title = selectedNode.Title});
				}
				else if(uriSegments.Contains("authorization"))
				{
					// The node is matched on the same localized title the menu was built with.
					// Segment 2 ("users" in "/authorization/users") picks the sub-page, and the
					// parent entry is added even when no sub-page matches.
					var authorizationNode = nodes.FirstOrDefault(k => k.Title.Equals(_localizer["SideMenu.Authorization"]));
					var selectedSubNode = authorizationNode.SubNodes.FirstOrDefault(k => k.NavigateUrl.EndsWith(uriSegments[2]));
					
					navigatedMenuItems.Add( new NavigatedMenuItem { NavigationUrl = authorizationNode.NavigateUrl, Title = authorizationNode.Title});

					if (selectedSubNode is not null)
					{
						navigatedMenuItems.Add( new NavigatedMenuItem { NavigationUrl = selectedSubNode.NavigateUrl, Title = selectedSubNode.Title});
					}
				}
				else if (uriSegments.Contains("reports"))
				{
					var reportsNode = nodes.FirstOrDefault(k => k.NavigateUrl.Equals("/reports"));
					var flattenList = GetNodes(reportsNode).ToList();

					NavMenuItem selectedNode = null;
					// A list URL carries the integer folder id in segment 3, which is compared
					// with each node's Guid id converted by FromGuid.
					if (uriSegments.Contains("list"))
					{
						if (int.TryParse(uriSegments[3], out var folderId))
						{
							selectedNode = flattenList.FirstOrDefault(k => k.Id.FromGuid().Equals(folderId));
						}
					}

					// A report view takes its folder from the current report, which replaces any
					// folder found from the URL.
					if(uriSegments.Contains("view"))
                    {
	                    if (_webReportState.Value.CurrentReportInfo is not null)
		                    selectedNode = flattenList.FirstOrDefault(k =>
			                    k.Id.FromGuid().Equals(_webReportState.Value.CurrentReportInfo.FolderId));
                    }
                    
                    if (selectedNode is not null)
                    {
	                    // GetNodeParents yields the folder first and the root last, so the
	                    // reversed list runs root-first. Folder 12 under 5 under Reports becomes
	                    // Reports, 5, 12.
	                    foreach (var nodeParent in  GetNodeParents(flattenList,selectedNode).Reverse().ToList())
	                    {
		                    navigatedMenuItems.Add( new NavigatedMenuItem { NavigationUrl = nodeParent.NavigateUrl, Title = nodeParent.Title});
	                    }
                    }
                    
				}
				
				dispatcher.Dispatch(new SetNavigatedItemSuccessAction(navigatedMenuItems));
			}
			catch (Exception e)
			{
				// Exceptions end here, for example a missing authorization or reports node, or
				// "/reports/list" with no id segment.
				dispatcher.Dispatch(new FetchNavigatedItemFailureAction(e.Message));
			}
			return Task.CompletedTask;
		}
		
		/// <summary>
		/// Yields childNode and then each ancestor found by matching Id to ParentId, ending with
		/// the first node whose parent is not in the list. The lambda reads parent before it is
		/// reassigned, so each lookup uses the ParentId of the node just yielded.
		/// </summary>
		private static IEnumerable<NavMenuItem> GetNodeParents(IEnumerable<NavMenuItem> flattenList, NavMenuItem childNode)
		{
			var parent = flattenList.FirstOrDefault(k => k.Id.Equals(childNode.ParentId)); 
			while (parent is not null)
			{
				
				if (parent.Id.Equals(childNode.ParentId))
					yield return childNode; 
				else 
					yield break;
				
				childNode = parent;
				parent = flattenList.FirstOrDefault(k => k.Id.Equals(parent.ParentId));
			}

			yield return childNode;
		}
		
		/// <summary>
		/// Depth-first and pre-order: each node comes before its sub-nodes, and a null SubNodes
		/// ends that branch.
		/// </summary>
		private static IEnumerable<NavMenuItem> GetNodes(NavMenuItem rootNode)
		{
			yield return rootNode;
			if (rootNode.SubNodes is null) yield break;
			foreach (var childNode in rootNode.SubNodes)
				foreach (var child in GetNodes(childNode))
					yield return child;
		}
    }
}
