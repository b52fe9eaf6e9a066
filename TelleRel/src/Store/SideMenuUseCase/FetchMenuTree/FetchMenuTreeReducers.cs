/*
 * Rebuilds SideMenuState for the menu tree load. The request sets loading, clears both node lists
 * and collapses the menu. Success stores the result as both TreeNodes and CurrentTreeNodes and
 * expands the menu, and failure keeps the error with null lists.
 */
namespace TelleRel.Store.SideMenuUseCase.FetchMenuTree
{
	using Fluxor;
	
	public static class FetchMenuTreeReducers
	{
		[ReducerMethod] 
		public static SideMenuState FetchNodesAction(SideMenuState state, FetchMenuTreeAction action) => new (true,null, null, null, false);
		
		[ReducerMethod]
		public static SideMenuState FetchNodesSuccessAction(SideMenuState state, FetchMenuTreeSuccessAction action) => new (false,null, action.Result, action.Result, true);
		
		[ReducerMethod]
		public static SideMenuState FetchFoldersFailureAction(SideMenuState state, FetchMenuTreeFailureAction action) => new (false,action.ErrorMessage, null, null, false);
		
	}
}
