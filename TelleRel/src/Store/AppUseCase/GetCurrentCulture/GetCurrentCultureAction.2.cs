/*
 * Empty action that requests the current culture.
 */
namespace TelleRel.Store.AppUseCase.GetCurrentCulture
{
    public class GetCurrentCultureAction
    {
    }
}
