/*
 * Carries the culture the user wants to switch to.
 */
using TelleRel.Common.Models;

namespace TelleRel.Store.AppUseCase.ChangeCurrentCulture
{
    public class ChangeCurrentCultureAction
    {
        public Culture CurrentCulture { get; set; }
    }
}
