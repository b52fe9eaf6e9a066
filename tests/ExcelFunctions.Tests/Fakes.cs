/*
 * Test doubles and a workbook builder for the formula tests. FakeBridge records every formula
 * request and replies with one settable Answer. FakeUnitOfWork answers ExecuteSingleValue and
 * throws NotSupportedException for everything else apart from Commit and Rollback. Template builds
 * the xlsx bytes that BridgeServiceTests feed to the calculators.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Models.BridgeService;
using NavSmartLib.Shared.Models.WrapperModels;
using NPOI.SS;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace ExcelFunctions.Tests;

/// <summary>Records the formula calls and answers each with the value it is set to give.</summary>
public class FakeBridge : IBridgeServiceClient
{
    /// <summary>
    /// Requests in arrival order, read by tests after evaluation.
    /// </summary>
    public List<BridgeFunctionRequest> Calls { get; } = new();
    /// <summary>
    /// Success with value 1234.5 by default; set a failure result to test error paths.
    /// </summary>
    public Result<BridgeMethodResponse> Answer { get; set; } = new SuccessResult<BridgeMethodResponse>(new BridgeMethodResponse { Value = "1234.5" });

    public Task<Result<BridgeMethodResponse>> GetFormulaResultAsync(BridgeFunctionRequest request, CancellationToken cancellationToken = default)
    {
        // The lock lets concurrent evaluations add requests without losing any, and the same
        // Answer is returned to every call.
        lock (Calls) Calls.Add(request);
        return Task.FromResult(Answer);
    }

    /// <summary>
    /// Setting the header does nothing here, and the remaining members throw NotSupportedException,
    /// so any unexpected use fails the test.
    /// </summary>
    public void SetAcceptLanguageHeader(string language) { }
    public Task<Result<BridgeLoginResponse>> LoginAsync(BridgeLoginRequest request, CancellationToken cancellationToken = default) => throw new System.NotSupportedException();
    public Task<Result<bool>> LogoutAsync(BridgeLogoutRequest request, CancellationToken cancellationToken = default) => throw new System.NotSupportedException();
    public Task<Result<BridgeMethodResponse>> ExecuteAsync(BridgeMethodRequest request, CancellationToken cancellationToken = default) => throw new System.NotSupportedException();
}

/// <summary>Answers NORVINO_OKU's SQL with the number of characters it holds.</summary>
public class FakeUnitOfWork : IUnitOfWork, INavigatorRepository
{
    /// <summary>
    /// Returns itself, so one object serves as both the unit of work and its repository.
    /// </summary>
    public INavigatorRepository NavigatorRepository => this;
    /// <summary>
    /// The answer is the SQL's length, so a 40-character query yields 40.
    /// </summary>
    public double ExecuteSingleValue(string sql) => sql.Length;
    public Task ExecuteStoredProcedureAsync(string storedProcedureName, string parameters) => throw new System.NotSupportedException();
    public Task<System.Data.DataTable> ExecuteQueryAsync(string query) => throw new System.NotSupportedException();
    public NavSmartLib.Shared.DataAccess.Repositories.Contracts.IWebReportRepository WebReports => throw new System.NotSupportedException();
    public NavSmartLib.Shared.DataAccess.Repositories.Contracts.IWebReportsFolderRepository WebReportsFolders => throw new System.NotSupportedException();
    public NavSmartLib.Shared.DataAccess.Repositories.Contracts.IWebReportTaskRepository WebReportTasks => throw new System.NotSupportedException();
    public NavSmartLib.Shared.DataAccess.Repositories.Contracts.IUserFavoriteRepository UserFavorites => throw new System.NotSupportedException();
    public NavSmartLib.Shared.DataAccess.Repositories.Contracts.IUserPermissionRepository UserPermissions => throw new System.NotSupportedException();
    public NavSmartLib.Shared.DataAccess.Repositories.Contracts.IUserRepository Users => throw new System.NotSupportedException();
    public NavSmartLib.Shared.DataAccess.Repositories.Contracts.IUserProfileRepository UserProfiles => throw new System.NotSupportedException();
    public NavSmartLib.Shared.DataAccess.Repositories.Contracts.IFirmRepository Firms => throw new System.NotSupportedException();
    public NavSmartLib.Shared.DataAccess.Repositories.Contracts.IBackupRepository Backups => throw new System.NotSupportedException();
    public NavSmartLib.Shared.DataAccess.Repositories.Contracts.IExcelReportRepository ExcelReports => throw new System.NotSupportedException();
    public NavSmartLib.Shared.DataAccess.Repositories.Contracts.IReportViewerRepository ReportViewer => throw new System.NotSupportedException();
    /// <summary>
    /// Commit and Rollback do nothing rather than throw, so callers may end a unit of work freely.
    /// </summary>
    public void Commit() { }
    public void Rollback() { }
}

public static class Template
{
    /// <summary>An xlsx whose sheet "Rapor" holds the table "Tablo1": a header row, then one row
    /// of the given cells, those starting with '=' as formulas.</summary>
    public static byte[] Create(params (string Header, object Cell)[] columns)
    {
        using var workbook = new XSSFWorkbook();
        var sheet = (XSSFSheet)workbook.CreateSheet("Rapor");
        // Row 0 holds the headers and row 1 the cells, the single data row the tests read.
        var header = sheet.CreateRow(0);
        var row = sheet.CreateRow(1);
        for (var i = 0; i < columns.Length; i++)
        {
            header.CreateCell(i).SetCellValue(columns[i].Header);
            var cell = row.CreateCell(i);
            if (columns[i].Cell is string text && text.StartsWith('=')) cell.SetCellFormula(text[1..]);
            else if (columns[i].Cell is string s) cell.SetCellValue(s);
            else cell.SetCellValue(System.Convert.ToDouble(columns[i].Cell));
        }
        var table = sheet.CreateTable();
        // Name and DisplayName are both Tablo1, the name the tests look up.
        table.Name = "Tablo1";
        table.DisplayName = "Tablo1";
        // The table spans the header and data rows, so three columns give A1:C2. At least one
        // column is needed for a valid area.
        table.SetCellReferences(new AreaReference(new CellReference(0, 0), new CellReference(1, columns.Length - 1), SpreadsheetVersion.EXCEL2007));
        using var stream = new MemoryStream();
        // Writing happens before the workbook is disposed, and the bytes are copied out of the
        // stream.
        workbook.Write(stream);
        return stream.ToArray();
    }
}
