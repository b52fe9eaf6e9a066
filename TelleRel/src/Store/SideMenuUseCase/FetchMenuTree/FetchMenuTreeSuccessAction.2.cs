/*
 * Carries the ordered menu entries built by the fetch effect; the reducer stores its Result as
 * both the full and the current tree.
 */
using NavSmartLib.Shared.Models.DTOs;
using TelleRel.Common.Models;
using TelleRel.Store.Base.Actions;
using System.Collections.Generic;

#nullable enable
namespace TelleRel.Store.SideMenuUseCase.FetchMenuTree
{
    public class FetchMenuTreeSuccessAction : SuccessActionBase<IEnumerable<NavMenuItem>>
    {
        public FetchMenuTreeSuccessAction(IEnumerable<NavMenuItem> result) : base(result)
        {
        }
    }
}
