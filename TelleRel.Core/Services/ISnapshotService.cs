using System.Dynamic;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;

namespace TelleRel.Core.Services;

/// <summary>Each report's data, kept as a table named by its key (LMN_SNAPSHOT_{reportId}).</summary>
public interface ISnapshotService
{
    /// <summary>Creates the snapshot database when it is missing.</summary>
    void ConfigureDatabase();

    /// <summary>One page of the rows: parameters are page, page size, show-all, then optional filters and orders.</summary>
    Task<Result<PaginatedList<ExpandoObject>>> GetAsync(string key, CancellationToken cancellationToken = default, params object[] parameters);

    /// <summary>Replaces the table with the given DataTable.</summary>
    Task<Result<bool>> SetAsync(string key, object data, CancellationToken ct = default);

    Task<bool> IsTableExistsAsync(string tableName, CancellationToken ct = default);
    Task<List<WebReportFieldsDto>> GetFieldsAsync(string key, CancellationToken ct = default);
    Task<List<string>> GetFieldValuesAsync(string key, string fieldName, CancellationToken ct = default);
    Task RemoveAsync(string key, CancellationToken ct = default);
}
