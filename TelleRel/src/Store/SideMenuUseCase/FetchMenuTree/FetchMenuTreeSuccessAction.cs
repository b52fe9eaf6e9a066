/*
 * Success action carrying the loaded menu items, which the reducer stores as both the full tree
 * and the current tree.
 */
using TelleRel.Common.Models;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.SideMenuUseCase.FetchMenuTree
{
	public class FetchMenuTreeSuccessAction : SuccessActionBase<IEnumerable<NavMenuItem>>
	{
		public FetchMenuTreeSuccessAction(IEnumerable<NavMenuItem> result) : base(result)
		{
		}
	}
}
