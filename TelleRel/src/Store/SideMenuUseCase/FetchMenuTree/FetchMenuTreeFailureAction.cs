/*
 * Failure action for the menu tree load, carrying its error message.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.SideMenuUseCase.FetchMenuTree
{
	public class FetchMenuTreeFailureAction : FailureActionBase
	{
		public FetchMenuTreeFailureAction(string errorMessage) : base(errorMessage)
		{
		}
	}
}
