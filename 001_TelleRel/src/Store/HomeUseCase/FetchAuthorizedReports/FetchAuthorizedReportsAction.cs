namespace TelleRel.Store.HomeUseCase.FetchAuthorizedReports;

/// <summary>
/// No payload. It requests the report list with no group and no filter.
/// </summary>
public class FetchAuthorizedReportsAction
{
}
