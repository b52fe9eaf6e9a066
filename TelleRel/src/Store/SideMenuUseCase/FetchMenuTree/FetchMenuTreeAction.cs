/*
 * Request with no payload to load the side menu tree.
 */
namespace TelleRel.Store.SideMenuUseCase.FetchMenuTree
{
	public class FetchMenuTreeAction
	{
		
	}
}
