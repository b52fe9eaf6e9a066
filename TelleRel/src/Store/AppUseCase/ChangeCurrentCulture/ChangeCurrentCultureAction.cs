/*
 * Carries the culture to switch to; the effect reads its Code.
 */
using TelleRel.Common.Models;

namespace TelleRel.Store.AppUseCase.ChangeCurrentCulture;

public class ChangeCurrentCultureAction
{
    public Culture CurrentCulture { get; set; }
}
