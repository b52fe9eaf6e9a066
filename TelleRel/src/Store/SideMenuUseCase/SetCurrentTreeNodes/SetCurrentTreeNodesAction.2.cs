/*
 * Carries a replacement set of currently shown menu nodes; the success-action base holds that
 * collection in Result.
 */
using TelleRel.Common.Models;
using TelleRel.Store.Base.Actions;
using System.Collections.Generic;

#nullable enable
namespace TelleRel.Store.SideMenuUseCase.SetCurrentTreeNodes
{
    public class SetCurrentTreeNodesAction : SuccessActionBase<IEnumerable<NavMenuItem>>
    {
        public SetCurrentTreeNodesAction(IEnumerable<NavMenuItem> result) : base(result)
        {
        }
    }
}
