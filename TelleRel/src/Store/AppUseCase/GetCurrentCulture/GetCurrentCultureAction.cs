/*
 * Empty request that makes the effect read the stored culture.
 */
namespace TelleRel.Store.AppUseCase.GetCurrentCulture;

public class GetCurrentCultureAction
{
}
