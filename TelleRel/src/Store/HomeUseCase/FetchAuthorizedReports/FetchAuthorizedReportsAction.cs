namespace TelleRel.Store.HomeUseCase.FetchAuthorizedReports;

/// <summary>
/// Requests the report list with no group and no filter: the reports of UserId, or of the current
/// user when it is null.
/// </summary>
public class FetchAuthorizedReportsAction
{
    public int? UserId { get; set; }
}
