/*
 * Empty request to load the current favorite reports.
 */
namespace TelleRel.Store.HomeUseCase.FetchFavoriteReports;

public class FetchFavoriteReportsAction
{
}
